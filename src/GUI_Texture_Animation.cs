using UnityEngine;


[System.Serializable]
public class GUI_Texture_Animation : MonoBehaviour
{
	/// <summary>
	/// The array holds three states back to back, each animationLength frames long.
	/// </summary>
	public Texture2D[] textures; // textures array of 1.Zustand 2.Zustand 3.Zustand
	public bool playing = true; // used to play the animation;
	public int animationLength = 0; // frames per state
	public int statePointer = 1; // set the actual animation
	public int speed = 2; // frames per sec;
	public float i = 0;
	public int j = 0; // j is the actual shown pic in this sequence 
	
	public virtual  void  Start (){
		if (animationLength == 0) {
			// Integer division, so 12 textures give 4 frames per state and any remainder textures
			// are never indexed.
			animationLength = textures.Length / 3;
		}
		//
		// Setup Size and Pos of texture
		//
		
		float x = this.gameObject.guiTexture.pixelInset.x * Data.scaleFactor;
		// pixelInset returns a Rect copy, so each field is changed on the copy and written back.
		Rect rectX = this.gameObject.guiTexture.pixelInset; rectX.x = x;
		this.gameObject.guiTexture.pixelInset = rectX;
		float y = this.gameObject.guiTexture.pixelInset.y * Data.scaleFactor;
		Rect rectY = this.gameObject.guiTexture.pixelInset; rectY.y = y;
		this.gameObject.guiTexture.pixelInset = rectY;
		float height = this.gameObject.guiTexture.pixelInset.height * Data.scaleFactor;
		Rect rectHeight = this.gameObject.guiTexture.pixelInset; rectHeight.height = height;
		this.gameObject.guiTexture.pixelInset = rectHeight;
		float width = this.gameObject.guiTexture.pixelInset.width * Data.scaleFactor;
		Rect rectWidth = this.gameObject.guiTexture.pixelInset; rectWidth.width = width;
		this.gameObject.guiTexture.pixelInset = rectWidth;
	}
	
	public virtual  void  Update (){
		if (playing) {
			// At speed 2, i gains 2 per second, so each frame shows for half a second.
			i += Time.deltaTime * speed;
			j = (int)i; // cast float to integer
			if (j >= animationLength) {
				i = 0; j = 0;
			}
			// With animationLength 4, statePointer 2 and j 1, this shows texture 5.
			this.gameObject.guiTexture.texture = textures[j + (statePointer - 1)*animationLength];
		}
	}
	
	public virtual  void  setTouchFeedback ( int state  ){
		statePointer = state;
		playing = true;
		this.gameObject.guiTexture.texture = textures[j + (statePointer - 1)*animationLength];	// blend in feedback texture
	}
	
	public virtual void Main(){}
}
