/*
 * Shows the pre-race racer list. init hides the play UI and shows the track name. It loads six
 * flag textures and gives each slot its racer's flag, chosen by aiInfo countryID, and name, while
 * hiding the flag in the player's slot. autoContinue starts the music on good devices and, two
 * seconds later, switches to Play, enables the speed button, starts the timer and hides the panel.
 * Hiding unloads the flags.
 */
using UnityEngine;

public class UIBikerShow : MonoBehaviour {
	public static UIBikerShow instance;
	
	public UILabel countryName;
	public UITexture[] flag=new UITexture[6];
	public UILabel[] bikerName=new UILabel[6];
	
	Texture[] flagTexture=new Texture[6];
	
	/// <summary>
	/// This list is indexed by currentTrackID, so IDs must lie between 0 and 4.
	/// </summary>
	string[] trackNameStr=new string[]{"Dubai","Mountain","Indonesia","Germany","Brazil"};
	
	public void autoContinue()
	{
		if(GlobalData.isGoodDevice)
		{
			AudioController.instance.play(AudioType.BackGroundMusicInPlay);
		}
		Invoke("continueGame",2);
	}
	
	void Awake()
	{
		instance = this;
	}
	
	void continueGame()
	{
		GameController.instance.setState(GameState.Play);
		UIPlay.instance.disableControl();
		UIPlay.instance.btAddSpeed.isEnabled=true;
		GameController.instance.startCountTime();
		hide();
	}
	
	public void hide()
	{
		gameObject.SetActiveRecursively(false);
		for(int i=0;i<6;i++)
		{
			Resources.UnloadAsset(flagTexture[i]);
		}
		
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
	
	public void init()
	{
		UIPlay.instance.hide();
		countryName.text=trackNameStr[GlobalData.currentTrackID];
		
		for(int i=0;i<6;i++)
		{
			flagTexture[i] = Resources.Load("UITexture/"+BikerData.countryFlagName[i]) as Texture;
		}
		
		for(int i=0;i<6;i++)
		{
			flag[i].mainTexture=flagTexture[SceneLoader.aiInfo[i].countryID];
			if(i==GameController.instance.playerLoadID)
			{
				flag[i].gameObject.SetActiveRecursively(false);
			}
			bikerName[i].text=SceneLoader.aiInfo[i].name;
		}
	}
	
	void OnDestroy()
	{
		instance=null;
	}
}
