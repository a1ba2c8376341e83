using UnityEngine;

public class ArrowUVOffset : MonoBehaviour {

	
	// Update is called once per frame
	void Update () {
		Material mEmaterial=renderer.sharedMaterial;
		mEmaterial.mainTextureOffset-=Vector2.right*10.0f*Time.deltaTime;
	}
}
