using UnityEngine;

/// <summary>
/// MG_Safe_Button: ein Rad des Tresors (MG_Safe auf "CloseUp").
/// </summary>
public class MG_Safe_Button : MonoBehaviour
{
	/// <summary>
	/// Dial number; each click turns that dial of the MG_Safe on CloseUp by one.
	/// </summary>
	public int index;

	public virtual void ReportClick()
	{
		((MG_Safe)GameObject.Find("CloseUp").GetComponent(typeof(MG_Safe))).Turn(index);
	}
}
