/*
 * Scales OnGUI drawing so a layout made for 800×480 stretches to the actual screen. On a 1600×960
 * screen, for example, the GUI matrix scales both axes by 2.
 */
using UnityEngine;

public class Resize : MonoBehaviour {

	// Use this for initialization
	void Awake()
	{
		Debug.Log (Application.levelCount);
		print(Application.loadedLevel);
	}

	public static void AutoResize(int screenWidth, int screenHeight)
	{
		Vector2 resizeRatio = new Vector2((float)Screen.width/screenWidth ,  (float)Screen.height/screenHeight );
	
		GUI.matrix = Matrix4x4.TRS(Vector3.zero,  Quaternion.identity, new Vector3(resizeRatio.x , resizeRatio.y, 1.0f));
	}
	void  OnGUI  (){
		AutoResize(800, 480);
	}

	void  Start (){

	}

	void  Update (){

	}
}
