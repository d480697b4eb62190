/// <summary>
/// Caches one bool and mirrors it to PlayerPrefs under the encrypted tag, stored as 1 or 0 passed
/// through encrypt. loadValue replaces the cache with the stored value, saveDefaultValue always
/// writes, and saveValue writes only on change.
/// </summary>
public class BoolProfileData : BaseProfileData {

	private bool data;

	public BoolProfileData (string tag)
		: base (tag) {
	}

	public bool getValue () {
		return this.data;
	}

	public void loadValue () {
		this.data = this.getBool (base.encryptedTag);
	}

	public void saveDefaultValue (bool defaultValue) {
		this.data = defaultValue;
		this.setBool (base.encryptedTag, defaultValue);
	}

	public void saveValue (bool value) {
		// Compares against the cache, so before loadValue the cache is false and saveValue(false)
		// writes nothing.
		if (this.data != value) {
			this.data = value;
			this.setBool (base.encryptedTag, value);
		}
	}

	private bool getBool (string tag, bool defaultValue) {
		int num;
		try {
			num = int.Parse (com.dev.util.SecurityHelper.DataEncryption.decrypt (UnityEngine.PlayerPrefs.GetString (tag)));
		} catch {
			if (defaultValue) {
				num = 1;
			} else {
				num = 0;
			}
		}
		// Any nonzero stored integer reads as true, e.g. 2 gives true.
		return num != 0;
	}

	private bool getBool (string tag) {
		return this.getBool (tag, false);
	}

	private void setBool (string tag, bool value) {
		int num = 0;
		if (value) {
			num = 1;
		}
		UnityEngine.PlayerPrefs.SetString (tag, com.dev.util.SecurityHelper.DataEncryption.encrypt (num.ToString ()));
	}
}
