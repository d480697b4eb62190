/// <summary>
/// Caches one double and mirrors it to PlayerPrefs under the encrypted tag as invariant-culture
/// text passed through encrypt. loadValue replaces the cache with the stored value, or 0.0 if
/// reading fails. saveDefaultValue always writes, while saveValue writes only when the value
/// differs from the cache.
/// </summary>
public class DoubleProfileData : BaseProfileData {

	private double data;

	public DoubleProfileData (string tag)
		: base (tag) {
	}

	public double getValue () {
		return this.data;
	}

	public void loadValue () {
		this.data = this.getDouble (base.encryptedTag);
	}

	public void saveDefaultValue (double defaultValue) {
		this.data = defaultValue;
		this.setDouble (base.encryptedTag, defaultValue);
	}

	public void saveValue (double value) {
		// NaN never equals itself, so saving NaN passes this test and writes every time.
		if (this.data != value) {
			this.data = value;
			this.setDouble (base.encryptedTag, value);
		}
	}

	private double getDouble (string tag, double defaultValue) {
		double result;
		try {
			// Invariant culture on both parse and format keeps the decimal separator stable across
			// locales, e.g. 1.5 stays "1.5" rather than "1,5".
			result = double.Parse (com.dev.util.SecurityHelper.DataEncryption.decrypt (
				             UnityEngine.PlayerPrefs.GetString (tag)),
				System.Globalization.CultureInfo.InvariantCulture);
		} catch {
			result = defaultValue;
		}
		return result;
	}

	private double getDouble (string tag) {
		return this.getDouble (tag, 0.0);
	}

	private void setDouble (string tag, double value) {
		UnityEngine.PlayerPrefs.SetString (tag, com.dev.util.SecurityHelper.DataEncryption.encrypt (value.ToString (System.Globalization.CultureInfo.InvariantCulture)));
	}
}
