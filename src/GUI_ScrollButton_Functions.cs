/*
 * Inventory scroll arrow. On mouse release it finds the Inventory on PanelInventory and scrolls
 * one page or one step in direction. over follows the hover state and is cleared by Init.
 */
using UnityEngine;

/// <summary>
/// GUI_ScrollButton_Functions: Scrollpfeil des Inventars; page scrollt seitenweise.
/// </summary>
public class GUI_ScrollButton_Functions : MonoBehaviour
{
	public int direction = 1;
	public bool page;
	public bool over;

	public virtual void Init()
	{
		over = false;
	}

	public virtual void OnMouseOver()
	{
		over = true;
	}

	public virtual void OnMouseExit()
	{
		over = false;
	}

	public virtual void OnMouseUp()
	{
		Inventory inventory = (Inventory)GameObject.Find("PanelInventory").GetComponent(typeof(Inventory));
		if (page) inventory.ScrollPage(direction);
		else inventory.Scroll(direction);
	}
}
