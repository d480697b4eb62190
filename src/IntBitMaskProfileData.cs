using UnityEngine;
using com.dev.util.SecurityHelper;

// Implementation for int type with bitmask
public class IntBitMaskProfileData: BaseProfileData 
{

	//	local variables
	private int data;

	/// <summary>
	/// data starts at 0 until loadValue or a save.
	/// </summary>
	public IntBitMaskProfileData(string tag): base(tag)
	{

	}

	// gets the value of data
	public int getValue()
	{
		return data;
	}

	// loads the stored value
	public void loadValue()
	{
		data = getInt(encryptedTag);
	}

	// saves the default value
	public void saveDefaultValue(int defaultValue)
	{
		data = defaultValue;
		setInt(encryptedTag, defaultValue);
	}

	// saves the value if it changed
	public void saveValue(int value)
	{
		if (data != value)
		{
			data = value;
			setInt(encryptedTag, value);
		}
	}

	// turn on the bit at the bit index
	public void turnOn(int bit)
	{
		// Indices outside 0..31 are ignored because an int has 32 bits. For example, turnOn(3) on
		// 0 saves 8.
		if (bit >= 0 && bit < 32)
		{
			// Goes through saveValue, so setting a bit that is already on writes nothing.
			saveValue(data | (1 << bit));
		}
	}

	// turn off the bit at the bit index
	public void turnOff(int bit)
	{
		if (bit >= 0 && bit < 32)
		{
			saveValue(data & ~(1 << bit));
		}		
	}

	// check if the bit bit is on
	public bool isOn(int bit)
	{
		// Out-of-range indices report false.
		if (bit >= 0 && bit < 32)
		{
			return ((data & (1 << bit)) != 0);
		}
	
		return false;	
	}
	
	//CONTROL FUNCTIONS
	private int getInt(string tag, int defaultValue)
	{
		int value;
		
		try
		{
			value = int.Parse(DataEncryption.decrypt(PlayerPrefs.GetString(tag)));
		}
		catch
	    {
			value = defaultValue;       
		}
		
		return value;	
	}

	private int getInt(string tag)
	{
		// A missing or unreadable entry loads as 0, all bits off.
		return getInt(tag, 0);
	}

	private void setInt(string tag, int value)
	{
		PlayerPrefs.SetString(tag,  DataEncryption.encrypt(value.ToString()));
	}
}
