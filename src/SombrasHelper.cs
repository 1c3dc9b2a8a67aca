/*
 * Keeps the shadow setting in the "Sombras" player preference and applies it to QualitySettings,
 * where 1 means hard shadows and any other value turns shadows off. Setup applies the stored value
 * at start, and the toggles write and apply together.
 */
using UnityEngine;

public class SombrasHelper {

	
	public static void Setup()
	{
		if (PlayerPrefs.HasKey("Sombras"))
		{
			int vl = PlayerPrefs.GetInt("Sombras");
			if(vl == 1)
			{
				QualitySettings.shadows = ShadowQuality.HardOnly;
			}
			else
			{
				QualitySettings.shadows = ShadowQuality.Disable;
			}
		}
		else
		{
			// On first run it stores off and turns shadows off to match.
			PlayerPrefs.SetInt("Sombras", 0);	
			QualitySettings.shadows = ShadowQuality.Disable;
		}
	}

	public static void LigarSombras()
	{
		PlayerPrefs.SetInt("Sombras", 1);
		QualitySettings.shadows = ShadowQuality.HardOnly;
	}
	
	public static void DesligarSombras()
	{
		PlayerPrefs.SetInt("Sombras", 0);
		QualitySettings.shadows = ShadowQuality.Disable;
	}

	public static bool GetSombrasOn()
	{
		bool ret = false;
		// A missing key reads as 0, so this reports false until something stores 1.
		int vl = PlayerPrefs.GetInt("Sombras");
		if(vl == 1)
		{
			ret = true;
		}
		return ret;
	}
}
