/*
 * Provides a test screen for registering, logging in and logging out through UserManager, and
 * shows each server reply in a text area. Start turns on debug logging and initializes the manager
 * with App42 and AWS keys before any button can send a request. The register and login forms show
 * only while the stored login state is false; otherwise the stored profile fields and a Logout
 * button appear. processAction and the nested callback share static fields, so only one request
 * runs at a time and each reply replaces the text area content.
 */
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;

using com.evrotra.amazon.email;
using com.evrotra.appwarp.user;

public class ExampleUserManager : MonoBehaviour 
{
	public UserManager userManager;
	
	private string REGISTER_EMAIL = string.Empty;
	private string REGISTER_PASSWORD = string.Empty;
	
	private string LOGIN_EMAIL = string.Empty;
	private string LOGIN_PASSWORD = string.Empty;
	
	/// <summary>
	/// Holds the request start time until a reply arrives, then the elapsed seconds.
	/// </summary>
	private static float responseTime;
	private static string result = string.Empty;
	/// <summary>
	/// True when no request is pending; processAction clears it and either callback sets it again,
	/// so button presses in between only report that an action is still running.
	/// </summary>
	private static bool isReceiveResult = true;
	
	void Start()
	{
		UserManager.setDebug(true);
		userManager.initUserManager("YOUR_APP42_API_KEY", 
			"YOUR_APP42_SECRET_KEY",
			"YOUR_AWS_ACCESS_KEY", 
			"YOUR_AWS_SECRET_KEY");
	}
	
	void OnGUI()
	{
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3 (Screen.width / 800.0f, Screen.height / 480.0f, 1.0f));

		//Register
		if (!BaseUserManager.offlineUserData.loginState.getValue())
		{
			GUI.Label(new Rect(25, 25, 200, 25), "Email");
			REGISTER_EMAIL = GUI.TextField(new Rect(100, 25, 250, 25), REGISTER_EMAIL);
			
			GUI.Label(new Rect(25, 75, 200, 25), "Password");
			REGISTER_PASSWORD = GUI.PasswordField(new Rect(100, 75, 250, 25), REGISTER_PASSWORD, '*');
			
			if (GUI.Button(new Rect(125, 125, 200, 50), "Register"))
			{
				if (isReceiveResult)
				{
					// Bad email syntax or a password under 4 characters is rejected locally and no
					// request is sent; for example "abc" is refused as too short.
					if (!BaseEmailController.validateEmailSyntax(REGISTER_EMAIL))
					{
						result = "Email address is invalid.";
					}
					else if (REGISTER_PASSWORD.Length < 4)
					{
						result = "Password is too short.\nPassword must contain at least 4 characters.";
					}
					else
					{
						processAction();
						// The email is passed as both user name and email; the login form likewise
						// passes its email as the user name.
						UserManager.register(REGISTER_EMAIL, REGISTER_EMAIL, REGISTER_PASSWORD, new UnityCallBack());
					}
				}
				else
				{
					result = "Waiting another action to be finished";
				}
			}
			GUI.Label(new Rect(25, 5, 400, 50), "We will send gift code to this email.");
		}
		
		//Login
		if (!BaseUserManager.offlineUserData.loginState.getValue())
		{
			GUI.Label(new Rect(400, 25, 200, 25), "Email");
			LOGIN_EMAIL = GUI.TextField(new Rect(475, 25, 250, 25), LOGIN_EMAIL);
			
			GUI.Label(new Rect(400, 75, 200, 25), "Password");
			LOGIN_PASSWORD = GUI.PasswordField(new Rect(475, 75, 250, 25), LOGIN_PASSWORD, '*');
			
			if (GUI.Button(new Rect(500, 125, 200, 50), "Login"))
			{
				if (isReceiveResult)
				{
					if (!BaseEmailController.validateEmailSyntax(LOGIN_EMAIL))
					{
						result = "Email address is invalid.";
					}
					else if (LOGIN_PASSWORD.Length < 4)
					{
						result = "Password is too short.\nPassword must contain at least 4 characters.";
					}
					else
					{
						processAction();
						UserManager.login(LOGIN_EMAIL, LOGIN_PASSWORD, new UnityCallBack());
					}
				}
				else
				{
					result = "Waiting another action to be finished";
				}
			}
		}
		else
		{
			GUI.Label(new Rect(400, 25, 400, 25), "Email: " + BaseUserManager.offlineUserData.emailID.getValue());
			GUI.Label(new Rect(400, 50, 400, 25), "Is log in: " + BaseUserManager.offlineUserData.loginState.getValue());
			GUI.Label(new Rect(400, 75, 400, 25), "Is send verification email: " + BaseUserManager.offlineUserData.isSendEmail.getValue());
			GUI.Label(new Rect(400, 100, 400, 25), "Is verified: " + BaseUserManager.offlineUserData.isVerified.getValue());
			
			if (GUI.Button(new Rect(500, 125, 200, 50), "Logout"))
			{
				// Resets the locally stored profile only; no request is sent, so the pending flag
				// and the result text stay as they are.
				UserManager.logout();
			}
		}
		
		GUI.TextArea(new Rect(0, 200, 800, 280), result);
	}
	
	private void processAction()
	{
		result = "Processing...";
		isReceiveResult = false;
		responseTime = Time.realtimeSinceStartup;
	}
	
	private class UnityCallBack : App42CallBack 
	{
		public void OnSuccess(object response)
		{
			// responseTime held the start stamp from processAction, so subtracting gives elapsed
			// seconds, e.g. 12.5 - 10.2 = 2.3s.
			responseTime = Time.realtimeSinceStartup - responseTime;
			result = "Response Time: " + responseTime + "s\n";
			result += response.ToString();
			isReceiveResult = true;
		}

		public void OnException(System.Exception e)
		{
			responseTime = Time.realtimeSinceStartup - responseTime;
			result = "Response Time: " + responseTime + "s\n";
			result += e.ToString();
			isReceiveResult = true;
		}
	}
}
