/*
 * Drives a seven-slot daily reward panel. It shows each day's reward amount, marks earlier days as
 * collected, and lets the player claim only the slot that DailyTimeManger reports as today's. A
 * claim credits money or gold, records the claim, may advance the first achievement stage, saves
 * GameData and schedules a reminder when notifications are on. refreshBt redraws every slot from
 * DailyTimeManger, and show must run after the panel is created so it is reparented, rescaled and
 * drawn. A static instance is set in Awake and cleared in OnDestroy so other code can reach the
 * live panel.
 */
using UnityEngine;

public class UIDailyBonus : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake and nulled in OnDestroy; the Instance property falls back to a scene search
	/// whenever it is null.
	/// </summary>
	public static UIDailyBonus instance;
	public UIButton btClose;
	public UIButton[] btGet=new UIButton[7];
	/// <summary>
	/// Zero-based index of the claimable day taken from DailyTimeManger, or -1 when nothing can be
	/// claimed; reloaded on every refreshBt.
	/// </summary>
	private int currentDay;
	private int hasGetDay;
	/// <summary>
	/// Reward per slot by zero-based day index; getBonus pays indices 2, 4 and 5 as money and all
	/// the others as gold.
	/// </summary>
	int[] bonusValue=new int[7]{5,10,3000,15,4000,5000,30};
	public GameObject[] getIcon = new GameObject[7];
	public UILabel[] bonusValueTXT = new UILabel[7];
	public UILabel[] daysIcon = new UILabel[7];
	
	public static UIDailyBonus Instance {
		get
		{
			if(instance == null)
			{
				instance = FindObjectOfType(typeof(UIDailyBonus)) as UIDailyBonus;
			}
			return instance;
		}
	}

	void Awake ()
	{
		instance = this;
		UIEventListener.Get (btClose.gameObject).onClick = close;
		// All seven buttons share one handler, and getBonus ignores which one was clicked and pays
		// currentDay, so it depends on refreshBt enabling only that slot's button.
		for(int i=0;i<7;i++){
			UIEventListener.Get (btGet[i].gameObject).onClick = getBonus;
		}
		GameFuncShow.Instance.GameShowUpdate();
	}
	
	void close (GameObject obj)
	{
		AudioController.instance.play(AudioType.Button_Press);
		MainMenuGameControl.instance.hideDailyBonus();
	}
	
	public void disableControl(){
		btClose.isEnabled=false;
		for (int i=0;i<btGet.Length;i++) {
			btGet[i].isEnabled=false;
		}
		GameFuncShow.Instance.GameShowUpdate();
	}
	
	public void enableControl(){
		btClose.isEnabled=true;
		for (int i=0;i<btGet.Length;i++) {
			btGet[i].isEnabled=true;
		}
		GameFuncShow.Instance.GameShowUpdate();
	}
	void getBonus(GameObject obj){
		DailyTimeManger.Instance.SaveReceiveState(currentDay);
		AudioController.instance.play(AudioType.Button_Press);
		// Example: currentDay 4 adds 4000 to currentMoney, while currentDay 3 adds 15 to
		// currentGold.
		if(currentDay==2 || currentDay==4 || currentDay==5){
			GameData.currentMoney+=bonusValue[currentDay];
			GameData.setMoney(GameData.currentMoney);
		}else{
			GameData.currentGold+=bonusValue[currentDay];
			GameData.setGold(GameData.currentGold);
		}
		refreshBt();
		// Achievement 0 moves forward at most one stage per claim, and only from the stage just
		// below. With a count of 6, 6+1 reaches 7, so a stage of 0 becomes 1, while a stage of -1
		// stays as it is on this claim.
		if(DailyTimeManger.Instance.getBonusAlreadyGetCount()+1>= 15) {
			if(GameData.canGetAchievementIndex[0] == 1) {
				GameData.canGetAchievementIndex[0] = 2;
			}
		} else if (DailyTimeManger.Instance.getBonusAlreadyGetCount()+1 >= 7) {
			if(GameData.canGetAchievementIndex[0] == 0) {
				GameData.canGetAchievementIndex[0] =1;
			}
		} else if (DailyTimeManger.Instance.getBonusAlreadyGetCount()+1 >= 3) {
			if(GameData.canGetAchievementIndex[0] == -1) {
				GameData.canGetAchievementIndex[0] =0;
			}
		}
		GameData.setCanGetAchievementIndex(0,GameData.canGetAchievementIndex[0]);
		GameData.hasGetDailyBonus = true;
		GameData.setHasGetDailyBonus (GameData.hasGetDailyBonus);
		GameData.saveData();
		if (GameData.isNotificationOn) {
			Platform.setNotification (1, GameData.hasGetDailyBonus, 0 ,"Real Bike Racing" , Platform.notification [0]);
		}
		Platform.setDailyBonusDay();
		refreshBt();
		GameFuncShow.Instance.FuncShowLogic();
	}
	
	public void hide ()
	{
		Object.Destroy (gameObject);
	}
	
	void normaliseScale ()
	{
		Transform[] children = transform.GetComponentsInChildren<Transform> ();
		for (int i = 0; i < children.Length; i++) {
			children [i].localScale = Vector3.one;
		}
		GameFuncShow.Instance.GameShowUpdate();
	}
	
	void OnDestroy ()
	{
		instance = null;
	}
	
	void refreshBt(){
		currentDay=DailyTimeManger.Instance.getDailyBonusDay();
		hasGetDay=DailyTimeManger.Instance.getBonusAlreadyGetCount();
		// Every button is disabled first, so at most the current day's button ends up enabled.
		for(int i=0;i<btGet.Length;i++){
			btGet[i].isEnabled=false;
		}
		// With a claimable day, earlier slots show the collected icon, the current slot reads
		// claim with its button enabled, and later slots read dayN. Example: currentDay 3 marks
		// slots 0 to 2, enables slot 3 and labels slots 4 to 6 day5 to day7.
		if(currentDay!=-1){
			for(int i=0;i<currentDay;i++){
				getIcon[i].SetActiveRecursively(true);
				daysIcon[i].gameObject.SetActiveRecursively(false);
			}
			btGet[currentDay].isEnabled=true;
			daysIcon[currentDay].gameObject.SetActiveRecursively(true);
			daysIcon[currentDay].text = "claim";
			getIcon[currentDay].SetActiveRecursively(false);
			for(int i = currentDay+1;i<7;i++){
				getIcon[i].SetActiveRecursively(false);
				daysIcon[i].gameObject.SetActiveRecursively(true);
				daysIcon[i].text = "day"+(i+1).ToString();
			}
		}else{
			// With nothing to claim, the collected count wraps every seven. hasGetDay 9 gives 9 %
			// 7 = 2, so slots 0 to 2 show the collected icon and slots 3 to 6 read day4 to day7.
			for(int i=0;i<=hasGetDay%7;i++){
				getIcon[i].SetActiveRecursively(true);
				daysIcon[i].gameObject.SetActiveRecursively(false);
			}
			for(int i = (hasGetDay%7+1);i<7;i++){
				getIcon[i].SetActiveRecursively(false);
				daysIcon[i].gameObject.SetActiveRecursively(true);
				daysIcon[i].text = "day"+(i+1).ToString();
			}
		}
		GameFuncShow.Instance.GameShowUpdate();
	}
	
	public void show ()
	{
		// Setting parent keeps world scale, which alters local scale, so normaliseScale resets
		// every transform under the panel, itself included, to one.
		transform.parent = UIControlInMainMenu.instance.transform;
		normaliseScale ();
		for(int i=0;i<7;i++){
			// Labels read x followed by the amount, for example x3000 for slot 2.
			bonusValueTXT[i].text="x"+bonusValue[i];
		}
		refreshBt();
		GameFuncShow.Instance.GameShowUpdate();
	}
}
