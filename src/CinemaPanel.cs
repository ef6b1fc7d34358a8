/*
 * Shows or hides a panel by moving it relative to a 2D camera instead of toggling it. Show reads
 * the assigned cam2D field, while Hide reads the camera through the main script that Start looks
 * up, so Hide needs Start to have run.
 */
using System;
using UnityEngine;
[System.Serializable]
public class CinemaPanel : MonoBehaviour
{
	public MainGameScript MGS;
	public GameObject cam2D;

	public CinemaPanel() 
	{}

	public virtual void Start (
			) 
	{
		MGS = (MainGameScript)GameObject.Find("Main").GetComponent(typeof(MainGameScript));
	}

	public virtual void Update (
			) 
	{}

	public virtual void Show (
			) 
	{
		// The panel takes the camera's x and y and sits 200 units further along z, inside the
		// view.
		float cameraY = cam2D.transform.position.y;
		Vector3 panelPosition = gameObject.transform.position;
		panelPosition.y = cameraY;
		gameObject.transform.position = panelPosition;
		float cameraZ = cam2D.transform.position.z + 200;
		panelPosition = gameObject.transform.position;
		panelPosition.z = cameraZ;
		gameObject.transform.position = panelPosition;
		float cameraX = cam2D.transform.position.x;
		panelPosition = gameObject.transform.position;
		panelPosition.x = cameraX;
		gameObject.transform.position = panelPosition;
	}

	public virtual void Hide (
			) 
	{
		// Parks the panel 12000 units to the camera's side, at a fixed world z of 300.
		float hiddenX = MGS.Cam2D.transform.position.x + 12000;
		Vector3 panelPosition = gameObject.transform.position;
		panelPosition.x = hiddenX;
		gameObject.transform.position = panelPosition;
		int hiddenZ = 300;
		panelPosition = gameObject.transform.position;
		panelPosition.z = hiddenZ;
		gameObject.transform.position = panelPosition;
	}
}
