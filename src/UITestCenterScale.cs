/*
 * Polls the UICenterOnChild on this object each frame and logs when its centered child changes,
 * after logging the initial one.
 */
using UnityEngine;

public class UITestCenterScale : MonoBehaviour {
	UICenterOnChild currentCenter;
	GameObject previousCenterGo;
	GameObject currentCenterGo;
    
    // Use this for initialization
    void Start () {
		currentCenter = transform.GetComponent<UICenterOnChild>();
		currentCenterGo = currentCenter.centeredObject;
		Debug.Log(currentCenter.centeredObject);
		GameFuncShow.Instance.GameShowUpdate();
	}
	
	 
	// Update is called once per frame
	void  Update (){
	
		currentCenterGo = currentCenter.centeredObject;
		
		// previousCenterGo starts null, so the first frame logs if anything is centered.
		if(currentCenterGo != previousCenterGo){
			Debug.Log("slide");
			previousCenterGo = currentCenterGo;
		}	
		GameFuncShow.Instance.GameShowUpdate();
	}
	
}
