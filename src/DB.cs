// The player's data, read from PlayerPrefs when created; each setter saves what it changes.
using UnityEngine;
using UnityScript.Lang;

public class DB
{
	// Base params of each item id: 0-2 shirts, 3-5 cap, 6-8 pants, 9-11 board, 12-14 shoes.
	public int[,] itemParam = {
		{10, 10, 10}, {20, 15, 10}, {30, 20, 25},
		{5, 10, 5}, {10, 20, 10}, {20, 30, 15},
		{10, 5, 10}, {15, 10, 20}, {25, 20, 30},
		{15, 15, 15}, {25, 20, 20}, {40, 30, 30},
		{5, 5, 10}, {10, 10, 20}, {20, 15, 30}
	};
	// Value of each item id; the first of each kind is a free starter.
	public int[] itemVal = {0, 100, 1000, 0, 100, 1000, 0, 100, 1000, 0, 100, 1000, 0, 100, 1000};
	// Kinds in tryEquipIndex order, as the saved keys name them.
	static readonly string[] kinds = {"Shirts", "Cap", "Pants", "Board", "Shoes"};
	/// <summary>
	/// Owned item ids of each kind as boxed ints, in saved order and possibly repeated; row i of
	/// paramHave[k] and any equip index for kind k refer to have[k][i].
	/// </summary>
	public Array[] have = new Array[kinds.Length];
	public int[][,] paramHave = new int[kinds.Length][,];
	public int[] currentEquipIndex, tryEquipIndex;
	public bool isFirstRecycle;
	public int coin;

	public DB() {
		for (int k = 0; k < kinds.Length; k++) {
			// With no saved list, a kind owns only its starter, id k*3: 0, 3, 6, 9 or 12. An entry
			// that is not a number throws FormatException.
			string[] ids = PlayerPrefs.GetString("currentHave" + kinds[k], (k * 3).ToString()).Split(',');
			string[] saved = PlayerPrefs.GetString("paramHave" + kinds[k], "").Split(';');
			object[] items = new object[ids.Length];
			paramHave[k] = new int[ids.Length, 3];
			for (int i = 0; i < ids.Length; i++) {
				items[i] = int.Parse(ids[i]);
				// An item with no saved group, or an empty one, takes its base params from
				// itemParam: for shirts 0,1,2,1 saved with three groups, the fourth item gets row
				// 1, 20,15,10. A group with fewer than three numbers throws.
				string[] p = i < saved.Length && saved[i] != "" ? saved[i].Split(',') : null;
				for (int j = 0; j < 3; j++) paramHave[k][i, j] = p != null ? int.Parse(p[j]) : itemParam[(int)items[i], j];
			}
			have[k] = new Array(items);
		}
		// Five indexes into have, one per kind; the default picks each kind's first item.
		currentEquipIndex = System.Array.ConvertAll(PlayerPrefs.GetString("currentEquipIndex", "0,0,0,0,0").Split(','), int.Parse);
		// A copy, so trying items leaves currentEquipIndex unchanged until changeEquip copies one
		// slot back.
		tryEquipIndex = (int[])currentEquipIndex.Clone();
		isFirstRecycle = PlayerPrefs.GetInt("isFirstRecycle", 1) == 1;
		coin = PlayerPrefs.GetInt("coin", 0);
	}
	public Array currentHaveShirts { get { return have[0]; } }
	public Array currentHaveCap { get { return have[1]; } }
	public Array currentHavePants { get { return have[2]; } }
	public Array currentHaveBoard { get { return have[3]; } }
	public Array currentHaveShoes { get { return have[4]; } }
	public int[,] paramHaveShirts { get { return paramHave[0]; } }
	public int[,] paramHaveCap { get { return paramHave[1]; } }
	public int[,] paramHavePants { get { return paramHave[2]; } }
	public int[,] paramHaveBoard { get { return paramHave[3]; } }
	public int[,] paramHaveShoes { get { return paramHave[4]; } }

	/// <summary>
	/// Saves all five indexes: after trying shirts index 1 with pants worn at index 1, the key
	/// becomes 1,0,1,0,0.
	/// </summary>
	public void changeEquip(int slot) {
		currentEquipIndex[slot] = tryEquipIndex[slot];
		PlayerPrefs.SetString("currentEquipIndex", string.Join(",", currentEquipIndex));
	}
	public void setCoinFluct(int n) {
		// n may be negative; for example, 500 plus 100 saves 600.
		coin += n;
		PlayerPrefs.SetInt("coin", coin);
	}
	public void setGotWLB() {
		PlayerPrefs.SetInt("gotWLB", 1);
	}
	public void setGotDLB() {
		PlayerPrefs.SetInt("gotDLB", 1);
	}
	// Saved as gotBonus<n>: 1 taken, 2 declined.
	public void setGotBonus(int n) {
		PlayerPrefs.SetInt("gotBonus" + n, 1);
	}
	public void setGotBonusOff(int n) {
		PlayerPrefs.SetInt("gotBonus" + n, 2);
	}
}
