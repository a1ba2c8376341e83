/*
 * Shows the tap-to-start screen only on the first entry in a process; the static IsfirstEnter flag
 * keeps it hidden when the scene loads again.
 */
using UnityEngine;

public class UIStart : MonoBehaviour {
	public GameObject TapToStart;
	public static UIStart Instance;

	public static bool IsfirstEnter = true;

		// Use this for initialization
	void Start () {
			Instance = this;
			UIEventListener.Get (TapToStart).onClick = OnClickEvent;

			//默认游戏开始时，点击只有一次有效
			if (!IsfirstEnter) 
			{
					this.gameObject.SetActive (false);
			}
	}
	private void OnClickEvent (GameObject obj)
	{
			gameObject.SetActive (false);
			IsfirstEnter = false;
			// The main menu is initialised here only if the fake loading has already finished.
			if(MainMenuGameControl.instance != null && Platform.hasWaitFakeLoadingOver)
			{
					MainMenuGameControl.instance.init();
			}
	}
		
	// Update is called once per frame
	void Update () {
	
	}
}
