namespace com.evrotra.appwarp.user
{
    /// <summary>
    /// User data for offline using.
    /// Only use for check login state and last login state, no more.
    /// </summary>
    public class OfflineUserData : BaseProfile
    {
        public BoolProfileData loginState;
        public BoolProfileData isSendEmail;
        public BoolProfileData isVerified;
        public StringProfileData emailID;

        /// <summary>
        /// Initializes a new instance of the <see cref="com.evrotra.appwarp.user.OfflineUserData"/> class.
        /// </summary>
        public OfflineUserData() : base()
        {
            /* Add login state state to current profile */
            this.loginState = new BoolProfileData("login_state");
            // Each tag names its own stored entry, so the tags must stay distinct and unchanged
            // for saved values to load.
            this.isSendEmail = new BoolProfileData("is_send_email");
            this.isVerified = new BoolProfileData("is_verified");
            this.emailID = new StringProfileData("email_ID");
        }

        /// <summary>
        /// Writes all four entries unconditionally, resetting any saved login state.
        /// </summary>
        public override void saveDefaultValue()
        {
            this.loginState.saveDefaultValue(false);
            this.isSendEmail.saveDefaultValue(false);
            this.isVerified.saveDefaultValue(false);
            this.emailID.saveDefaultValue(string.Empty);
        }

        /// <summary>
        /// Reads only and writes nothing. Each entry keeps its own fallback when nothing was
        /// stored.
        /// </summary>
        public override void load()
        {
            this.loginState.loadValue();
            this.isSendEmail.loadValue();
            this.isVerified.loadValue();
            this.emailID.loadValue();
        }
    }
}
