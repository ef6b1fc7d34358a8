/*
 * Slides a mask left along x by (5 - strength) steps to cover part of a volume bar. optionIndex 0
 * reads music strength and 1 reads sound strength.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
[System.Serializable]
public class GUI_BarMask : MonoBehaviour
{
	public Vector3 position;
	public int optionIndex;
	public float step;

	public GUI_BarMask() 
	{}

	public virtual void Start (
			) 
	{
		// The starting local position is kept so that computePosition measures from it and
		// repeated calls don't pile up shifts.
		position = gameObject.transform.localPosition;
		if (optionIndex == 0)
		{
			gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x - (5 - Data.musicStrength) * step, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
		}
		else if (optionIndex == 1)
		{
			gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x - (5 - Data.soundStrength) * step, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
		}
	}

	public virtual void Update (
			) 
	{}

	public virtual void computePosition (
			) 
	{
		if (optionIndex == 0)
		{
			// With strength 3 and step 0.2, the mask sits 0.4 left of its start; strength 5 leaves
			// it in place.
			gameObject.transform.localPosition = new Vector3(position.x - (5 - Data.musicStrength) * step, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
		}
		else if (optionIndex == 1)
		{
			gameObject.transform.localPosition = new Vector3(position.x - (5 - Data.soundStrength) * step, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
		}
	}
}
