using UnityEngine;

public class ItemControl : MonoBehaviour {

	private Transform moto;
	private Transform tr;
	// Use this for initialization
	void Start () {
		moto=GameObject.Find("Motorcycle").transform;
		tr=transform;
	}
	
	// Update is called once per frame
	void Update () {
		tr.Rotate(0,0,60*Time.deltaTime);

		if(GameOverScrip.state!=GameOverScrip.GAME_OVER){
			// Hides once the motorcycle is over 30 units past along z; skipped after game over.
			if(moto.position.z-tr.position.z>30){
				gameObject.SetActive(false);
			}
		}
	}//Update
}
