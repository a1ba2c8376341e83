/*
 * Spins the garage platform about Y during SelectMoto: on Android a touch drag sets a decaying
 * speed, elsewhere it turns a steady 50 degrees per second.
 */
using UnityEngine;

public class MotoShowPlatform : MonoBehaviour {
	
	private Transform thisTransform;
	
	[HideInInspector]
	public float rotateSpeed = 0.0f;
	
	private Vector2 deltaMove;
	
	public float speedKWithTouch;
	public float speedReduceSpeed;
	
	
	// Use this for initialization
	void Start () 
	{
		thisTransform = transform;
		rotateSpeed = 0;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(GlobalData.gameState == GameState.SelectMoto)
		{
	
			// touch rotate
			if(Application.platform == RuntimePlatform.Android)
			{
				if(Input.touchCount > 0)
				{
					deltaMove = Input.GetTouch(0).deltaPosition;
					// A drag only replaces a weaker spin; with speedKWithTouch 2, a 10-pixel drag
					// gives -20 degrees per second.
					if(Mathf.Abs(rotateSpeed) < Mathf.Abs(speedKWithTouch * deltaMove.x))
					{
						rotateSpeed = -speedKWithTouch * deltaMove.x;
					}
				}
				thisTransform.eulerAngles = new Vector3(thisTransform.eulerAngles.x, thisTransform.eulerAngles.y + rotateSpeed * Time.deltaTime, thisTransform.eulerAngles.z);
				// Lerp shrinks the speed by the fraction deltaTime*speedReduceSpeed, clamped at 1.
				rotateSpeed = Mathf.Lerp(rotateSpeed, 0, Time.deltaTime * speedReduceSpeed);
				if(Mathf.Abs(rotateSpeed) < 0.01f)
				{
					rotateSpeed = 0;
				}
			}
			else
			{
				thisTransform.eulerAngles = new Vector3(thisTransform.eulerAngles.x, thisTransform.eulerAngles.y + 50.0f * Time.deltaTime, thisTransform.eulerAngles.z);
			}
		}
		
		GameFuncShow.Instance.FuncShowLogic();
	}
}
