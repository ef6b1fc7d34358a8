using UnityEngine;

/// <summary>
/// MG_Coin_Button: eine Münze (Startklick) oder ein Feld (Endklick) des Münz-Rätsels (MG_Coin auf "CloseUp").
/// </summary>
public class MG_Coin_Button : MonoBehaviour
{
	/// <summary>
	/// Coin number on a start click, slot number on an end click; both go to the MG_Coin on the
	/// active object named CloseUp.
	/// </summary>
	public int index;

	public virtual void ReportStartClick()
	{
		((MG_Coin)GameObject.Find("CloseUp").GetComponent(typeof(MG_Coin))).Select(index);
	}

	public virtual void ReportEndClick()
	{
		((MG_Coin)GameObject.Find("CloseUp").GetComponent(typeof(MG_Coin))).PlaceOn(index);
	}
}
