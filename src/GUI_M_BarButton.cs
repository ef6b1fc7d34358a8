/*
 * Options button that raises or lowers the music or sound volume by one step per click.
 * optionIndex selects the action, and each value only moves inside 0–5. Afterwards the GUI_Bar on
 * mask recomputes its position and MainGameScript reloads the options, so both pick up the new
 * Data values. Input arrives only through the OnMouseUp callback; Update does no touch handling.
 */
using UnityEngine;

[System.Serializable]
public class GUI_M_BarButton : MonoBehaviour
{
	public bool over;
	public bool touchBeganHere;
	
	public MainGameScript MGS;
	
	/// <summary>
	/// 0 music down, 1 music up, 2 sound down, 3 sound up. Any other value changes nothing, but the
	/// bar and options are still refreshed.
	/// </summary>
	public int optionIndex;
	/// <summary>
	/// Object whose GUI_Bar displays the level this button changes.
	/// </summary>
	public GameObject mask;
	
	public Plane_Button_Feedback highlighting;
	
	
	public virtual void Start () 
	{
		if(gameObject.GetComponent(typeof(Plane_Button_Feedback)))	
			highlighting = (Plane_Button_Feedback)gameObject.GetComponent(typeof(Plane_Button_Feedback));	
		
		MGS = (MainGameScript)GameObject.Find("Main").GetComponent(typeof(MainGameScript));
	}
	
	public virtual void Update () 
	{
	}

	public virtual void OnMouseOver()
	{
	}

	public virtual void OnMouseEnter()
	{
	}
	
	public virtual void OnMouseDown()
	{
	}
	
	public virtual void OnMouseExit()
	{
	}
	
	public virtual void OnMouseUp()
	{
		if(Data.blockMenuInput == false) {
			if(highlighting) {
				highlighting.Click();
				
				if(highlighting.clickSound)
					MGS.interpreter.PlaySound(highlighting.clickSound);
			}
			
			// Steps only inside the range: for example, musicStrength 5 with index 1 stays 5, and
			// soundStrength 0 with index 2 stays 0.
			switch(optionIndex) {
				case 0:
					if(Data.musicStrength > 0)
						Data.musicStrength--;
					break;
					
				case 1:
					if(Data.musicStrength < 5)
						Data.musicStrength++;
					break;
				
				case 2:
					if(Data.soundStrength > 0)
						Data.soundStrength--;
					break;
				
				case 3:
					if(Data.soundStrength < 5)
						Data.soundStrength++;
					break;
			}
			
			((GUI_Bar)mask.GetComponent(typeof(GUI_Bar))).computePosition();
			// Reloads after the bar update, so the new strengths take effect at once.
			MGS.LoadOptions();
		}
	}
	
	public virtual void Main ()
	{
	}
}
