/// <summary>
/// Holds the tag after DataEncryption.encrypt; subclasses use it as their PlayerPrefs key.
/// </summary>
public class BaseProfileData {
	protected string encryptedTag;

	public BaseProfileData (string tag) {
		this.encryptedTag = com.dev.util.SecurityHelper.DataEncryption.encrypt (tag);
	}
}
