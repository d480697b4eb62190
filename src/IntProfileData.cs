/// <summary>
/// Keeps one int in a SecuredInt, accessed through its Value property, and persists it to
/// PlayerPrefs as decimal text passed through encrypt under the encrypted tag. loadValue reads the
/// stored value, falling back to 0; saveValue writes only when the value differs from Value.
/// </summary>
public class IntProfileData : BaseProfileData {

	private com.dev.util.SecurityHelper.SecuredInt data;

	public IntProfileData (string tag)
		: base (tag) {
		// Created in the constructor so getValue and saveValue can use Value before any load.
		this.data = new com.dev.util.SecurityHelper.SecuredInt ();
	}

	public int getValue () {
		return this.data.Value;
	}

	public void loadValue () {
		this.data.Value = this.getInt (base.encryptedTag);
	}

	public void saveDefaultValue (int defaultValue) {
		this.data.Value = defaultValue;
		this.setInt (base.encryptedTag, defaultValue);
	}

	public void saveValue (int value) {
		if (this.data.Value != value) {
			this.data.Value = value;
			this.setInt (base.encryptedTag, value);
		}
	}

	private int getInt (string tag, int defaultValue) {
		int result;
		try {
			// Parsed without a culture argument, unlike the floating-point classes; non-numeric or
			// out-of-range text falls back to defaultValue.
			result = int.Parse (com.dev.util.SecurityHelper.DataEncryption.decrypt (
				UnityEngine.PlayerPrefs.GetString (tag)));
		} catch {
			result = defaultValue;
		}
		return result;
	}

	private int getInt (string tag) {
		return this.getInt (tag, 0);
	}

	private void setInt (string tag, int value) {
		UnityEngine.PlayerPrefs.SetString (tag, com.dev.util.SecurityHelper.DataEncryption.encrypt (value.ToString ()));
	}
}
