/*
 * Handles a click on an achievement button by playing a shared click sound, computing a point from
 * the button's and parent panel's relative positions, and starting the parent's achievement
 * coroutine at that point.
 */
using UnityEngine;

public class AchiButtonGet : MonoBehaviour {

    public GameObject firework;
	/// <summary>
	/// Static, so every instance shares one reference, which is looked up only while unset.
	/// </summary>
	static SoundClick soundClick;

	Vector2 toado;
	AchievementScrip achiScript;
	dfButton buttons;
	dfPanel panels;

	// Use this for initialization
	void Start () {
		if(!soundClick){
						soundClick = GameObject.Find("UI Camera").GetComponent<SoundClick>();
				}
        buttons = GetComponent<dfButton>();
		panels = transform.parent.GetComponent<dfPanel>();		
		if(!achiScript){
						achiScript = transform.parent.GetComponent<AchievementScrip>();
				}
		}
	
	public void OnClick( dfControl control, dfMouseEventArgs mouseEvent )
	{
		soundClick.play_click();
		// Button offset plus panel offset, shifted 35 down; e.g. button (10,20) in panel (100,200)
		// gives (110,255).
		toado=new Vector2(buttons.RelativePosition.x+panels.RelativePosition.x,
		                  buttons.RelativePosition.y+panels.RelativePosition.y+35f);
		Debug.Log(toado);
		achiScript.getAchi=true;
		StartCoroutine(achiScript.AddAchi(toado));
	}
}
