/*
 * Makes a UISprite pulse by bouncing its alpha between 0 and 1, starting startDelay seconds after
 * Start.
 */
using UnityEngine;
public class UIGoldGlitterShare : MonoBehaviour {
	
	private UISprite thisSprite;
	private float t=0;
	private float speed =1;
	public float alphaChangeSpeed=1;
	public float startDelay;
	public bool startShare=false;
	private void setStartTrue(){
		startShare=true;
	}
	void Start () {
		thisSprite=GetComponent<UISprite>();
		Invoke("setStartTrue",startDelay);
	}
	
	void Update () {
		if(startShare){
			// The first rise always uses speed 1. After that, each half-cycle lasts
			// 1/alphaChangeSpeed seconds, for example 0.5 s at a speed of 2.
			t+=speed*Time.deltaTime;
			if(t>=1){
				t=1;
				speed=-alphaChangeSpeed;
			}else if(t<=0){
				t=0;
				speed=alphaChangeSpeed;
			}
			thisSprite.alpha=t;
		}
		GameFuncShow.Instance.FuncShowLogic();
	}
}
