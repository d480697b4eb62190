/*
 * Wraps App42 user accounts and AWS verification email behind static calls, and keeps a local
 * profile in PlayerPrefs. initUserManager must be called first, because it builds the user
 * service, the shared response callback and the profile that the static methods use. Register and
 * login go to the remote service. Logout, the login check and the verification state work on the
 * locally stored profile, and each write is followed by PlayerPrefs.Save.
 */
namespace com.evrotra.appwarp.user
{
	using UnityEngine;
	using com.shephertz.app42.paas.sdk.csharp;
	using com.shephertz.app42.paas.sdk.csharp.user;
	using com.evrotra.amazon.email;

	// Request email controller component
	[RequireComponent(typeof(EmailController))]
	public class UserManager : BaseUserManager
	{
		/*	Init all API keys 	*/
		public void initUserManager(string AppWarpApiKey, string AppWarpSecretKey, string AWS_Access_Key, string AWS_Secret_Key)
		{
			initAppWarp(AppWarpApiKey, AppWarpSecretKey);
			initEmailController(AWS_Access_Key, AWS_Secret_Key);
		}
		
		/*	Debug mode	*/
		public static void setDebug(bool isDebug)
		{
			BaseEmailController.IS_DEBUG = isDebug;
			BaseUserManager.IS_DEBUG = isDebug;
			App42Log.SetDebug(isDebug);
		}
		
		/*	Init email controller	*/
		private void initEmailController(string AWS_Access_Key, string AWS_Secret_Key)
		{
			// Registers again only when the keys differ from those already stored, so repeated
			// calls with the same keys do nothing.
			if (BaseEmailController.AWS_ACCESS_KEY != AWS_Access_Key || BaseEmailController.AWS_SECRET_KEY != AWS_Secret_Key)
			{
				BaseEmailController.initAWSKey(AWS_Access_Key, AWS_Secret_Key);
				emailController.registerResponseCallback(onReceivedResponse);
				
				internalEmailController = emailController;
			}
		}
		
		/*	Init AppWarp	*/
		private void initAppWarp(string AppWarpApiKey, string AppWarpSecretKey)
		{
			if (APPWARP_API_KEY != AppWarpApiKey || APPWARP_SECRET_KEY != AppWarpSecretKey)
			{
				APPWARP_API_KEY = AppWarpApiKey;
				APPWARP_SECRET_KEY = AppWarpSecretKey;
				
				/*	Init App42	*/
				App42API.Initialize(APPWARP_API_KEY, APPWARP_SECRET_KEY);
				userService = App42API.BuildUserService();
				userServiceCallback = new UserServiceCallback();
			
				/*	Init user data	*/
				if (offlineUserData == null)
				{
					offlineUserData = new OfflineUserData();
					// On the first run the defaults are written, then the first-play flag is
					// cleared and flushed; later runs load the stored values instead.
					if (BaseProfile.isFirstTime())
					{
						offlineUserData.saveDefaultValue();
						
						BaseProfile.saveFirstTime(false);
						PlayerPrefs.Save();
					}
					else
					{
						offlineUserData.load();
					}
				}
			}
		}
		
		/*	Login	*/
		public static void login(string userName, string password, App42CallBack callback)
		{
			// The caller's callback and the action are stored on the one shared callback object
			// before the request starts.
			userServiceCallback.registerCallback(callback);
			userServiceCallback.setAction(USER_ACTION.LOGIN);
			userService.Authenticate(userName, password, userServiceCallback);
		}
		
		/*	Logout	*/
		public static void logout()
		{
			// Local only: the stored profile goes back to its defaults and no request reaches the
			// user service.
			offlineUserData.saveDefaultValue();
			PlayerPrefs.Save();
		}
		
		/*	Register	*/
		public static void register(string userName, string email, string password, App42CallBack callback)
		{
			userServiceCallback.registerCallback(callback);
			userServiceCallback.setAction(USER_ACTION.REGISTER);
			userService.CreateUser(userName, password, email, userServiceCallback);
		}
		
		/*	Check is login	*/
		public static bool isLogin()
		{
			return offlineUserData.loginState.getValue();
		}
		
		/*	Send verification email	*/
		public static void sendVerificationEmail(string userName, string email, string password)
		{
			// Without a custom content delegate, the default subject and body are set on
			// BaseEmailController's shared fields before sending.
			if (prepareRegisterEmailContent == null)
			{
				BaseEmailController.DEFAULT_SUBJECT = "Evrotra Game Account Verification";
				BaseEmailController.DEFAULT_BODY = "Hi " + userName + "\nThank you for registering a Evrotra Game account.\nIf you didn't do that, please contact us at http://www.gamestudio.example";
			}
			else
			{
				prepareRegisterEmailContent(userName, email, password);
			}
			
			internalEmailController.sendMail(email);
		
			// Marked as sent right after sendMail is called, before any email response;
			// onReceivedResponse later sets isVerified from that response's IsSuccess.
			offlineUserData.isSendEmail.saveValue(true);
			PlayerPrefs.Save();
		}
		
		/*	On receive response from verification	*/
		protected static void onReceivedResponse(EmailResponse response)
		{
			if (response.IsSuccess)
			{
				offlineUserData.isVerified.saveValue(true);
			}
			else
			{
				offlineUserData.isVerified.saveValue(false);
			}

			PlayerPrefs.Save();
		}
	}
}
