using UnityEngine;

/// <summary>
/// GUI_Scroll_Load_Button: Pfeil der Spielstandliste; scrollt sein Panel um direction.
/// </summary>
public class GUI_Scroll_Load_Button : MonoBehaviour
{
	public float direction = 1;
	public GameObject panel;

	public virtual void setPanel(GameObject p)
	{
		panel = p;
	}

	public virtual void OnMouseUp()
	{
		// Nothing happens until setPanel has assigned a panel; direction is passed through
		// unchanged.
		if (panel) ((MenuLoadSavePanel)panel.GetComponent(typeof(MenuLoadSavePanel))).Scroll(direction);
	}
}
