using UnityEngine;

/// <summary>
/// ShadowManager: setzt nach jedem Szenenwechsel die Schatten gemäß der Option Data.shadow.
/// </summary>
public class ShadowManager
{
	public virtual void Check()
	{
		// A shadow distance of 0 turns shadows off. Antialiasing 4 asks for 4x multisampling.
		QualitySettings.shadowDistance = Data.shadow ? Data.MGS.shadowDistance : 0;
		QualitySettings.antiAliasing = Data.antialiasing ? 4 : 0;
	}
}
