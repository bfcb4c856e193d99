// Stand-in for the Unity engine: only the members that the shop calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// Empty here, so nothing calls Start or Update by itself as Unity does; the host calls them.
	/// </summary>
	public class MonoBehaviour {
	}

	public static class Mathf {
		public static float Abs(float f) { return Math.Abs(f); }
	}

	// Kept as key=value lines in PlayerPrefs.txt in the working folder.
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> all() {
			if (prefs == null) {
				prefs = new Dictionary<string, string>();
				if (File.Exists(file)) foreach (string l in File.ReadAllLines(file)) {
					int i = l.IndexOf('=');
					if (i > 0) prefs[l.Substring(0, i)] = l.Substring(i + 1);
				}
			}
			return prefs;
		}
		public static string GetString(string key, string def) {
			string v;
			return all().TryGetValue(key, out v) ? v : def;
		}
		public static int GetInt(string key, int def) {
			int v;
			// This stub also reads a value saved by SetString, unlike Unity, which keeps ints and
			// strings apart.
			return int.TryParse(GetString(key, null), out v) ? v : def;
		}
		public static void SetString(string key, string v) {
			all()[key] = v;
			File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}
		public static void SetInt(string key, int v) { SetString(key, v.ToString()); }
		public static void DeleteAll() {
			prefs = new Dictionary<string, string>();
			File.Delete(file);
		}
	}

	// No sound device: a played clip is printed.
	public class AudioClip {
		public string name;
		public AudioClip(string name) { this.name = name; }
	}
	public class AudioSource {
		public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound " + clip.name); }
	}
}

namespace UnityScript.Lang {
	// UnityScript's script array.
	public class Array {
		object[] items;
		public Array(params object[] items) { this.items = items; }
		public int length { get { return items.Length; } }
		public object this[int i] { get { return items[i]; } }
	}
}
