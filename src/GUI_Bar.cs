/*
 * Shows a volume level as a row of segments by turning on as many leading objects in visualization
 * as the stored strength. optionIndex 0 reads music strength and 1 reads sound strength; any other
 * value changes nothing. computePosition repeats the same pass that Start runs.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
[System.Serializable]
public class GUI_Bar : MonoBehaviour
{
	public GameObject[] visualization;
	public Vector3 position;
	public int optionIndex;
	public float step;

	public GUI_Bar() 
	{}

	public virtual void Start (
			) 
	{
		position = gameObject.transform.localPosition;
		if (optionIndex == 0)
		{
			for (int i = 0; i < visualization.Length; i++)
			{
				// Index i is lit only when it is below the strength. With strength 3 and five
				// segments, 0 to 2 are on and 3 and 4 are off.
				if (!(i >= Data.musicStrength))
				{
					visualization[i].SetActive(true);
				}
				else
				{
					visualization[i].SetActive(false);
				}
			}
		}
		else if (optionIndex == 1)
		{
			for (int i = 0; i < visualization.Length; i++)
			{
				if (!(i >= Data.soundStrength))
				{
					visualization[i].SetActive(true);
				}
				else
				{
					visualization[i].SetActive(false);
				}
			}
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
			for (int i = 0; i < visualization.Length; i++)
			{
				if (!(i >= Data.musicStrength))
				{
					visualization[i].SetActive(true);
				}
				else
				{
					visualization[i].SetActive(false);
				}
			}
		}
		else if (optionIndex == 1)
		{
			for (int i = 0; i < visualization.Length; i++)
			{
				if (!(i >= Data.soundStrength))
				{
					visualization[i].SetActive(true);
				}
				else
				{
					visualization[i].SetActive(false);
				}
			}
		}
	}
}
