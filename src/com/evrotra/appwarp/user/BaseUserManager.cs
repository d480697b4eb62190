/*
 * Holds static settings and objects shared by the user management code, plus the USER_ACTION
 * values that decide what a finished user request does locally. Static fields are shared by every
 * instance.
 */
using com.evrotra.amazon.email;
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.user;

namespace com.evrotra.appwarp.user
{
    public class BaseUserManager : MonoBehaviour
    {
        public static bool IS_DEBUG = true;
        public static string APPWARP_API_KEY = string.Empty;
        public static string APPWARP_SECRET_KEY = string.Empty;
        /// <summary>
        /// Must be assigned before a LOGIN or REGISTER request succeeds, because
        /// UserServiceCallback writes to it then.
        /// </summary>
        public static OfflineUserData offlineUserData;
        public static UserServiceCallback userServiceCallback;
        public EmailController emailController;
        public static PrepareRegisterEmailContent prepareRegisterEmailContent;
        protected static UserService userService;
        protected static EmailController internalEmailController;

        public delegate void PrepareRegisterEmailContent(string userName, string email, string password);

        public enum USER_ACTION
        {
            NON_USER_ACTION,
            LOGIN,
            LOGOUT,
            REGISTER,
            CHANGE_PASSWORD,
            RESET_PASSWORD,
            CHANGE_EMAIL
        }
    }
}
