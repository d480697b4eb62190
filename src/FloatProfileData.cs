/// <summary>
/// Caches one float and persists it to PlayerPrefs under the encrypted tag as invariant-culture
/// text run through encrypt. loadValue pulls the stored value into the cache, falling back to 0f;
/// saveValue skips the write when the value matches the cache, and saveDefaultValue writes
/// unconditionally.
/// </summary>
public class FloatProfileData : BaseProfileData {
	private float data;

	public FloatProfileData (string tag)
		: base (tag) {
	}

	public float getValue () {
		return this.data;
	}

	public void loadValue () {
		this.data = this.getFloat (base.encryptedTag);
	}

	public void saveDefaultValue (float defaultValue) {
		this.data = defaultValue;
		this.setFloat (base.encryptedTag, defaultValue);
	}

	public void saveValue (float value) {
		// Exact comparison, so even a tiny difference triggers a write; before loadValue the cache
		// is 0f and saving 0f writes nothing.
		if (this.data != value) {
			this.data = value;
			this.setFloat (base.encryptedTag, value);
		}
	}

	private float getFloat (string tag, float defaultValue) {
		float result;
		try {
			result = float.Parse (com.dev.util.SecurityHelper.DataEncryption.decrypt (
				UnityEngine.PlayerPrefs.GetString (tag)),
				System.Globalization.CultureInfo.InvariantCulture);
		} catch {
			// Any exception while decrypting or parsing yields defaultValue, which loadValue
			// passes as 0f.
			result = defaultValue;
		}

		return result;
	}

	private float getFloat (string tag) {
		return this.getFloat (tag, 0f);
	}

	private void setFloat (string tag, float value) {
		UnityEngine.PlayerPrefs.SetString (tag, com.dev.util.SecurityHelper.DataEncryption.encrypt (value.ToString (System.Globalization.CultureInfo.InvariantCulture)));
	}
}
