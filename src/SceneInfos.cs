/*
 * Holds one scene's settings, cameras and walk-mesh references as plain inspector fields with no
 * behaviour of its own; shadowDistance and startScrolledPixel default to -1 and walkSoundVolume to
 * 1 instead of zero.
 */
using UnityEngine;

/// <summary>
/// SceneInfos: Einstellungen einer Szene, gelesen von MainGameScript.GetSceneComponents.
/// </summary>
public class SceneInfos : MonoBehaviour
{
	public float shadowDistance = -1;
	public int startScrolledPixel = -1;
	public GameObject walkMeshCenter;
	public int walkSoundType;
	public float walkSoundVolume = 1;
	public bool isCloseUp;
	public bool noInventar;
	public Camera Cam2D;
	public Camera Cam3D;
	public WalkMeshScript walkMesh;
	public int sceneScreenWidth;
	public bool scrollableScreen;
	public GameObject WalkMeshPlane;
	public bool forceSeperateSides;
	public int scrollWidthLeft;
	public int scrollWidthRight;
	public GameObject DefaultWayPoint;
}
