// Each test starts the shop as the host does, dispatches touches on clips by name and reads
// what the player sees and what is saved.
using UnityEngine;
using Xunit;
using pumpkin.display;
using pumpkin.events;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class AvatarShopTests
{
	// Shirts: starter (worn), a 100 item, a 1000 item at base + 50, the 100 item again; pants: starter, a 100 item (worn).
	static readonly string[] player = {"currentHaveShirts=0,1,2,1", "paramHaveShirts=10,10,10;20,15,10;80,70,75", "currentHavePants=6,7", "currentEquipIndex=0,0,1,0,0"};
	/// <summary>
	/// xUnit makes a new instance for each test, so each test gets a fresh shop; PlayerPrefs and
	/// the clip registry are static, so the tests run one at a time.
	/// </summary>
	AvatarShop shop = new AvatarShop();

	void start(params string[] prefs) {
		// Wipes earlier tests' data; prefs are written before Start because DB reads them when
		// Start creates it.
		PlayerPrefs.DeleteAll();
		foreach (string p in prefs) PlayerPrefs.SetString(p.Split('=')[0], p.Split('=')[1]);
		shop.Start();
	}
	void on(string name, string type = "click", float y = 0) {
		// find returns the clip last made under that name, so this reaches the clips of the
		// current test's Start.
		MovieClip.find(name).dispatchEvent(new MouseEvent(type, y));
	}
	void tap(string name, float upY = 300) {
		// The press is always at y 300; the default release at 300 makes a tap without a drag.
		on(name, "mouseDown", 300);
		on(name, "mouseUp", upY);
	}
	int frame(string name) {
		return MovieClip.find(name).currentFrame;
	}
	string pref(string key) {
		return PlayerPrefs.GetString(key, null);
	}

	[Fact]
	public void tapTriesOnTheItem() {
		start(player);
		tap("tex1");
		Assert.Equal(2, frame("tex1"));
		Assert.Equal(2, frame("com_motion"));
		// Shirts index 1 (20,15,10) replaces index 0 (10,10,10) in the worn sums of 50,50,60,
		// giving 60,55,60.
		Assert.Equal("60 55 60", shop.txt_param[0].text + " " + shop.txt_param[1].text + " " + shop.txt_param[2].text);
		Assert.Equal(1, frame("avatar_shirts"));
		shop.Update();
		// The avatar follows the try-on only after Update: item id 1 gives frame 2.
		Assert.Equal(2, frame("avatar_shirts"));
		tap("tex0");
		Assert.Equal(1, frame("com_motion"));
		Assert.Equal(1, frame("tex1"));
	}

	[Fact]
	public void equipSavesTheTriedItem() {
		start(player);
		tap("tex1");
		on("com_equip");
		Assert.Equal("1,0,1,0,0", pref("currentEquipIndex"));
		Assert.Equal(1, frame("com_motion"));
	}

	[Fact]
	public void recycleAsksAndNoUndoesTheTryOn() {
		start(player);
		tap("tex1");
		on("com_recycle");
		Assert.Equal(8, frame("quit"));
		on("quit_ok");
		Assert.Equal(0, shop.flgQuit);
		tap("tex2");
		Assert.Equal(0, shop.flgQuit);
		tap("tex3");
		Assert.Equal(4, shop.flgQuit);
		Assert.Equal(5, frame("tex3"));
		shop.Update();
		on("quit_no");
		Assert.Equal(0, shop.db.tryEquipIndex[0]);
		Assert.Equal(1, frame("avatar_shirts"));
		Assert.Equal(1, frame("com_motion"));
		shop.Update();
		Assert.Equal(1, frame("tex1"));
		Assert.Equal(1, frame("tex3"));
	}

	[Fact]
	public void sellAsksByValueAndNoRestores() {
		start(player);
		tap("tex1");
		on("com_sell");
		Assert.Equal(2, frame("quit"));
		// Sell asks with dialog 2 for item id 1, worth 100, and with dialog 3 further down for id
		// 2, worth 1000.
		Assert.Equal(4, frame("tex1"));
		on("quit_no");
		Assert.Equal(2, frame("tex1"));
		Assert.Equal(0, shop.flgQuit);
		tap("tex2");
		on("com_sell");
		Assert.Equal(3, shop.flgQuit);
	}

	[Fact]
	public void okDialogsGrantCoins() {
		start();
		shop.putOkAlert(7);
		on("quit_ok");
		// Dialog 7 grants 500 and dialog 39 another 100, and both amounts are saved.
		Assert.Equal("500", shop.txt_coin.text);
		Assert.Equal("1", pref("gotWLB"));
		Assert.Equal(41, frame("park"));
		shop.putOkAlert(39);
		on("quit_ok");
		Assert.Equal("600", pref("coin"));
		Assert.Equal("1", pref("gotDLB"));
		Assert.Equal(0, shop.flgQuit);
	}

	[Fact]
	public void bonusOffersSaveTheAnswerAndLightAStamp() {
		start();
		shop.putOkAlert(33);
		on("quit_on");
		Assert.Equal("1", pref("gotBonus20"));
		Assert.Equal(2, frame("BonusStampB"));
		shop.putOkAlert(16);
		on("quit_off");
		Assert.Equal("2", pref("gotBonus2"));
		Assert.Equal(3, frame("BonusStampA"));
		Assert.Equal(0, shop.flgQuit);
	}

	[Fact]
	public void tabShowsThatKind() {
		start(player);
		on("tab_pants");
		// Two pants are owned: tex0 and tex1 show frame 1, and the rest show 6.
		Assert.Equal(1, frame("tex1"));
		Assert.Equal(6, frame("tex2"));
		tap("tex0");
		Assert.Equal(4, frame("com_motion"));
		shop.Update();
		// Pants index 0 holds item id 6, so the frame is 7.
		Assert.Equal(7, frame("avatar_pants"));
	}

	[Fact]
	public void dragsEmptySlotsAndOpenDialogsSelectNothing() {
		start(player);
		// A release 10 below the press is a drag and selects nothing.
		tap("tex1", 310);
		Assert.Equal(1, frame("tex1"));
		tap("tex1");
		tap("tex4");
		Assert.Equal(2, frame("tex1"));
		// With dialog 7 open, slot and command taps change nothing.
		shop.putOkAlert(7);
		tap("tex3");
		on("com_equip");
		on("com_sell");
		Assert.Equal(1, frame("tex3"));
		Assert.Equal(2, frame("com_motion"));
		Assert.Equal(7, frame("quit"));
	}

	[Fact]
	public void dialogsCloseOnlyByTheirOwnButtons() {
		start();
		// Dialogs 4, 13 and 33 stay open after quit_ok, so flgQuit is cleared by hand.
		foreach (int n in new[] {4, 13, 33}) {
			shop.putOkAlert(n);
			on("quit_ok");
			Assert.Equal(n, shop.flgQuit);
			shop.flgQuit = 0;
		}
		shop.putOkAlert(17);
		on("quit_on");
		on("quit_off");
		on("quit_no");
		Assert.Equal(17, shop.flgQuit);
		on("quit_ok");
		Assert.Equal(0, shop.flgQuit);
	}

	[Fact]
	public void newPlayerOwnsTheStarters() {
		start();
		// A new player owns one starter per kind: tex0 shows frame 1 and the others show 6; cap id
		// 3 gives frame 4; params 10+5+10+15+5 give 45.
		Assert.Equal(1, frame("tex0"));
		Assert.Equal(6, frame("tex1"));
		Assert.Equal(4, frame("avatar_cap"));
		Assert.Equal("45", shop.txt_param[0].text);
	}
}
