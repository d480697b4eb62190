using UnityEngine;

public class QuitView : MonoBehaviour {
	public Texture2D khungPause;
	public Font myFont;
	public Texture2D[] banner; 
	private int state;
	Rect rect ;
	GUIStyle guiStyle = null;
	// Use this for initialization
	void Start () {
		guiStyle = new GUIStyle ();
		guiStyle.font = myFont;
		guiStyle.fontSize = 28;
		guiStyle.normal.textColor = Color.white;
		rect = new Rect (30f, 244f, 420f, 252f);

		RandomState ();
	}
	
	
	void OnGUI(){
		GUI.depth = 5;
		// Scales the fixed 480x800 layout to the real screen, so every rectangle below is in those
		// layout units.
		GUI.matrix = Matrix4x4.TRS( Vector3.zero, Quaternion.identity, new Vector3(Screen.width / 480.0f, Screen.height / 800.0f, 1) );
		GUI.DrawTexture (new Rect (0, 145f, 480f, 510f), khungPause);
		GUI.DrawTexture (rect, banner[state]);
		GUI.Label (new Rect (50f, 205f, 10f, 10f), "Maybe You Like It?!", guiStyle);
		GUI.Label (new Rect (125f, 495f, 10f, 10f), "Quit Game?", guiStyle);
	}
	
	void Update () {
		if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) 
		{
			// rect is the banner's drawn rectangle, so touching the banner is what opens the store
			// page.
			if(OverlapTester.pointInRectangle(rect,Input.GetTouch(0).position,800))
			{	// Nhảy đến trang nhà phát triển
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Publisher");
			}
		}
	}
	
	public void RandomState(){
		// The integer Random.Range excludes its upper bound, so state is a valid banner index
		// whenever the array is non-empty.
		// Random banner
		state = Random.Range (0, banner.Length);
	}
	
}
