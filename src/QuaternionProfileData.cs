using System.Globalization;
using UnityEngine;
using com.dev.util.SecurityHelper;

/// <summary>
/// Quaternion data profile.
/// </summary>
public class QuaternionProfileData : BaseProfileData
{
    /// <summary>
    /// Cached copy of the stored value. saveValue compares against it to skip writes, so it must
    /// match what was last loaded or written.
    /// </summary>
    private Quaternion data;

    /// <summary>
    /// Initializes a new instance of the <see cref="QuaternionProfileData"/> class.
    /// </summary>
    /// <param name="tag">The unique tag of the data.</param>
    public QuaternionProfileData(string tag) : base(tag)
    {
        this.data = Quaternion.identity;
    }

    /// <summary>
    /// Gets the quaternion data.
    /// </summary>
    /// <returns>The quaternion.</returns>
    public Quaternion getValue()
    {
        return this.data;
    }

    /// <summary>
    /// Loads the quaternion data.
    /// </summary>
    public void loadValue()
    {
        this.data = this.getQuaternion(this.encryptedTag);
    }

    /// <summary>
    /// Saves the default quaternion data.
    /// </summary>
    /// <param name="defaultValue">Default quaternion data.</param>
    public void saveDefaultValue(Quaternion defaultValue)
    {
        this.data = defaultValue;
        // Unlike saveValue, this always writes, even when the value is unchanged.
        this.setQuaternion(this.encryptedTag, defaultValue);
    }

    /// <summary>
    /// Saves the quaternion data.
    /// </summary>
    /// <param name="value">Quaternion data.</param>
    public void saveValue(Quaternion value)
    {
        // Unity's Quaternion == accepts near-equal rotations, so a tiny change is neither cached
        // nor written.
        if (this.data != value)
        {
            this.data = value;
            this.setQuaternion(this.encryptedTag, value);
        }
    }

    /// <summary>
    /// Expects the decrypted text "x,y,z,w" as written by setQuaternion, e.g. "0,0,0,1". A missing
    /// key, a failed decrypt, a missing comma (IndexOf gives -1 and Substring throws) or a bad
    /// number all return defaultValue.
    /// </summary>
    private Quaternion getQuaternion(string tag, Quaternion defaultValue)
    {
        try
        {
            string q = DataEncryption.decrypt(PlayerPrefs.GetString(tag));
            int start = 0;
            int end = q.IndexOf(',');
            float i = float.Parse(q.Substring(start, end - start), CultureInfo.InvariantCulture);
            start = end;
            // Searching from start + 1 skips the comma just consumed.
            end = q.IndexOf(',', start + 1);
            float j = float.Parse(q.Substring(start + 1, end - start - 1), CultureInfo.InvariantCulture);
            start = end;
            end = q.IndexOf(',', start + 1);
            float k = float.Parse(q.Substring(start + 1, end - start - 1), CultureInfo.InvariantCulture);
            start = end;
            end = q.Length;
            // The last component runs to the end of the string, with no trailing comma.
            float w = float.Parse(q.Substring(start + 1, end - start - 1), CultureInfo.InvariantCulture);

            return new Quaternion(i, j, k, w);
        }
        catch
        {
            return defaultValue;
        }
    }

    private Quaternion getQuaternion(string tag)
    {
        return this.getQuaternion(tag, Quaternion.identity);
    }

    private void setQuaternion(string tag, Quaternion value)
    {
        // Invariant culture keeps '.' as the decimal mark, so the commas stay the only field
        // separators and getQuaternion can read the text back.
        PlayerPrefs.SetString(tag, DataEncryption.encrypt(value.x.ToString(CultureInfo.InvariantCulture) + "," + value.y.ToString(CultureInfo.InvariantCulture) + "," + value.z.ToString(CultureInfo.InvariantCulture) + "," + value.w.ToString(CultureInfo.InvariantCulture)));
    }
}
