/*
 * Presents the credits. Show moves the panel in front of the 2D camera and starts the credits
 * animation. Once the animation has stopped, Update closes the panel by pressing the back button
 * in code. The checkEnd flag links the two: Show sets it, and Hide clears it and stops the
 * animation.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
[System.Serializable]
public class CreditsPanel : MonoBehaviour
{
	public MainGameScript MGS;
	public GameObject plane;
	private bool checkEnd;
	public GameObject backButton;

	public CreditsPanel() 
	{}

	public virtual void Start (
			) 
	{
		MGS = (MainGameScript)GameObject.Find("Main").GetComponent(typeof(MainGameScript));
	}

	public virtual void Update (
			) 
	{
		if (checkEnd && !plane.animation.isPlaying)
		{
			// Simulates a release on the back button by raising its over flag for the OnMouseUp
			// call and lowering it afterwards. While checkEnd stays set, this repeats on every
			// frame the animation is not playing.
			backButton.GetComponent<GUI_M_BackButton>().over = true;
			backButton.GetComponent<GUI_M_BackButton>().OnMouseUp();
			backButton.GetComponent<GUI_M_BackButton>().over = false;
		}
	}

	public virtual void Show (
			) 
	{
		float cameraY = MGS.Cam2D.transform.position.y;
		Vector3 panelPosition = gameObject.transform.position;
		panelPosition.y = cameraY;
		gameObject.transform.position = panelPosition;
		float cameraZ = MGS.Cam2D.transform.position.z + 200;
		panelPosition = gameObject.transform.position;
		panelPosition.z = cameraZ;
		gameObject.transform.position = panelPosition;
		float cameraX = MGS.Cam2D.transform.position.x;
		panelPosition = gameObject.transform.position;
		panelPosition.x = cameraX;
		gameObject.transform.position = panelPosition;
		plane.animation.Play("CreditsAnimation");
		checkEnd = true;
	}

	public virtual void Hide (
			) 
	{
		float hiddenX = MGS.Cam2D.transform.position.x + 12000;
		Vector3 panelPosition = gameObject.transform.position;
		panelPosition.x = hiddenX;
		gameObject.transform.position = panelPosition;
		int hiddenZ = 300;
		panelPosition = gameObject.transform.position;
		panelPosition.z = hiddenZ;
		gameObject.transform.position = panelPosition;
		checkEnd = false;
		plane.animation.Stop("CreditsAnimation");
	}
}
