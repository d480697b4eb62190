/*
 * Each frame, this refreshes the shop's gold and money labels from MotoState and shows one group
 * of item models based on the selected tab. Tab 0 shows and spins axe, gay, kiem and bua. Tab 1
 * shows and spins the four sung objects. set is visible on both tabs, and everything is hidden on
 * tab 2 or when hien is false.
 */
using UnityEngine;

public class ShopShowItem : MonoBehaviour {
	/// <summary>
	/// Static, so every instance shares it; Start resets it to true.
	/// </summary>
	public static bool hien = true;
	public GameObject axe,gay,kiem,bua,sung1,sung2,sung3,sung4,set;
	dfLabel soTien ,soVang;
	dfTabstrip tabStrip;
	void Start () {
		hien = true;
		soVang = GameObject.Find ("Sovang").GetComponent<dfLabel> ();
		soTien = GameObject.Find ("Sotien").GetComponent<dfLabel>();
		tabStrip = GetComponent<dfTabstrip> ();
	}

	void Update () {

		soVang.Text = formatString (MotoState.gold);
		soTien.Text = formatString (MotoState.dola);
	

		// Rotating by 60 * Time.deltaTime turns each model 60 degrees per second about z, whatever
		// the frame rate.
		if (tabStrip.SelectedIndex == 0 && hien) {
						axe.SetActive (true);
						axe.transform.Rotate (0, 0, 60 * Time.deltaTime);
			
						gay.SetActive (true);
						gay.transform.Rotate (0, 0, 60 * Time.deltaTime);
						
						kiem.SetActive (true);
						kiem.transform.Rotate (0, 0, 60 * Time.deltaTime);

						bua.SetActive (true);
						bua.transform.Rotate (0, 0, 60 * Time.deltaTime);
			
						sung1.SetActive (false);
						sung2.SetActive (false);
						sung3.SetActive (false);
						sung4.SetActive (false);
						set.SetActive (true);
			
				} else if (tabStrip.SelectedIndex == 1 && hien) {
						axe.SetActive (false);
						gay.SetActive (false);
						kiem.SetActive (false);
						bua.SetActive (false);
						
						sung1.SetActive (true);
						sung1.transform.Rotate (0, 0, 60 * Time.deltaTime);
						
						sung2.SetActive (true);
						sung2.transform.Rotate (0, 0, 60 * Time.deltaTime);
						
						sung3.SetActive (true);
						sung3.transform.Rotate (0, 0, 60 * Time.deltaTime);

						sung4.SetActive (true);
						sung4.transform.Rotate (0, 0, 60 * Time.deltaTime);
						set.SetActive (true);
				} else if (tabStrip.SelectedIndex == 2 || !hien) {
						axe.SetActive (false);
						gay.SetActive (false);
						kiem.SetActive (false);
						bua.SetActive (false);
						
						sung1.SetActive (false);
						sung2.SetActive (false);
						sung3.SetActive (false);
						sung4.SetActive (false);
						set.SetActive (false);
				}
	}
	public string formatString(int numb)
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder ();
		string s = ",";
		string numString = numb.ToString ();
		int count = 0;
		// Digits are read right to left, with a comma after every third unless it is the last:
		// 1234567 builds "765,432,1".
		for (int i=numString.Length-1; i>=0; i--)
		{
			count++;
			if (count%3==0&&count!=numString.Length) {
				sb.Append(numString[i]);
				sb.Append(s);
			}
			else
				sb.Append(numString[i]);
		}
		// The string built here is in reversed order.
		return StringReverseXor.ReverseXor(sb.ToString());
	}

}
