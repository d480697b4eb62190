/// <summary>
/// Keeps one long in a SecuredLong, accessed through its Value property, and persists it to
/// PlayerPrefs as decimal text passed through encrypt under the encrypted tag. loadValue reads the
/// stored value, falling back to 0L; saveDefaultValue always writes, saveValue only on change.
/// </summary>
public class LongProfileData : BaseProfileData {
	private com.dev.util.SecurityHelper.SecuredLong data;

	public LongProfileData (string tag)
		: base (tag) {
		// Created here so Value is usable before loadValue runs.
		this.data = new com.dev.util.SecurityHelper.SecuredLong ();
	}

	public long getValue () {
		return this.data.Value;
	}

	public void loadValue () {
		this.data.Value = this.getLong (base.encryptedTag);
	}

	public void saveDefaultValue (long defaultValue) {
		this.data.Value = defaultValue;
		this.setLong (base.encryptedTag, defaultValue);
	}

	public void saveValue (long value) {
		// Skips the write when the value matches the cached one.
		if (this.data.Value != value) {
			this.data.Value = value;
			this.setLong (base.encryptedTag, value);
		}
	}

	private long getLong (string tag, long defaultValue) {
		long result;
		try {
			// Text beyond the long range or not numeric throws, and the catch returns
			// defaultValue.
			result = long.Parse (com.dev.util.SecurityHelper.DataEncryption.decrypt (
				UnityEngine.PlayerPrefs.GetString (tag)));
		} catch {
			result = defaultValue;
		}
		return result;
	}

	private long getLong (string tag) {
		return this.getLong (tag, 0L);
	}

	private void setLong (string tag, long value) {
		UnityEngine.PlayerPrefs.SetString (tag, com.dev.util.SecurityHelper.DataEncryption.encrypt (value.ToString ()));
	}
}
