/*
 * Draws a small test screen that sends a gift code check and logs the result. Start registers the
 * two log handlers as GiftCodeController's static callbacks. Each press of Check stores the
 * product and channel IDs before asking the controller assigned in the inspector to check the
 * code, so those IDs apply to that request.
 */
using UnityEngine;

public class ExampleGiftCodeController : MonoBehaviour 
{
	public GiftCodeController giftController;
	
	private string productIDString = string.Empty;
	private string channelIDString = string.Empty;
	
	private string giftCode = string.Empty;

	void Start () 
	{
		GiftCodeController.registerCallBack(OnSuccess, OnFailure);
	}
	
	void OnGUI()
	{
		// Scales a fixed 800x480 layout to the screen; on a 1600x960 screen every rect doubles, so
		// x=125 is drawn at 250.
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3 (Screen.width / 800.0f, Screen.height / 480.0f, 1.0f));

		GUI.Label(new Rect(50, 25, 75, 25), "Product ID");
		productIDString = GUI.TextField(new Rect(125, 25, 200, 25), productIDString);
		
		GUI.Label(new Rect(50, 75, 75, 25), "Channel ID");
		channelIDString = GUI.TextField(new Rect(125, 75, 200, 25), channelIDString);
		
		GUI.Label(new Rect(50, 125, 75, 25), "Gift code");
		giftCode = GUI.TextField(new Rect(125, 125, 200, 25), giftCode);

		if (GUI.Button(new Rect(125, 175, 200, 50), "Check"))
		{
			// Empty or unparsable input falls back to ID 1; for example "abc" gives 1.
			int productID = 1;
			try
			{
				productID = int.Parse(productIDString);
			}
			catch
			{
				productID = 1;
			}
			int channelID = 1;
			try
			{
				channelID = int.Parse(channelIDString);
			}
			catch
			{
				channelID = 1;
			}
			
			GiftCodeController.init(productID, channelID);
			giftController.checkGiftCode(giftCode);
		}
	}
	
	public void OnSuccess(int amount)
	{
		Debug.Log(amount);
	}
	
	public void OnFailure(string errorDescription)
	{
		Debug.Log(errorDescription);
	}
}
