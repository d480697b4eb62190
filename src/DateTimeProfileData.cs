using UnityEngine;
using System;
using System.Globalization;
using com.dev.util.SecurityHelper;

// implementation for Date value
public class DateTimeProfileData: BaseProfileData 
{

	//	local variables
	private DateTime data;

	public DateTimeProfileData(string tag): base(tag)
	{
		// This holds until loadValue or a save replaces it. A failed load also yields the current
		// time.
		data = DateTime.Now;
	}

	// gets the value of data
	public DateTime getValue()
	{
		return data;
	}

	// loads the stored value
	public void loadValue()
	{
		data = getDateTime(encryptedTag);
	}

	// saves the default value
	public void saveDefaultValue(DateTime defaultValue)
	{
		data = defaultValue;
		setDateTime(encryptedTag, defaultValue);
	}

	// saves the value if it changed
	public void saveValue(DateTime value)
	{
		// Writes only on change, so saving the same time again skips PlayerPrefs.
		if (data != value)
		{
			data = value;
			setDateTime(encryptedTag, value);
		}
	}

	//CONTROL FUNCTIONS
	private DateTime getDateTime(string tag, DateTime defaultValue)
	{
		DateTime value;
		
		try
		{
			// Invariant culture on both parse and format keeps the stored text readable under any
			// device locale. A missing, undecryptable or unparsable entry falls to the catch.
			value = DateTime.Parse(DataEncryption.decrypt(PlayerPrefs.GetString(tag)), CultureInfo.InvariantCulture);
		}
		catch
	    {
			value = defaultValue;       
		}
		
		return value;
	}
	
	private DateTime getDateTime(string tag)
	{
		return getDateTime(tag, DateTime.Now);
	}
	
	private void setDateTime(string tag, DateTime value)
	{
		PlayerPrefs.SetString(tag, DataEncryption.encrypt(value.ToString(CultureInfo.InvariantCulture)));
	}

}
