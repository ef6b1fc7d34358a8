using UnityEngine;

/// <summary>
/// MG_Sirius_Button: ein Stern des Sternbild-Rätsels (MG_Sirius auf "CloseUp").
/// </summary>
public class MG_Sirius_Button : MonoBehaviour
{
	/// <summary>
	/// Star number; a press on one star and a release on another toggle their link in MG_Sirius on
	/// CloseUp.
	/// </summary>
	public int index;

	public virtual void ReportStartClick()
	{
		((MG_Sirius)GameObject.Find("CloseUp").GetComponent(typeof(MG_Sirius))).StartAt(index);
	}

	public virtual void ReportEndClick()
	{
		((MG_Sirius)GameObject.Find("CloseUp").GetComponent(typeof(MG_Sirius))).EndAt(index);
	}
}
