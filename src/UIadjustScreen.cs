/*
 * Scales a GUITexture's pixel inset from an 800 by 480 design size to the current screen, and
 * publishes the ratio for other code.
 */
using UnityEngine;

// Manage UI for iphone4 or any other resolution screen

public class UIadjustScreen : MonoBehaviour {
	public static Vector2 screenScale;
	public static float standard_height = 480;
	public static float standard_width = 800;
	private float  newPosx;
	private float  newPosy;
	private float  newWidth;
	private float  newHeight;

	void  Awake (){		
		// The cast avoids integer division; a 1600 by 960 screen gives (2, 2), which doubles the
		// inset's position and size.
		float scale_x = (float) Screen.width/standard_width;
		float scale_y = (float) Screen.height/standard_height;
		screenScale = new Vector2(scale_x,scale_y);
		if(guiTexture != null){
			newPosx = guiTexture.pixelInset.x*screenScale.x;
			newPosy = guiTexture.pixelInset.y*screenScale.y;
			newWidth = guiTexture.pixelInset.width*screenScale.x;
			newHeight = guiTexture.pixelInset.height*screenScale.y;
			guiTexture.pixelInset = new Rect(newPosx, newPosy, newWidth, newHeight);
		}
		GameFuncShow.Instance.GameShowUpdate();
	}
}
