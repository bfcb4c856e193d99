// Does the engine's part: starts the shop, then for each line NAME EVENT [STAGEY] read from
// standard input dispatches the touch to the clip of that name and runs a frame.
using System;
using pumpkin.display;
using pumpkin.events;

var shop = new AvatarShop();
shop.Start();
string line;
while ((line = Console.ReadLine()) != null) {
	string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (w.Length < 2) continue;
	Console.WriteLine("> " + line);
	MovieClip clip = MovieClip.find(w[0]);
	if (clip == null) {
		Console.WriteLine("no clip " + w[0]);
		continue;
	}
	float y = 0;
	if (w.Length > 2) float.TryParse(w[2], out y);
	clip.dispatchEvent(new MouseEvent(w[1], y));
	shop.Update();
}
