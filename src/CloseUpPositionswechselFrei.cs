/*
 * Runs a 4x4 swap puzzle. Start fills the grid so each entry with second index y holds y+1. Action
 * stores a first pick and swaps it with the second pick, and checkForResult tests the layout.
 */
using UnityEngine;

[System.Serializable]
public class CloseUpPositionswechselFrei : MonoBehaviour
{
	public MainGameScript MGS;
	
	public int[,] table;
	
	public int activeIndexX = -1;
	public int activeIndexY = -1;
	
	public virtual  void  Start (){
		MGS = (MainGameScript)GameObject.Find ("Main").GetComponent (typeof(MainGameScript));
		table = new int[4,4];
		
		for (var i=0; i < 4;i++){
			for (var j=0; j < 4;j++)
					table[j,i] = i+1;
		}
	}
	
	public virtual  void  Update (){
	}
	
	public virtual  void  Action ( int indexX , int indexY  ){
		// A cell is already selected, so swap it with this one and clear the selection; picking
		// the same cell twice leaves the grid unchanged.
		if (activeIndexX > -1) {
			var help = table[activeIndexX, activeIndexY];
			table[activeIndexX, activeIndexY] = table[indexX, indexY];
			table[indexX, indexY] = help;
			
			activeIndexX = -1;
			activeIndexY = -1;
			
			if (checkForResult ())
				print ("Sieg!");
		} else {
			activeIndexX = indexX;
			activeIndexY= indexY;
		}
	}
	
	/// <summary>
	/// Solved only if every line along the first index, every line along the second, the main
	/// diagonal and the anti-diagonal each sum to 10. At the start each first-index line is
	/// 1+2+3+4=10, but a second-index line holds four equal values, for example 4 for y=0, so the
	/// check fails.
	/// </summary>
	public virtual  bool  checkForResult (){
		var sum = 0;
		
		for (var i=0; i < 4;i++){
			sum = 0;
			for (var j=0; j < 4;j++)
				sum += table[i,j];
			if (sum != 10)
				return false;
		}
		
		for (var i=0; i < 4;i++){
			sum = 0;
			for (var j=0; j < 4;j++)
				sum += table[j,i];
			if (sum != 10)
				return false;
		}
		
		sum = 0;
		for (var j=0; j < 4;j++)
			sum += table[j,j];
		if (sum != 10)
			return false;
		
		for (var i=0; i < 4;i++){
			sum = 0;
			for (var j=3; j > -1;j--)
				sum += table[3-j,j];
			if (sum != 10)
				return false;
		}
		
		return true;
	}
	
	public virtual  void  Main (){}
}
