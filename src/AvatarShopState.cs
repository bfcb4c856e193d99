// The rest of the avatar shop screen: its state and clips, how Start joins them to the
// handlers, and what a frame shows.
using UnityEngine;
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;

public partial class AvatarShop : MonoBehaviour
{
	// Kinds in tryEquipIndex order.
	static readonly string[] kinds = {"shirts", "cap", "pants", "board", "shoes"};
	/// <summary>
	/// Value of SEQUENCE while the quit clip shows a dialog; putOkAlert sets it and keeps the
	/// earlier value in preSeq.
	/// </summary>
	public const int SEQ_QUIT = 1;
	public DB db;
	public OtoUI otoui;
	public Stage stage;
	/// <summary>
	/// Start puts loading, quit and park at x 10000, and putOkAlert moves quit to x_quit; toTab
	/// treats loading sitting at x_loading as busy.
	/// </summary>
	public MovieClip loading, quit, park, com_motion, BonusStampA, BonusStampB;
	public MovieClip[] tex_btn_ary = new MovieClip[5];
	public MovieClip[] avatar = new MovieClip[kinds.Length];
	public TextField txt_coin;
	public TextField[] txt_param = new TextField[3];
	public float x_loading = 0, x_quit = 0, x_park = 0;
	// -10000 while no touch is down.
	public float texFirstTouchY = -10000;
	/// <summary>
	/// The kind whose slots are shown, spelled as in kinds; toTab takes it from the tab's name, so
	/// tab_pants gives pants.
	/// </summary>
	public string flgMat = "shirts";
	/// <summary>
	/// flgQuit is the open dialog's number, which is also the quit clip's frame, and it is 0 while
	/// no dialog is open.
	/// </summary>
	public int flgQuit = 0, SEQUENCE = 0, preSeq = 0, texID = 0, gettingCoin = 0;
	public bool flgMotion = false;
	public bool FLG_YET_SHIRTS, FLG_YET_CAP, FLG_YET_PANTS, FLG_YET_BOARD, FLG_YET_SHOES, FLG_YET_RESET;

	/// <summary>
	/// db is made first because toEachTexture, setCoin, setHeadParam and showTex read it; avatar[k]
	/// exists before toEachTexture(kinds[k]) runs, and the text fields exist before values are
	/// written.
	/// </summary>
	public void Start() {
		db = new DB();
		otoui = new OtoUI();
		stage = new Stage();
		loading = new MovieClip("loading");
		quit = new MovieClip("quit");
		park = new MovieClip("park");
		loading.x = quit.x = park.x = 10000;
		com_motion = new MovieClip("com_motion");
		BonusStampA = new MovieClip("BonusStampA");
		BonusStampB = new MovieClip("BonusStampB");
		for (int i = 0; i < tex_btn_ary.Length; i++) {
			tex_btn_ary[i] = new MovieClip("tex" + i);
			tex_btn_ary[i].addEventListener(MouseEvent.MOUSE_DOWN, onDownTex);
			tex_btn_ary[i].addEventListener(MouseEvent.MOUSE_UP, onUpTex);
		}
		for (int k = 0; k < kinds.Length; k++) {
			// Tab clips are not kept in a field; toTab finds which tab was hit from
			// e.currentTarget.
			new MovieClip("tab_" + kinds[k]).addEventListener(MouseEvent.CLICK, toTab);
			avatar[k] = new MovieClip("avatar_" + kinds[k]);
			toEachTexture(kinds[k]);
		}
		new MovieClip("com_ok").addEventListener(MouseEvent.CLICK, toComOk);
		new MovieClip("com_equip").addEventListener(MouseEvent.CLICK, toComEquip);
		new MovieClip("com_recycle").addEventListener(MouseEvent.CLICK, toComRecycle);
		new MovieClip("com_sell").addEventListener(MouseEvent.CLICK, toComSell);
		new MovieClip("quit_no").addEventListener(MouseEvent.CLICK, toQuitNo);
		// toQuitOk is called without the event.
		new MovieClip("quit_ok").addEventListener(MouseEvent.CLICK, e => toQuitOk());
		new MovieClip("quit_on").addEventListener(MouseEvent.CLICK, toQuitOn);
		new MovieClip("quit_off").addEventListener(MouseEvent.CLICK, toQuitOff);
		txt_coin = new TextField("txt_coin");
		for (int p = 0; p < txt_param.Length; p++) txt_param[p] = new TextField("txt_param" + p);
		setCoin();
		setHeadParam("init");
		showTex();
	}
	/// <summary>
	/// Each flag is cleared before its refresh, so a flag set once redraws once; the kinds run in
	/// kinds order and the slot reset runs last.
	/// </summary>
	public void Update() {
		if (FLG_YET_SHIRTS) { FLG_YET_SHIRTS = false; toEachTexture("shirts"); }
		if (FLG_YET_CAP) { FLG_YET_CAP = false; toEachTexture("cap"); }
		if (FLG_YET_PANTS) { FLG_YET_PANTS = false; toEachTexture("pants"); }
		if (FLG_YET_BOARD) { FLG_YET_BOARD = false; toEachTexture("board"); }
		if (FLG_YET_SHOES) { FLG_YET_SHOES = false; toEachTexture("shoes"); }
		if (FLG_YET_RESET) { FLG_YET_RESET = false; showTex(); }
	}
	public void onDownTex(MouseEvent e) {
		texFirstTouchY = e.stageY;
	}
	// A kind tab shows that kind's slots with none selected.
	public void toTab(MouseEvent e) {
		// Tabs do nothing during a motion, while a dialog is open, or while loading sits at its
		// shown x.
		if (flgMotion || flgQuit != 0 || loading.x == x_loading) return;
		flgMat = ((MovieClip)e.currentTarget).name.Substring(4);
		com_motion.gotoAndStop(1);
		showTex();
	}
	// Slots of the kind shown: frame 1 owned, 6 empty.
	void showTex() {
		var have = db.have[System.Array.IndexOf(kinds, flgMat)];
		// Slot i shows frame 1 when the kind has more than i items: with pants 6,7, tex0 and tex1
		// show 1 and tex2 to tex4 show 6; items past the fifth get no slot.
		for (int i = 0; i < tex_btn_ary.Length; i++) tex_btn_ary[i].gotoAndStop(i < have.length ? 1 : 6);
	}
	public int isItemVal(object item) {
		return db.itemVal[(int)item];
	}
	// Param totals of the worn items ("init") or of the tried ones ("try").
	public void setHeadParam(string mode) {
		int[] ind = mode == "try" ? db.tryEquipIndex : db.currentEquipIndex;
		for (int p = 0; p < txt_param.Length; p++) {
			int sum = 0;
			// Each kind adds the param row of its indexed item: worn shirts 10, cap 5, pants 15,
			// board 15 and shoes 5 give 50 for param 0.
			for (int k = 0; k < kinds.Length; k++) sum += db.paramHave[k][ind[k], p];
			txt_param[p].text = sum.ToString();
		}
	}
	// The avatar's clip of that kind shows the tried item, a frame per item id.
	public void toEachTexture(string kind) {
		int k = System.Array.IndexOf(kinds, kind);
		// tryEquipIndex holds an index into have, not an item id; a new player's cap index 0 holds
		// id 3, so the clip goes to frame 4.
		avatar[k].gotoAndStop((int)db.have[k][db.tryEquipIndex[k]] + 1);
	}
	public void putOkAlert(int n) {
		stage.addChild(quit);
		quit.x = x_quit;
		// A second alert over an open one keeps the sequence from before the first, so preSeq is
		// not overwritten with SEQ_QUIT.
		if (SEQUENCE != SEQ_QUIT) preSeq = SEQUENCE;
		SEQUENCE = SEQ_QUIT;
		flgQuit = n;
		quit.gotoAndStop(flgQuit);
	}
	public void setCoin() {
		txt_coin.text = db.coin.ToString();
	}
	public void resetPayTask() {
		gettingCoin = 0;
	}
}
