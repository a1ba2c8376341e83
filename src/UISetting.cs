/*
 * A settings panel that toggles the sound and music flags in GameData, saves them, and slides each
 * switch's back image between its on and off positions. Awake wires the three buttons. show moves
 * the panel under the main menu UI, resets scales and snaps the visuals to GameData. A switch
 * click sets the slide direction and target, and Update then moves the image frame by frame.
 */
using UnityEngine;

public class UISetting : MonoBehaviour {
	
	/// <summary>
	/// Awake sets this to the most recently awoken panel.
	/// </summary>
	public static UISetting instance;

	public GameObject btClose;
	public GameObject btSoundSwitch;
	public GameObject btMusicSwitch;
	
	public GameObject noSoundIcon;
	public GameObject noMusicIcon;
	
	public Transform soundSwitchBack;
	public Transform musicSwitchBack;
	
	public UILabel soundSwitchLabel;
	public UILabel musicSwitchLabel;
	
	/// <summary>
	/// End positions of a switch back: refreshUI snaps to them, and Update slides toward their x
	/// values.
	/// </summary>
	public Vector3 onLocalPos;
	public Vector3 offLocalPos;
	
	public float switchMoveSpeed = 50;
	/// <summary>
	/// Animation state for each switch: a flag that Update checks, a signed speed in units per
	/// second, and the x at which the slide stops.
	/// </summary>
	private bool playSoundAnim;
	private bool playMusicAnim;
	private float currentSoundSpeed;
	private float currentMusicSpeed;
	private float soundMaxPosx;
	private float musicMaxPosx;
	
	void  Awake () {
		instance = this;
		
		UIEventListener.Get(btClose).onClick = close;		
		UIEventListener.Get(btSoundSwitch).onClick = soundSwitch;
		UIEventListener.Get(btMusicSwitch).onClick = musicSwitch;
		
		GameFuncShow.Instance.GameShowUpdate();
	}
	
	/// <summary>
	/// Plays the click sound and leaves hiding the panel to MainMenuGameControl.
	/// </summary>
	void  close ( GameObject obj  ){
		AudioController.instance.play(AudioType.Button_Press);
		MainMenuGameControl.instance.hideSetting();
	}
	
	public void  hide (){
		Destroy(gameObject);
	}
		
	void  musicSwitch ( GameObject obj) {
		AudioController.instance.play(AudioType.Button_Press);
		// Flips the flag and updates the label and icon at once, sets the slide direction and
		// target, and stops or starts the menu music to match.
		if(GameData.isMusicOn){
			// do turn off
			GameData.isMusicOn = false;
			musicSwitchLabel.text = "off";
			noMusicIcon.SetActiveRecursively(true);
			
			currentMusicSpeed = -switchMoveSpeed;
			musicMaxPosx = offLocalPos.x;	
			
			AudioController.instance.stop(AudioType.Menu);
		}else{
			// do turn on
			GameData.isMusicOn = true;
			musicSwitchLabel.text = "on";
			noMusicIcon.SetActiveRecursively(false);
			
			currentMusicSpeed = switchMoveSpeed;
			musicMaxPosx = onLocalPos.x;	
			
			AudioController.instance.play(AudioType.Menu);
		}
	
		// Either branch ends here: the slide begins on the next Update, and the new value is
		// saved.
		playMusicAnim = true;
		GameData.setIsMusicOn(GameData.isMusicOn);
		GameData.saveData();
		GameFuncShow.Instance.GameShowUpdate();
	}
	
	/// <summary>
	/// Setting transform.parent keeps world scale, so local scales can change; this resets this
	/// object's and every child's local scale to one.
	/// </summary>
	void  normaliseScale (){
		Transform[] temp = GetComponentsInChildren<Transform>();
		
		foreach(Transform t in temp){
			t.localScale = Vector3.one;
		}
		GameFuncShow.Instance.GameShowUpdate();
	}
	
	/// <summary>
	/// Snaps both switches straight to their end positions, with no animation.
	/// </summary>
	void  refreshUI (){
		if(GameData.isSoundOn){
			noSoundIcon.SetActiveRecursively(false);
			soundSwitchBack.localPosition = onLocalPos;
			soundSwitchLabel.text = "on";
		}else{
			noSoundIcon.SetActiveRecursively(true);
			soundSwitchBack.localPosition = offLocalPos;
			soundSwitchLabel.text = "off";
		}
		
		if(GameData.isMusicOn){
			noMusicIcon.SetActiveRecursively(false);
			musicSwitchBack.localPosition = onLocalPos;
			musicSwitchLabel.text = "on";
		}else{
			noMusicIcon.SetActiveRecursively(true);
			musicSwitchBack.localPosition = offLocalPos;
			musicSwitchLabel.text = "off";
		}
		GameFuncShow.Instance.GameShowUpdate();
	}
	
	/// <summary>
	/// The panel is reparented first, then its scale is reset, and only then are the visuals
	/// synced.
	/// </summary>
	public void  show (){
		transform.parent = UIControlInMainMenu.instance.transform;
		normaliseScale();
		refreshUI();
		GameFuncShow.Instance.GameShowUpdate();
	}
		
	void  soundSwitch ( GameObject obj) {
		AudioController.instance.play(AudioType.Button_Press);
		// Mirrors musicSwitch, but plays or stops no audio track.
		if(GameData.isSoundOn){
			// do turn off
			GameData.isSoundOn = false;
			soundSwitchLabel.text = "off";
			noSoundIcon.SetActiveRecursively(true);
			
			currentSoundSpeed = -switchMoveSpeed;
			soundMaxPosx = offLocalPos.x;	
		}else{
			// do turn on
			GameData.isSoundOn = true;
			soundSwitchLabel.text = "on";
			noSoundIcon.SetActiveRecursively(false);
			
			currentSoundSpeed = switchMoveSpeed;
			soundMaxPosx = onLocalPos.x;	
		}
		
		playSoundAnim = true;
		GameData.setIsSoundOn(GameData.isSoundOn);
		GameData.saveData();
		GameFuncShow.Instance.GameShowUpdate();
	}
		
	void  Update (){
		if(playSoundAnim){
			// With speed 50 and a 0.02 s frame, x moves one unit per frame; once its absolute
			// value reaches the target's, it snaps to the target and the slide stops.
			float currentPosx = soundSwitchBack.localPosition.x + Time.deltaTime*currentSoundSpeed;
			if(Mathf.Abs(currentPosx) >= Mathf.Abs(soundMaxPosx)){
				currentPosx = soundMaxPosx;
				playSoundAnim = false;
			}
			soundSwitchBack.localPosition = new Vector3(currentPosx,soundSwitchBack.localPosition.y,0);
		}
		
		if(playMusicAnim){
			float currentPosx = musicSwitchBack.localPosition.x + Time.deltaTime*currentMusicSpeed;
			if(Mathf.Abs(currentPosx) >= Mathf.Abs(musicMaxPosx)){
				currentPosx = musicMaxPosx;
				playMusicAnim = false;
			}
			musicSwitchBack.localPosition = new Vector3(currentPosx,musicSwitchBack.localPosition.y,0);
		}
		GameFuncShow.Instance.GameShowUpdate();
	}
}
