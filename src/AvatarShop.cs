/*
 * Handles taps on the owned-item buttons and on the equip, sell and recycle commands for the
 * category named by flgMat, and closes the shared quit dialog, whose shown frame equals flgQuit.
 * The command handlers act on whichever button onUpTex left at frame 2, so selection must come
 * first. com_motion's frame works as the mode: 3 is set only by toComRecycle, and 2 or 4 follow a
 * selection. Each dialog opener saves SEQUENCE into preSeq, and each closer restores it, moves
 * quit to x 10000, removes it from the stage and zeroes flgQuit. Category slots map shirts to 0,
 * cap to 1, pants to 2, board to 3 and shoes to 4.
 */
using UnityEngine;
using UniSWF;
using pumpkin.text;
using pumpkin.display;
using pumpkin.geom;
using pumpkin.events;
using pumpkin.system;
using pumpkin.utils;
using pumpkin.filters;
using pumpkin.media;
using pumpkin.external;


public partial class AvatarShop : MonoBehaviour
{
	/// <summary>
	/// Tap release on a texture button: it selects the tapped slot and shows it on the avatar, or,
	/// in recycle mode, picks the recycle target and opens confirmation dialog 4.
	/// </summary>
	public virtual void onUpTex(MouseEvent e) {
		if (flgMotion || flgQuit != 0 || loading.x == x_loading) return;
		// -10000 marks "no press pending", so a release without a matching press, or a second
		// release, is ignored.
		if (texFirstTouchY == -10000) return;
		int ind = -1;
		// A vertical move of 10 px or more counts as a drag and selects nothing; the sentinel is
		// left as it is on this path.
		if (Mathf.Abs(texFirstTouchY - e.stageY) >= 10) return;
		texFirstTouchY = -10000;
		// ind remembers a button earlier in the array that was at frame 2 and was just reset to
		// frame 1, so it can be restored if the tapped slot turns out to be empty.
		for (int i = 0; i < tex_btn_ary.Length; i++) {
			if (tex_btn_ary[i] == e.currentTarget) {
				// The tapped index is past the owned list, so the slot is empty: the earlier
				// selection is restored and the loop stops, leaving later buttons untouched.
				if (flgMat == "shirts" && db.currentHaveShirts.length <= i) {
					if (ind > -1) tex_btn_ary[ind].gotoAndStop(2);
					break;
				}else if (flgMat == "pants" && db.currentHavePants.length <= i) {
					if (ind > -1) tex_btn_ary[ind].gotoAndStop(2);
					break;
				}else if (flgMat == "board" && db.currentHaveBoard.length <= i) {
					if (ind > -1) tex_btn_ary[ind].gotoAndStop(2);
					break;
				}else if (flgMat == "cap" && db.currentHaveCap.length <= i) {
					if (ind > -1) tex_btn_ary[ind].gotoAndStop(2);
					break;
				}else if (flgMat == "shoes" && db.currentHaveShoes.length <= i) {
					if (ind > -1) tex_btn_ary[ind].gotoAndStop(2);
					break;
				}
				// In recycle mode the recycle source itself (frame 3) cannot be picked.
				if (com_motion.currentFrame == 3) {
					if (tex_btn_ary[i].currentFrame == 3) return;
					// An owned item also cannot be picked when all three of its params are at
					// least 50 above the item's base values, e.g. bases 10/20/30 against 60/70/80.
					if (flgMat == "shirts" && db.paramHaveShirts[i, 0] >= db.itemParam[(int)db.currentHaveShirts[i], 0]+50 && db.paramHaveShirts[i, 1] >= db.itemParam[(int)db.currentHaveShirts[i], 1]+50 && db.paramHaveShirts[i, 2] >= db.itemParam[(int)db.currentHaveShirts[i], 2]+50) return;
					if (flgMat == "pants" && db.paramHavePants[i, 0] >= db.itemParam[(int)db.currentHavePants[i], 0]+50 && db.paramHavePants[i, 1] >= db.itemParam[(int)db.currentHavePants[i], 1]+50 && db.paramHavePants[i, 2] >= db.itemParam[(int)db.currentHavePants[i], 2]+50) return;
					if (flgMat == "board" && db.paramHaveBoard[i, 0] >= db.itemParam[(int)db.currentHaveBoard[i], 0]+50 && db.paramHaveBoard[i, 1] >= db.itemParam[(int)db.currentHaveBoard[i], 1]+50 && db.paramHaveBoard[i, 2] >= db.itemParam[(int)db.currentHaveBoard[i], 2]+50) return;
					if (flgMat == "cap" && db.paramHaveCap[i, 0] >= db.itemParam[(int)db.currentHaveCap[i], 0]+50 && db.paramHaveCap[i, 1] >= db.itemParam[(int)db.currentHaveCap[i], 1]+50 && db.paramHaveCap[i, 2] >= db.itemParam[(int)db.currentHaveCap[i], 2]+50) return;
					if (flgMat == "shoes" && db.paramHaveShoes[i, 0] >= db.itemParam[(int)db.currentHaveShoes[i], 0]+50 && db.paramHaveShoes[i, 1] >= db.itemParam[(int)db.currentHaveShoes[i], 1]+50 && db.paramHaveShoes[i, 2] >= db.itemParam[(int)db.currentHaveShoes[i], 2]+50) return;
				}
				tex_btn_ary[i].gotoAndStop(2);
				if (com_motion.currentFrame != 3) com_motion.gotoAndStop(2);
				if (flgMat == "shirts") {
					FLG_YET_SHIRTS = true;
					texID = (int)db.currentHaveShirts[i];
					db.tryEquipIndex[0] = i;
					// Outside recycle mode, re-tapping the equipped slot returns the commands to
					// frame 1, and an item whose isItemVal is 0 gets frame 4 instead of 2.
					if (com_motion.currentFrame != 3) {
						if (db.currentEquipIndex[0] == i) com_motion.gotoAndStop(1);
						else if (isItemVal(db.currentHaveShirts[i]) == 0) com_motion.gotoAndStop(4);
					}
				}else if (flgMat == "pants") {
					FLG_YET_PANTS = true;
					texID = (int)db.currentHavePants[i];
					db.tryEquipIndex[2] = i;
					if (com_motion.currentFrame != 3) {
						if (db.currentEquipIndex[2] == i) com_motion.gotoAndStop(1);
						else if (isItemVal(db.currentHavePants[i]) == 0) com_motion.gotoAndStop(4);
					}
				}else if (flgMat == "board") {
					FLG_YET_BOARD = true;
					texID = (int)db.currentHaveBoard[i];
					db.tryEquipIndex[3] = i;
					if (com_motion.currentFrame != 3) {
						if (db.currentEquipIndex[3] == i) com_motion.gotoAndStop(1);
						else if (isItemVal(db.currentHaveBoard[i]) == 0) com_motion.gotoAndStop(4);
					}
				}else if (flgMat == "cap") {
					FLG_YET_CAP = true;
					texID = (int)db.currentHaveCap[i];
					db.tryEquipIndex[1] = i;
					if (com_motion.currentFrame != 3) {
						if (db.currentEquipIndex[1] == i) com_motion.gotoAndStop(1);
						else if (isItemVal(db.currentHaveCap[i]) == 0) com_motion.gotoAndStop(4);
					}
				}else if (flgMat == "shoes") {
					FLG_YET_SHOES = true;
					texID = (int)db.currentHaveShoes[i];
					db.tryEquipIndex[4] = i;
					if (com_motion.currentFrame != 3) {
						if (db.currentEquipIndex[4] == i) com_motion.gotoAndStop(1);
						else if (isItemVal(db.currentHaveShoes[i]) == 0) com_motion.gotoAndStop(4);
					}
				}
				// Runs for every accepted tap, so the picked item is tried on even in recycle mode
				// before the dialog opens.
				setHeadParam("try");
				if (com_motion.currentFrame == 3) {
					tex_btn_ary[i].gotoAndStop(5);
					stage.addChild(quit);
					quit.x = x_quit;
					// preSeq is saved only when not already in SEQ_QUIT, so stacking dialogs does
					// not lose the sequence to return to.
					if (SEQUENCE != SEQ_QUIT) preSeq = SEQUENCE;
					SEQUENCE = SEQ_QUIT;
					flgQuit = 4;
					quit.gotoAndStop(flgQuit);
				}
			}else if (tex_btn_ary[i].currentFrame != 6 && tex_btn_ary[i].currentFrame != 3 && com_motion.currentFrame != 3) {
				if (tex_btn_ary[i].currentFrame == 2) ind = i;
				tex_btn_ary[i].gotoAndStop(1);
			}
		}
	}
	public virtual void toComOk(MouseEvent e) {
	}
	/// <summary>
	/// Equips the selected item only in command frames 2 or 4; each frame-2 button calls
	/// changeEquip with its category slot, then the commands reset and the head display returns to
	/// "init".
	/// </summary>
	public virtual void toComEquip(MouseEvent e) {
		if (flgMotion || flgQuit != 0 || loading.x == x_loading) return;
		if (com_motion.currentFrame != 2 && com_motion.currentFrame != 4) return;
		for (int i = 0; i < tex_btn_ary.Length; i++) if (tex_btn_ary[i].currentFrame == 2) {
			if (flgMat == "shirts") db.changeEquip(0);
			else if (flgMat == "pants") db.changeEquip(2);
			else if (flgMat == "board") db.changeEquip(3);
			else if (flgMat == "cap") db.changeEquip(1);
			else if (flgMat == "shoes") db.changeEquip(4);
		}
		com_motion.gotoAndStop(1);
		setHeadParam("init");
	}
	/// <summary>
	/// Enters recycle mode from frame 2 and marks the selected button as the source with frame 3;
	/// the first time, okay alert 8 is shown as well.
	/// </summary>
	public virtual void toComRecycle(MouseEvent e) {
		if (flgMotion || flgQuit != 0 || loading.x == x_loading) return;
		if (com_motion.currentFrame != 2) return;
		if (db.isFirstRecycle) putOkAlert(8);
		com_motion.gotoAndStop(3);
		for (int i = 0; i < tex_btn_ary.Length; i++) if (tex_btn_ary[i].currentFrame == 2) tex_btn_ary[i].gotoAndStop(3);
	}
	/// <summary>
	/// Opens the sell dialog for the selected button, marking it frame 4. The dialog choice comes
	/// from isItemVal of texID, the item chosen by the last onUpTex: 100 gives 2 and 1000 gives 3.
	/// </summary>
	public virtual void toComSell(MouseEvent e) {
		if (flgMotion || flgQuit != 0 || loading.x == x_loading) return;
		if (com_motion.currentFrame != 2) return;
		for (int i = 0; i < tex_btn_ary.Length; i++) if (tex_btn_ary[i].currentFrame == 2) {
			tex_btn_ary[i].gotoAndStop(4);
			stage.addChild(quit);
			quit.x = x_quit;
			if (SEQUENCE != SEQ_QUIT) preSeq = SEQUENCE;
			SEQUENCE = SEQ_QUIT;
			int equipVal = isItemVal(texID);
			if (equipVal == 100) flgQuit = 2;
			else if (equipVal == 1000) flgQuit = 3;
			quit.gotoAndStop(flgQuit);
		}
	}
	/// <summary>
	/// Cancel button: it reacts only to codes up to 4, or 13, and undoes what the open dialog had
	/// staged.
	/// </summary>
	public virtual void toQuitNo(MouseEvent e) {
		if (flgQuit > 4 && flgQuit != 13) return;
		SEQUENCE = preSeq;
		if (flgQuit == 1) {
			// Code 1 calls resetPayTask only when gettingCoin is positive.
			if (gettingCoin > 0) resetPayTask();
		}else if (flgQuit == 2 || flgQuit == 3) {
			// Codes 2 and 3 are sell dialogs, so the frame-4 button goes back to plain selection.
			for (int i = 0; i < tex_btn_ary.Length; i++) if (tex_btn_ary[i].currentFrame == 4) tex_btn_ary[i].gotoAndStop(2);
		}else if (flgQuit == 4) {
			// Code 4 is recycle confirmation: the try index falls back to the equipped item and
			// that texture is reapplied, then recycle mode ends.
			for (int k = 0; k < tex_btn_ary.Length; k++) if (tex_btn_ary[k].currentFrame == 3) {
				if (flgMat == "shirts") {
					db.tryEquipIndex[0] = db.currentEquipIndex[0];
					toEachTexture("shirts");
				}else if (flgMat == "pants") {
					db.tryEquipIndex[2] = db.currentEquipIndex[2];
					toEachTexture("pants");
				}else if (flgMat == "board") {
					db.tryEquipIndex[3] = db.currentEquipIndex[3];
					toEachTexture("board");
				}else if (flgMat == "cap") {
					db.tryEquipIndex[1] = db.currentEquipIndex[1];
					toEachTexture("cap");
				}else if (flgMat == "shoes") {
					db.tryEquipIndex[4] = db.currentEquipIndex[4];
					toEachTexture("shoes");
				}
				setHeadParam("init");
				FLG_YET_RESET = true;
			}
			com_motion.gotoAndStop(1);
		}
		// Moving quit off-screen and removing it both happen for every accepted code.
		quit.x = 10000;
		stage.removeChild(quit);
		flgQuit = 0;
	}
	
	/// <summary>
	/// OK button: it ignores codes 1–4, 13 and the 13 codes handled by toQuitOn and toQuitOff, so
	/// those dialogs close only through their own buttons.
	/// </summary>
	public virtual void toQuitOk() {
		if (flgQuit > 0 && flgQuit <= 4 || 
			flgQuit == 13 || 
			flgQuit == 15 || flgQuit == 16 || flgQuit == 18 || flgQuit == 19 || 
			flgQuit == 21 || flgQuit == 24 || flgQuit == 25 || flgQuit == 27 || 
			flgQuit == 28 || flgQuit == 30 || flgQuit == 31 || flgQuit == 33 || 
			flgQuit == 34) return;
		quit.x = 10000;
		stage.removeChild(quit);
		SEQUENCE = preSeq;
		// Codes 7 and 39 pass 500 or 100 to setCoinFluct, record their own flag, refresh the coin
		// display, play the sound and start park from frame 41.
		if (flgQuit == 7 || flgQuit == 39) {
			if (flgQuit == 7) {
				db.setCoinFluct(500);
				db.setGotWLB();
			}else if (flgQuit == 39) {
				db.setCoinFluct(100);
				db.setGotDLB();
			}
			setCoin();
			otoui.playCheen();
			park.x = x_park;
			park.gotoAndPlay(41);
		}else if (flgQuit == 41) {
			setCoin();
			otoui.playCheen();
		}
		flgQuit = 0;
	}
	
	/// <summary>
	/// "On" answer to a bonus dialog; it accepts only codes 15, 16, 18, 19, 21, 24, 25, 27, 28, 30,
	/// 31, 33 and 34.
	/// </summary>
	public virtual void toQuitOn(MouseEvent e) {
		if (flgQuit < 15 || flgQuit == 17 || flgQuit == 20 || flgQuit == 22 ||
			flgQuit == 23 || flgQuit == 26 || flgQuit == 29 || flgQuit == 32 || 
			flgQuit >= 35) return;
		quit.x = 10000;
		stage.removeChild(quit);
		com_motion.gotoAndStop(1);
		FLG_YET_RESET = true;
		SEQUENCE = preSeq;
		// The bonus number is the code minus 14 up to code 31, e.g. 24 gives 10, and the code
		// minus 13 for 33 and 34, e.g. 33 gives 20.
		if (flgQuit == 15) db.setGotBonus(1);
		else if (flgQuit == 16) db.setGotBonus(2);
		else if (flgQuit == 18) db.setGotBonus(4);
		else if (flgQuit == 19) db.setGotBonus(5);
		else if (flgQuit == 21) db.setGotBonus(7);
		else if (flgQuit == 24) db.setGotBonus(10);
		else if (flgQuit == 25) db.setGotBonus(11);
		else if (flgQuit == 27) db.setGotBonus(13);
		else if (flgQuit == 28) db.setGotBonus(14);
		else if (flgQuit == 30) db.setGotBonus(16);
		else if (flgQuit == 31) db.setGotBonus(17);
		else if (flgQuit == 33) db.setGotBonus(20);
		else if (flgQuit == 34) db.setGotBonus(21);
		// The code picks stamp B or stamp A, and frame 2 marks the "on" answer.
		if (flgQuit == 15 || flgQuit == 18 || flgQuit == 21 || flgQuit == 24 || flgQuit == 27 || 
			flgQuit == 30 || flgQuit == 33) BonusStampB.gotoAndStop(2);
		else if (flgQuit == 16 || flgQuit == 19 || flgQuit == 25 || 
			flgQuit == 28 || flgQuit == 31 || flgQuit == 34) BonusStampA.gotoAndStop(2);
		flgQuit = 0;
	}
	
	/// <summary>
	/// "Off" answer: the same codes and bonus numbers as toQuitOn, but it calls setGotBonusOff and
	/// shows stamp frame 3.
	/// </summary>
	public virtual void toQuitOff(MouseEvent e) {
		if (flgQuit < 15 || flgQuit == 17 || flgQuit == 20 || flgQuit == 22 ||
			flgQuit == 23 || flgQuit == 26 || flgQuit == 29 || flgQuit == 32 || 
			flgQuit >= 35) return;
		quit.x = 10000;
		stage.removeChild(quit);
		com_motion.gotoAndStop(1);
		FLG_YET_RESET = true;
		SEQUENCE = preSeq;
		if (flgQuit == 15) db.setGotBonusOff(1);
		else if (flgQuit == 16) db.setGotBonusOff(2);
		else if (flgQuit == 18) db.setGotBonusOff(4);
		else if (flgQuit == 19) db.setGotBonusOff(5);
		else if (flgQuit == 21) db.setGotBonusOff(7);
		else if (flgQuit == 24) db.setGotBonusOff(10);
		else if (flgQuit == 25) db.setGotBonusOff(11);
		else if (flgQuit == 27) db.setGotBonusOff(13);
		else if (flgQuit == 28) db.setGotBonusOff(14);
		else if (flgQuit == 30) db.setGotBonusOff(16);
		else if (flgQuit == 31) db.setGotBonusOff(17);
		else if (flgQuit == 33) db.setGotBonusOff(20);
		else if (flgQuit == 34) db.setGotBonusOff(21);
		if (flgQuit == 15 || flgQuit == 18 || flgQuit == 21 || flgQuit == 24 || flgQuit == 27 || 
			flgQuit == 30 || flgQuit == 33) BonusStampB.gotoAndStop(3);
		else if (flgQuit == 16 || flgQuit == 19 || flgQuit == 25 || 
			flgQuit == 28 || flgQuit == 31 || flgQuit == 34) BonusStampA.gotoAndStop(3);
		flgQuit = 0;
	}
}
