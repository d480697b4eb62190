/*
 * Every frame, copies the Motorcycle's BikeControler hp to c_hp ratio into the fill of the sprite
 * named hp.
 */
using UnityEngine;

public class HPBot : MonoBehaviour {
	
	float percent = 1;
	dfSprite hp;
	
	GameObject moto;
	BikeControler bikeControl;
	
	void Start () {
		moto = GameObject.Find("Motorcycle");
		bikeControl = moto.GetComponent<BikeControler>();
		hp = GameObject.Find("hp").GetComponent<dfSprite>(); //bar
    }
	
	void Update () {
		// For example, hp 30.0 of c_hp 60.0 gives 0.5.
		percent=bikeControl.hp/bikeControl.c_hp;
		hp.FillAmount = percent;
    }
}
