/*
 * On Awake, stretches this object along one axis so that a background designed for 800x480 fills
 * the screen's aspect ratio.
 */
using UnityEngine;

public class UIBackgroundAdjustor : MonoBehaviour
{
		public float standard_width = 800f;
		public float standard_height = 480f;
		
		void Awake(){
				SetBackgroundSize ();
		}
		
		private void SetBackgroundSize ()
		{
				float width = Screen.width;
				float height = Screen.height;
		
				if (transform != null) {
						float standard_proportion = standard_width / standard_height;
						float current_proportion = width / height;
						
						float ratio = 0f;
						// Wider screens stretch x and taller ones stretch y. For example,
						// 1920x1080 (1.78 vs 1.67) gives an x scale of 1.067, and 1024x768 (1.33)
						// gives a y scale of 1.25.
						if (current_proportion > standard_proportion) {
								ratio = current_proportion / standard_proportion;
								transform.localScale = new Vector3 (ratio, 1f, 1f);
						} else {
								ratio = standard_proportion / current_proportion;
								transform.localScale = new Vector3 (1f, ratio, 1f);
						}
				}
		}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
