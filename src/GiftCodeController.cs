/*
 * Checks a gift code against a web service and reports the result through static callbacks. init
 * stores the product and channel IDs and registerCallBack stores the handlers, all shared by every
 * instance. checkGiftCode starts a coroutine that builds the request from those IDs, waits for the
 * response and parses its XML body. A body containing "error" goes to the failure handler, any
 * other body goes to the success handler with a parsed amount, and a transport error goes to the
 * failure handler.
 */
using UnityEngine;
using System;
using System.Collections;
using com.evrotra.amazon.email;

public class GiftCodeController : MonoBehaviour
{
	#region Delegate
	
	public delegate void OnSuccess(int amount);
	public delegate void OnFailure(string errorDescription);
	
	#endregion
	
	#region Variables
	
	public static bool IS_DEBUG = true;
	public static string checkGiftCodeURL = "http://card.giftservice.example/default/checkcode/index/product_id/{0}/code/{1}/kenh/{2}";
	
	private static int productID;
	private static int channelID;
	
	private static OnSuccess onSuccess;
	private static OnFailure onFailure;
	
	private string giftCode = string.Empty;
	
	#endregion

	#region Public
	
	/*	Init	*/
	public static void init(int productID, int channelID)
	{
		GiftCodeController.productID = productID;
		GiftCodeController.channelID = channelID;
	}
	
	/*	Check gift code	*/
	public void checkGiftCode(string giftCode)
	{
		StartCoroutine(checkGiftCodeCoroutine(giftCode));
	}
	
	public static void registerCallBack(OnSuccess onSuccess, OnFailure onFailure)
	{
		GiftCodeController.onSuccess = onSuccess;
		GiftCodeController.onFailure = onFailure;
	}
	
	public static void unregisterCallBack()
	{
		onSuccess = null;
		onFailure = null;
	}
	
	#endregion

	#region Private
	
	private IEnumerator checkGiftCodeCoroutine(string giftCode)
	{
		// The placeholders map as {0} product ID, {1} gift code and {2} channel ID, so init must
		// run before this.
		WWW www = new WWW(string.Format(checkGiftCodeURL, productID, giftCode, channelID));
		yield return www;

		if (string.IsNullOrEmpty(www.error) && !string.IsNullOrEmpty(www.text))
		{
			if (IS_DEBUG)
			{
				Debug.Log("Result: " + www.text);
			}
			
			XMLParser xmlParser = new XMLParser(www.text);
			XMLElement xmlElement = xmlParser.Parse();
			
			if (www.text.Contains("error"))
			{
				if (onFailure != null)
				{
					onFailure(xmlElement.Children[0].Children[0].value);
				}
			}
			else
			{
				if (onSuccess != null)
				{
					int amount = 0;
					try
					{
						// The amount is read from the third child element's first child; a missing
						// node or a non-numeric value yields 0.
						amount = int.Parse(xmlElement.Children[2].Children[0].value);
					}
					catch
					{
						amount = 0;
					}
					onSuccess(amount);
				}
			}
		}
		
		// An empty body with no error reaches neither branch, so no callback fires.
		if (!string.IsNullOrEmpty(www.error))
		{
			if (IS_DEBUG)
			{
				Debug.Log("Result: " + www.error);
			}
			
			if (onFailure != null)
			{
				onFailure(www.error);
			}
		}
	}
	
	#endregion
}
