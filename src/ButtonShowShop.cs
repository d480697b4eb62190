/*
 * Runs a shop detail panel. Each of eight "Show" buttons opens the panel for one item and fills in
 * its name, its price labels and its buy or equip buttons from the purchase flags and
 * equipped-slot values in MotoState. A "Close" button hides the panel again. The static
 * ShopShowItem.hien acts as a shared gate: a Show click does nothing while it is false, opening
 * sets it false, and Close sets it back to true, so only one item opens per Close. The static
 * index records which item was opened, and Close uses it to pick the object to deactivate.
 */
using UnityEngine;

public class ButtonShowShop : MonoBehaviour {
	
	public GameObject item;
	public GameObject nen;
	/// <summary>
	/// Static and shared across instances; Close deactivates the large item object only while this
	/// is 0, and nothing in this class changes it.
	/// </summary>
	public static int itemIAB = 0;
	/// <summary>
	/// The two buy buttons; an unbought item shows both, except slots 4 and 8, which show only
	/// muatien.
	/// </summary>
	public GameObject muavang;
	public GameObject muatien;
	/// <summary>
	/// Replaces both buy buttons once the item is owned; its sprite switches to the pressed image
	/// when the item is the one currently equipped.
	/// </summary>
	public GameObject equip;
	/// <summary>
	/// Per-slot panels: setlanh is active for Show2 to Show4 and setnong for Show6 to Show8. Both
	/// are off for Show1 and Show5, and after Close.
	/// </summary>
	public GameObject setlanh;
	public GameObject setnong;
	/// <summary>
	/// Static slot number from 1 to 8 of the last opened item, starting at 1; Close reads it, so it
	/// must stay set between the open click and the close click.
	/// </summary>
	public static int index=1;
	/// <summary>
	/// Dispatches on control.name. The eight Show branches repeat the same steps with different
	/// constants, and each is skipped unless ShopShowItem.hien is true; Close is handled whatever
	/// that flag is.
	/// </summary>
	public void OnClick(dfControl control, dfMouseEventArgs mouseEvent)
	{
		Debug.Log (control.name);
		// Slots 1 to 4 read buyColdWeapon[slot-1] and compare state_coldWeapon with the slot
		// number; e.g. Show3 checks buyColdWeapon[2] and shows the pressed equip sprite when
		// state_coldWeapon == 3.
		if (control.name.CompareTo ("Show1") == 0&&ShopShowItem.hien==true) {
			GameObject.Find ("UI Camera").GetComponent<SoundClick> ().play_click ();
			// Raising the ZOrder to 7 lifts the "nen" sprite above other controls while the panel
			// is open; Close sets it back to 0.
			GameObject.Find ("nen").GetComponent<dfSprite>().ZOrder=7;
			// Clearing the flag here makes every later Show click a no-op until Close sets it true
			// again.
			ShopShowItem.hien = false;
			item.SetActive (true);
			index = 1;
			nen.SetActive (true);
			setlanh.SetActive (false);
			setnong.SetActive (false);
			if (MotoState.buyColdWeapon [0]) {
				muatien.SetActive (false);
				muavang.SetActive (false);
				equip.SetActive (true);
				if (MotoState.state_coldWeapon == 1) {
					equip.GetComponent<dfSprite> ().SpriteName = "nut_equip_press";
				} else {
					equip.GetComponent<dfSprite> ().SpriteName = "nut_equip";
				}
			} else {
				muavang.SetActive (true);
				muatien.SetActive (true);
				// Prices are written as display text with separators, not as numbers, so nothing
				// here parses or checks them.
				GameObject.Find ("GiavangShow").GetComponent<dfLabel> ().Text = "142";
				GameObject.Find ("GiatienShow").GetComponent<dfLabel> ().Text = "500";
				equip.SetActive (false);
			}
			GameObject.Find ("Tenvp").GetComponent<dfLabel> ().Text="Wooden Sticks";
			// The name label position depends on the slot: (83,40) for slots 1 to 4, (205,113) for
			// slots 5, 7 and 8, and (200,113) for slot 6.
			GameObject.Find("Tenvp").GetComponent<dfLabel>().RelativePosition=new Vector3(83f,40f,0f);
		}
		if (control.name.CompareTo ("Show2") == 0&&ShopShowItem.hien==true) {
			GameObject.Find ("UI Camera").GetComponent<SoundClick> ().play_click ();
			GameObject.Find ("nen").GetComponent<dfSprite>().ZOrder=7;
			ShopShowItem.hien = false;
			item.SetActive (true);
			index = 2;
			nen.SetActive (true);
			setlanh.SetActive (true);
			setnong.SetActive (false);
			if (MotoState.buyColdWeapon [1]) {
				muatien.SetActive (false);
				muavang.SetActive (false);
				equip.SetActive (true);
				if (MotoState.state_coldWeapon == 2) {
					equip.GetComponent<dfSprite> ().SpriteName = "nut_equip_press";
				} else {
					equip.GetComponent<dfSprite> ().SpriteName = "nut_equip";
				}
			} else {
				muavang.SetActive (true);
				muatien.SetActive (true);
				GameObject.Find ("GiavangShow").GetComponent<dfLabel> ().Text = "2,000";
				GameObject.Find ("GiatienShow").GetComponent<dfLabel> ().Text = "10";
				equip.SetActive (false);
			}
			GameObject.Find ("Tenvp").GetComponent<dfLabel> ().Text="Legendary King Axe";
			GameObject.Find("Tenvp").GetComponent<dfLabel>().RelativePosition=new Vector3(83f,40f,0f);
		}
		if (control.name.CompareTo ("Show3") == 0&&ShopShowItem.hien==true) {
			GameObject.Find ("UI Camera").GetComponent<SoundClick> ().play_click ();
			GameObject.Find ("nen").GetComponent<dfSprite>().ZOrder=7;
			ShopShowItem.hien = false;
			item.SetActive (true);
			index = 3;
			nen.SetActive (true);
			setlanh.SetActive (true);
			setnong.SetActive (false);
			if (MotoState.buyColdWeapon [2]) {
				muatien.SetActive (false);
				muavang.SetActive (false);
				equip.SetActive (true);
				if (MotoState.state_coldWeapon == 3) {
					equip.GetComponent<dfSprite> ().SpriteName = "nut_equip_press";
				} else {
					equip.GetComponent<dfSprite> ().SpriteName = "nut_equip";
				}
			} else {
				muavang.SetActive (true);
				muatien.SetActive (true);
				GameObject.Find ("GiavangShow").GetComponent<dfLabel> ().Text = "12,000";
				GameObject.Find ("GiatienShow").GetComponent<dfLabel> ().Text = "45";
				equip.SetActive (false);
			}
			GameObject.Find ("Tenvp").GetComponent<dfLabel> ().Text="Thor Lightning Hammer";
			GameObject.Find("Tenvp").GetComponent<dfLabel>().RelativePosition=new Vector3(83f,40f,0f);
		}
		if (control.name.CompareTo ("Show4") == 0&&ShopShowItem.hien==true) {
			GameObject.Find ("UI Camera").GetComponent<SoundClick> ().play_click ();
			GameObject.Find ("nen").GetComponent<dfSprite>().ZOrder=7;
			ShopShowItem.hien = false;
			item.SetActive (true);
			index = 4;
			nen.SetActive (true);
			setlanh.SetActive (true);
			setnong.SetActive (false);
			if (MotoState.buyColdWeapon [3]) {
				muatien.SetActive (false);
				muavang.SetActive (false);
				equip.SetActive (true);
				if (MotoState.state_coldWeapon == 4) {
					equip.GetComponent<dfSprite> ().SpriteName = "nut_equip_press";
				} else {
					equip.GetComponent<dfSprite> ().SpriteName = "nut_equip";
				}
			} else {
				// Slot 4 updates only GiatienShow when unbought, so GiavangShow keeps whatever
				// text an earlier slot wrote into it.
				muavang.SetActive (false);
				muatien.SetActive (true);
				GameObject.Find ("GiatienShow").GetComponent<dfLabel> ().Text = "90";
				equip.SetActive (false);
			}
			GameObject.Find ("Tenvp").GetComponent<dfLabel> ().Text="Platinum Dragon Sword";
			GameObject.Find("Tenvp").GetComponent<dfLabel>().RelativePosition=new Vector3(83f,40f,0f);
		}
		if (control.name.CompareTo ("Show5") == 0&&ShopShowItem.hien==true) {
			GameObject.Find ("UI Camera").GetComponent<SoundClick> ().play_click ();
			GameObject.Find ("nen").GetComponent<dfSprite>().ZOrder=7;
			ShopShowItem.hien = false;
			item.SetActive (true);
			index = 5;
			nen.SetActive (true);
			setlanh.SetActive (false);
			setnong.SetActive (false);
			// Slots 5 to 8 use buyHotWeapon[slot-5] and compare state_hotWeapon with slot-4; e.g.
			// Show7 checks buyHotWeapon[2] and state_hotWeapon == 3.
			if (MotoState.buyHotWeapon [0]) {
				muatien.SetActive (false);
				muavang.SetActive (false);
				equip.SetActive (true);
				if (MotoState.state_hotWeapon == 1) {
					equip.GetComponent<dfSprite> ().SpriteName = "nut_equip_press";
				} else {
					equip.GetComponent<dfSprite> ().SpriteName = "nut_equip";
				}
			} else {
				muavang.SetActive (true);
				muatien.SetActive (true);
				GameObject.Find ("GiavangShow").GetComponent<dfLabel> ().Text = "5,000";
				GameObject.Find ("GiatienShow").GetComponent<dfLabel> ().Text = "20";
				equip.SetActive (false);
			}
			GameObject.Find ("Tenvp").GetComponent<dfLabel> ().Text="Poor Man Gun";
			GameObject.Find("Tenvp").GetComponent<dfLabel>().RelativePosition=new Vector3(205f,113f,0f);
		}
		if (control.name.CompareTo ("Show6") == 0&&ShopShowItem.hien==true) {
			GameObject.Find ("UI Camera").GetComponent<SoundClick> ().play_click ();
			GameObject.Find ("nen").GetComponent<dfSprite>().ZOrder=7;
			ShopShowItem.hien = false;
			item.SetActive (true);
			index = 6;
			nen.SetActive (true);
			setlanh.SetActive (false);
			setnong.SetActive (true);
			if (MotoState.buyHotWeapon [1]) {
				muatien.SetActive (false);
				muavang.SetActive (false);
				equip.SetActive (true);
				if (MotoState.state_hotWeapon == 2) {
					equip.GetComponent<dfSprite> ().SpriteName = "nut_equip_press";
				} else {
					equip.GetComponent<dfSprite> ().SpriteName = "nut_equip";
				}
			} else {
				muavang.SetActive (true);
				muatien.SetActive (true);
				GameObject.Find ("GiavangShow").GetComponent<dfLabel> ().Text = "5,000";
				GameObject.Find ("GiatienShow").GetComponent<dfLabel> ().Text = "20";
				equip.SetActive (false);
			}
			GameObject.Find ("Tenvp").GetComponent<dfLabel> ().Text="Phoenix Black Gun";
			GameObject.Find("Tenvp").GetComponent<dfLabel>().RelativePosition=new Vector3(200f,113f,0f);
		}
		if (control.name.CompareTo ("Show7") == 0&&ShopShowItem.hien==true) {
			GameObject.Find ("UI Camera").GetComponent<SoundClick> ().play_click ();
			GameObject.Find ("nen").GetComponent<dfSprite>().ZOrder=7;
			ShopShowItem.hien = false;
			item.SetActive (true);
			index = 7;
			nen.SetActive (true);
			setlanh.SetActive (false);
			setnong.SetActive (true);
			if (MotoState.buyHotWeapon [2]) {
				muatien.SetActive (false);
				muavang.SetActive (false);
				equip.SetActive (true);
				if (MotoState.state_hotWeapon == 3) {
					equip.GetComponent<dfSprite> ().SpriteName = "nut_equip_press";
				} else {
					equip.GetComponent<dfSprite> ().SpriteName = "nut_equip";
				}
			} else {
				muavang.SetActive (true);
				muatien.SetActive (true);
				GameObject.Find ("GiavangShow").GetComponent<dfLabel> ().Text = "25,000";
				GameObject.Find ("GiatienShow").GetComponent<dfLabel> ().Text = "50";
				equip.SetActive (false);
			}
			GameObject.Find ("Tenvp").GetComponent<dfLabel> ().Text="Shark Blue Gun";
			GameObject.Find("Tenvp").GetComponent<dfLabel>().RelativePosition=new Vector3(205f,113f,0f);
		}
		if (control.name.CompareTo ("Show8") == 0&&ShopShowItem.hien==true) {
			GameObject.Find ("UI Camera").GetComponent<SoundClick> ().play_click ();
			GameObject.Find ("nen").GetComponent<dfSprite>().ZOrder=7;
			ShopShowItem.hien = false;
			item.SetActive (true);
			index = 8;
			nen.SetActive (true);
			setlanh.SetActive (false);
			setnong.SetActive (true);
			if (MotoState.buyHotWeapon [3]) {
				muatien.SetActive (false);
				muavang.SetActive (false);
				equip.SetActive (true);
				if (MotoState.state_hotWeapon == 4) {
					equip.GetComponent<dfSprite> ().SpriteName = "nut_equip_press";
				} else {
					equip.GetComponent<dfSprite> ().SpriteName = "nut_equip";
				}
			} else {
				// Like slot 4, slot 8 shows only muatien when unbought and updates only
				// GiatienShow.
				muavang.SetActive (false);
				muatien.SetActive (true);
				GameObject.Find ("GiatienShow").GetComponent<dfLabel> ().Text = "100";
				equip.SetActive (false);
			}
			GameObject.Find ("Tenvp").GetComponent<dfLabel> ().Text="Dragon's Breath";
			GameObject.Find("Tenvp").GetComponent<dfLabel>().RelativePosition=new Vector3(205f,113f,0f);
		}
		// This branch does not check ShopShowItem.hien, so Close runs even when no item is open.
		if (control.name.CompareTo ("Close") == 0) {
			GameObject.Find ("UI Camera").GetComponent<SoundClick> ().play_click ();
			Close ();
		}
	}
	/// <summary>
	/// Undoes the open state: it resets the sprite ZOrder, hides the extra panels and "nen", and
	/// sets ShopShowItem.hien back to true so Show buttons respond again.
	/// </summary>
	public void Close()
	{
		GameObject.Find ("nen").GetComponent<dfSprite>().ZOrder=0;
		setlanh.SetActive (false);
		setnong.SetActive (false);
		nen.SetActive (false);
		ShopShowItem.hien = true;
		// With itemIAB at 0, the large object for the last opened slot is found by name and
		// deactivated; index values outside 1 to 8 fall to default and change nothing.
		// GameObject.Find only returns active objects, so that object must be active when Close
		// runs.
		if (itemIAB == 0) {
			switch (index) {
			case 1 :{
					GameObject.Find("BigTick").SetActive(false);
					break;
				}
			case 2 :{
					GameObject.Find("BigAxe").SetActive(false);
					break;
				}
			case 3 :{
					GameObject.Find("BigHerm").SetActive(false);
					break;
				}
			case 4 :{
					GameObject.Find("BigSword").SetActive(false);
					break;
				}
			case 5 :{
					GameObject.Find("BigGun1").SetActive(false);
					break;
				}
			case 6 :{
					GameObject.Find("BigGun2").SetActive(false);
					break;
				}
			case 7 :{
					GameObject.Find("BigGun3").SetActive(false);
					break;
				}
			case 8 :{
					GameObject.Find("BigGun4").SetActive(false);
					break;
				}
			default:{
					break;
				}
			}
		}
	}
}
