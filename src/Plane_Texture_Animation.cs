using UnityEngine;

[System.Serializable]
public class Plane_Texture_Animation : MonoBehaviour
{
	public Texture2D[] textures; // textures array of 1.Zustand 2.Zustand 3.Zustand
	public bool playing = true; // used to play the animation;
	public int animationLength = 0; // frames per state
	public int statePointer = 1; // set the actual animation
	public int speed = 2; // frames per sec;
	public float i = 0;
	public int j = 0; // j is the actual shown pic in this sequence 
	
	public virtual  void  Start (){
		if (animationLength == 0) {
			// Three states share the array; 9 textures give 3 frames per state.
			animationLength = textures.Length / 3;
		}
	}
	
	public virtual  void  Update (){
		if (playing) {
			i += Time.deltaTime * speed;
			j = (int)i; // cast float to integer
			if (j >= animationLength) {
				i = 0;
				j = 0;
			}
			this.gameObject.renderer.material.mainTexture = textures[j + (statePointer - 1)*animationLength];	
		}
	}
	
	public virtual  void  setTouchFeedback ( int state  ){
		statePointer = state;
		playing = true;
		// Shows the new state's frame at once instead of waiting for Update; state must be 1 to 3
		// to stay inside the array.
		this.gameObject.renderer.material.mainTexture = textures[j + (statePointer - 1)*animationLength];	// blend in feedback texture
	}
	
	public virtual void Main(){}
}
