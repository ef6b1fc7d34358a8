using UnityEngine;

/// <summary>
/// MoveObj: setzt sein Objekt auf die Höhe y.
/// </summary>
public class MoveObj : MonoBehaviour
{
	/// <summary>
	/// Only y changes; x and z keep their world values.
	/// </summary>
	public virtual void setPos(float y)
	{
		Vector3 pos = transform.position;
		pos.y = y;
		transform.position = pos;
	}
}
