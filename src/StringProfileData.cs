public class StringProfileData : BaseProfileData {

	private string data = string.Empty;

	public StringProfileData (string tag)
		: base (tag) {
	}

	public string getValue () {
		return this.data;
	}

	public void loadValue () {
		// Replaces the cache with the stored text, or with string.Empty if it can't be read.
		this.data = this.getString (base.encryptedTag);
	}

	public void saveDefaultValue (string defaultValue) {
		this.data = defaultValue;
		this.setString (base.encryptedTag, defaultValue);
	}

	public void saveValue (string value) {
		// Writes only on change; the cache is string.Empty until loadValue runs.
		if (this.data != value) {
			this.data = value;
			this.setString (base.encryptedTag, value);
		}
	}

	private string getString (string tag, string defaultValue) {
		string result;
		try {
			result = com.dev.util.SecurityHelper.DataEncryption.decrypt (UnityEngine.PlayerPrefs.GetString (tag));
		} catch {
			result = defaultValue;
		}
		return result;
	}

	private string getString (string tag) {
		return this.getString (tag, string.Empty);
	}

	private void setString (string tag, string value) {
		UnityEngine.PlayerPrefs.SetString (tag, com.dev.util.SecurityHelper.DataEncryption.encrypt (value));
	}
}
