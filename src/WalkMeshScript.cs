using UnityEngine;

/// <summary>
/// WalkMeshScript: findet zu einem Bildschirmpunkt den Punkt auf dem WalkMesh.
/// </summary>
public class WalkMeshScript : MonoBehaviour
{
	public Camera cam;
	public float stepLength = 5;
	public LayerMask layers;

	public virtual bool TryShot(Vector3 screenPos, ref RaycastHit hit, bool debug)
	{
		return Physics.Raycast(cam.ScreenPointToRay(screenPos), out hit, 100000, layers);
	}

	//sucht abwechselnd darunter und darüber in Schritten von stepLength Pixeln
	public virtual bool FindWalkMeshVia2D(Vector3 screenPos, ref RaycastHit hit)
	{
		// The search alternates below, then above, so a hit below wins at equal distance. With
		// stepLength 5 it tries -5, +5, -10, +10 pixels, up to the screen height.
		for (float d = stepLength; d < Screen.height; d += stepLength)
		{
			if (TryShot(new Vector3(screenPos.x, screenPos.y - d, 0), ref hit, false)) return true;
			if (TryShot(new Vector3(screenPos.x, screenPos.y + d, 0), ref hit, false)) return true;
		}
		return false;
	}
}
