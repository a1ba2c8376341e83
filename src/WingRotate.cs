/*
 * Spins its object each frame around a local axis, at rotateSpeed degrees per second.
 */
using UnityEngine;

public class WingRotate : MonoBehaviour {
		
	public float rotateSpeed;
	private Vector3  axis = Vector3.up;
	public RotateAxis currentAxis;
	private Transform myTransform;
    
    // Use this for initialization
    void Start () {
       	myTransform = this.transform;
	}
	
	// Update is called once per frame
	void  Update () {
		
		// The axis is re-read each frame, so it can change at runtime; any value other than x or y
		// uses z.
		if(currentAxis == RotateAxis.x){
			axis = Vector3.right;
		}else if(currentAxis == RotateAxis.y){
			axis = Vector3.up;
		}else{
			axis = Vector3.forward;
		}
		
		myTransform.Rotate(axis*rotateSpeed*Time.deltaTime,Space.Self);
		GameFuncShow.Instance.GameShowUpdate();
	}
	
}
