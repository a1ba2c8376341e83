/*
 * Shows a frames-per-second readout in a GUIText, kept as a single object across scene loads.
 * Every updateInterval seconds it averages the per-frame rates, writes the result and colours the
 * text red below 20, yellow below 30 and green otherwise.
 */
using UnityEngine;

public class FPS : MonoBehaviour {
		
	
	private static FPS instance;
	
	
	public float updateInterval = 0.5F;
	
	void Awake()
	{
		// A second copy destroys its own GameObject, so only the first one survives; the survivor
		// is renamed to its type name.
		if (instance != null) {
			Destroy (this.gameObject);
		}
		else{
			instance = this;
		
			gameObject.name = this.GetType ().ToString ();
			DontDestroyOnLoad (this);
		}
		GameFuncShow.Instance.GameShowUpdate();
	}
	
	void OnDestroy()
	{
		if (this == instance) {
			instance = null;
		}
	}
	private float accum   = 0; 
	private int   frames  = 0; 
	private float timeleft;   
	
	
	void Start()
	{
		if( !guiText )
		{
			// Without a GUIText the component disables itself, so Update never runs.
			Debug.Log ("UtilityFramesPerSecond needs a GUIText component!");
			enabled = false;
		}
		else
		{
			timeleft = updateInterval;  
		}
		
		GameFuncShow.Instance.GameShowUpdate();
	}
	
	void Update()
	{
		timeleft -= Time.deltaTime;
		// Adds timeScale/deltaTime for each frame, so the average scales with the time scale;
		// frames of 0.02 s at scale 1 add 50 each.
		accum += Time.timeScale/Time.deltaTime;//取倒数倍数   
		++frames;     
		
		if( timeleft <= 0.0 )     
		{    
			float nowFPS = accum / frames;
			setFpsText(nowFPS);
			if(nowFPS<20)
			{
				guiText.material.color=Color.red;
			}
			else if(nowFPS<30)
			{
				guiText.material.color=Color.yellow;
			}
			else
			{
				guiText.material.color=Color.green;
			}

			timeleft = updateInterval;    
			accum = 0;    
			frames = 0;     
		}
		
		GameFuncShow.Instance.GameShowUpdate();
	}
	
	void setFpsText (float fps)
	{
		this.guiText.text = "FPS:" + string.Format("{0:F2}FPS",fps);
	}
}
