using UnityEngine;
using com.dev.util.SecurityHelper;

public abstract class BaseProfile
{
	public static string FIRST_PLAY = "IsFirstPlay";
	
	/*	Is first time	*/
	public static bool isFirstTime()
	{
		// A missing key reads as 1, so a fresh install counts as first play until
		// saveFirstTime(false) stores 0.
		int firstPlay = PlayerPrefs.GetInt(FIRST_PLAY, 1);
    
		if (firstPlay == 1)
		{
			return true;
		}

		return false;
	}

	/*	Save is first time	*/
	public static void saveFirstTime(bool isFirstTime)
	{
		if (isFirstTime)
		{
			PlayerPrefs.SetInt(FIRST_PLAY, 1);	
		}
		else
		{
			PlayerPrefs.SetInt(FIRST_PLAY, 0);
		}
	}
	
	/*	Save default value	*/
	public abstract void saveDefaultValue();
	
	/*	Load value	*/
	public abstract void load();
}
