/*
 * Receives App42 user service results, runs the local step chosen by the USER_ACTION given to
 * setAction, then forwards the same result to the callback given to registerCallback. With no
 * action set, the field keeps its default NON_USER_ACTION and nothing is stored. Only successful
 * LOGIN and REGISTER change stored offline data.
 */
using System;
using com.evrotra.amazon.email;
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.user;

namespace com.evrotra.appwarp.user
{
    public class UserServiceCallback : App42CallBack
    {
        public User user;
        public App42Exception errorDescription;
        private App42CallBack callback;
        /// <summary>
        /// Kept until changed, so an instance reused for several requests applies the last action
        /// set to each result.
        /// </summary>
        private BaseUserManager.USER_ACTION userAction;

        public UserServiceCallback()
        {
        }

        public void OnSuccess(object response)
        {
            // The cast assumes the service returns a User; the local step runs first, so the
            // forwarded callback sees stored data already updated.
            this.user = (User)response;
            this.userActionOnSuccess();
            if (this.callback != null)
            {
                this.callback.OnSuccess(response);
            }
        }

        public void OnException(Exception exception)
        {
            this.errorDescription = (App42Exception)exception;
            this.userActionOnFailure();
            if (this.callback != null)
            {
                this.callback.OnException(exception);
            }
        }

        public void setAction(BaseUserManager.USER_ACTION userAction)
        {
            this.userAction = userAction;
        }

        public void registerCallback(App42CallBack callback)
        {
            this.callback = callback;
        }

        private void userActionOnSuccess()
        {
            switch(this.userAction)
            {
                case (BaseUserManager.USER_ACTION.LOGIN):
                    // Login records the email and marks the user as logged in, emailed and
                    // verified; PlayerPrefs.Save then writes these values to disk.
                    BaseUserManager.offlineUserData.emailID.saveValue(this.user.email);
                    BaseUserManager.offlineUserData.loginState.saveValue(true);
                    BaseUserManager.offlineUserData.isSendEmail.saveValue(true);
                    BaseUserManager.offlineUserData.isVerified.saveValue(true);
                    PlayerPrefs.Save();
                    break;
                case (BaseUserManager.USER_ACTION.LOGOUT):
                    break;
                case (BaseUserManager.USER_ACTION.REGISTER):
                    // Registration requests the verification email with the user's name, email and
                    // password, then records the email and login state, leaving the emailed and
                    // verified flags as they were.
                    UserManager.sendVerificationEmail(this.user.userName, this.user.email, this.user.password);
                    BaseUserManager.offlineUserData.emailID.saveValue(this.user.email);
                    BaseUserManager.offlineUserData.loginState.saveValue(true);
                    PlayerPrefs.Save();
                    break;
                case (BaseUserManager.USER_ACTION.CHANGE_PASSWORD):
                    break;
                case (BaseUserManager.USER_ACTION.RESET_PASSWORD):
                    break;
                case (BaseUserManager.USER_ACTION.CHANGE_EMAIL):
                    break;
                default:
                    break;
            }
        }

        private void userActionOnFailure()
        {
            // Every case is empty, so a failed request changes no stored data.
            switch (this.userAction)
            {
                case (BaseUserManager.USER_ACTION.LOGIN):
                    break;
                case (BaseUserManager.USER_ACTION.LOGOUT):
                    break;
                case (BaseUserManager.USER_ACTION.REGISTER):
                    break;
                case (BaseUserManager.USER_ACTION.CHANGE_PASSWORD):
                    break;
                case (BaseUserManager.USER_ACTION.RESET_PASSWORD):
                    break;
                case (BaseUserManager.USER_ACTION.CHANGE_EMAIL):
                    break;
                default:
                    break;
            }
        }
    }
}
