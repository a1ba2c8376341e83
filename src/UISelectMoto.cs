/*
 * Drives the motorcycle selection screen. The arrow buttons step GlobalData.currentPlayerMotoID,
 * and each click runs refreshArrowUI, refreshUI and refreshMotoAttribute to redraw the name, stat
 * bars, level pips and whichever of buy, upgrade, finish and start applies. Purchases and upgrades
 * change GameData, persist it through its setters and saveData, then redraw. Update drives three
 * timed effects: the unlock glare after a purchase, which ends in completeBuy; the upgrade
 * countdown, which raises the level when it runs out; and the highlight slide between shadow
 * positions. Buttons are disabled during the unlock sequence and re-enabled by completeBuy.
 */
using UnityEngine;

public class UISelectMoto : MonoBehaviour
{
    public UIButton btfreegold;
	public UIButton btStart;
	public UIButton btUpgrade;
	public UIButton btNext;
	public UIButton btPrevious;
	public UIButton btBuy;
	public UIButton btFinish;
	
	
	public UILabel motoBuyValue;
	public UILabel motoName;
	public GameObject hintUnlockQuick;
	
	
	public UISlider progressBarSpeed;
	public UISlider progressBarSpeedTime;
	public UISlider progressBarBrakeDis;
	public UnityEngine.Transform highLight;
	/// <summary>
	/// Indexed by motorcycle ID. Each entry's position is where the highlight rests for that
	/// motorcycle, used by show and as the slide target in changeMoto.
	/// </summary>
	public UnityEngine.Transform[] shadow = new UnityEngine.Transform[10];
	/// <summary>
	/// True while Update slides the highlight from fromPos to targetPos; cleared once t reaches 1.
	/// </summary>
	private bool isChangingMoto = false;
	
	public UILabel speedValue;
	public UILabel speedTimeValue;
	public UILabel brakeDisValue;
	
	public UISlider progressBarSpeedLevelUp;
	public UISlider progressBarSpeedTimeLevelUp;
	public UISlider progressBarBrakeDisLevelUp;
	
	public GameObject showLevels;
	/// <summary>
	/// Level pips; refreshUI activates entry i only when i is less than the current level minus
	/// one.
	/// </summary>
	public GameObject[] showLevelItem = new GameObject[5];
	
	public UILabel motoUpgradeCostTXT;
	public UILabel finishCostTXT;
	/// <summary>
	/// Set by refreshUI for an unowned motorcycle and spent by buyMoto, so refreshUI must run after
	/// every selection change before a purchase.
	/// </summary>
	int motoBuyCost;
	/// <summary>
	/// Set by refreshUI when an owned motorcycle can start an upgrade; upgrade spends this cached
	/// value.
	/// </summary>
	int motoUpgradeCost;
	/// <summary>
	/// Recomputed every frame by Update while an upgrade runs; finishUpgrade charges whatever value
	/// it held last.
	/// </summary>
	int motoFinishUpCost;
	
	/// <summary>
	/// Both arrays are indexed by motorcycle ID; motoValue holds the money price read by refreshUI,
	/// and entry 0 costs nothing.
	/// </summary>
	string[] motoNameStr = new string[]{"YMH256","SJP08","CRB100","DKD98","BM500","MJP10","GS110R","KTMR8","DKDRR","AGS4"};
	int[] motoValue = new int[]{0,10000,15000,20000,25000,30000,35000,40000,45000,50000};
	
	public UILabel upgradeTime;
	/// <summary>
	/// Seconds of remaining upgrade time covered by one gold when finishing early; Update rounds
	/// the cost up.
	/// </summary>
	public int timeValuePerGold = 20;
	
	public GameObject motoBack;
	
	public GameObject unlockObj;
	public GameObject unlock1;
	public GameObject unlock2;
	private UISprite unlock1Sprite;
	private UISprite unlock2Sprite;
	public UISprite unlockGlare;
	/// <summary>
	/// Glare fill gained per second, so at 1 the unlock glare fills in about one second.
	/// </summary>
	public float unlockFillAmountChangeSpeed = 1f;
	/// <summary>
	/// Rest positions of the two lock pieces; refreshUI puts them back here after the unlock
	/// animation has moved them.
	/// </summary>
	public Vector3 lock1OriginPos,lock2OriginPos;
	
	public GameObject upgradeGlare;
	
	public GameObject hintUpgradePrevious;
	
	
	
	public UIButton[] btColor = new UIButton[5];
	public UnityEngine.Transform colorHighLight;
	
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null once the screen is destroyed.
	/// </summary>
	public static UISelectMoto instance;
	
	/// <summary>
	/// Set by buyMoto to start the glare fill in Update; cleared when the fill completes.
	/// </summary>
	private bool isBuyMoto = false;
	
	private Vector3 targetPos;
	private Vector3 fromPos;
	
	public Vector3[] btBuyPos = new Vector3[5];
	public UIButton btBuyColor;
	
	
	
	public float highLightMoveSpeed;
	/// <summary>
	/// Interpolation factor for the highlight slide, reset to 0 by changeMoto and advanced by
	/// Update.
	/// </summary>
	private float t;
	
	public int colorCost = 29;
	
	
	/// <summary>
	/// Both arrow buttons share changeMoto, which tells them apart by name, and all five colour
	/// buttons share changeColor. The lock sprites are cached here for the alpha reset in
	/// refreshUI.
	/// </summary>
	void Awake()
	{
		instance = this;
        UIEventListener.Get(btfreegold.gameObject).onClick = this.FreeGoldEvent;
        UIEventListener.Get(btStart.gameObject).onClick = this.startGame;
		UIEventListener.Get(btUpgrade.gameObject).onClick = this.upgrade;
		UIEventListener.Get(btPrevious.gameObject).onClick = this.changeMoto;
		UIEventListener.Get(btNext.gameObject).onClick = this.changeMoto;
		UIEventListener.Get(btBuy.gameObject).onClick = this.buyMoto;
		UIEventListener.Get(btFinish.gameObject).onClick = this.finishUpgrade;
		
		for(int i = 0;i < 5;i++)
		{
			UIEventListener.Get(btColor[i].gameObject).onClick = this.changeColor;
		}
		
		unlock1Sprite = unlock1.GetComponent<UISprite>();
		unlock2Sprite = unlock2.GetComponent<UISprite>();
	}
	
	/// <summary>
	/// Spends colorCost gold to unlock the selected colour and assigns it to the selected
	/// motorcycle. Colours bought set the tier of achievement 6: one gives tier 0, two tier 1,
	/// three tier 2, four or more tier 3.
	/// </summary>
	private void buyColor(GameObject obj)
	{
		AudioController.instance.play(AudioType.Button_Press);
			
		if(GameData.currentGold >= colorCost)
		{
			GameData.currentGold -= colorCost;
		    GameData.setGold(GameData.currentGold);
		
			GameData.isMotoColorBuy[GlobalData.currentColorIndex] = true;
			GameData.setIsMotoColorBuy(GlobalData.currentColorIndex,true);
		
			GameData.motoColorIndex[GlobalData.currentPlayerMotoID] = GlobalData.currentColorIndex;
			GameData.setMotoColorIndex(GlobalData.currentPlayerMotoID,GlobalData.currentColorIndex);
		
			GameData.buyColorNum++;
			GameData.setBuyColorNum(GameData.buyColorNum);
			if(GameData.buyColorNum >= 4){
		    	GameData.canGetAchievementIndex[6] = 3;
			}else if(GameData.buyColorNum >= 3){
				GameData.canGetAchievementIndex[6] = 2;
			}else if(GameData.buyColorNum >= 2){
				GameData.canGetAchievementIndex[6] = 1;
			}
			else if(GameData.buyColorNum >= 1){
				GameData.canGetAchievementIndex[6] = 0;
			}
			if(UIPublic.instance != null)
			{
				UIPublic.instance.refreshMoneyAndGold();
			}
			GameData.setCanGetAchievementIndex(6,GameData.canGetAchievementIndex[6]);
			
			GameData.saveData();
		
			refreshCurrentColor();
		
			refreshUI();
		}
		else
		{
			ValvirelSDK.showToast("Gold is not enough!");
		}
	}
	/// <summary>
	/// Charges motoBuyCost, which refreshUI set for this motorcycle, then marks it owned and starts
	/// the unlock sequence. Update fills the glare, plays the lock animations and calls completeBuy
	/// half a second later; controls here and on UIPublic stay disabled until then.
	/// </summary>
	private void buyMoto(GameObject obj)
	{
		AudioController.instance.play(AudioType.Button_Press);				
		TurtorialManager.instance.onButtonClick();

		if(GameData.currentMoney >= motoBuyCost)
		{
			GameData.currentMoney -= motoBuyCost;
		    GameData.setMoney(GameData.currentMoney);
			if(UIPublic.instance != null)
			{
				UIPublic.instance.refreshMoneyAndGold();
			}

		    GameData.isMotoBuy[GlobalData.currentPlayerMotoID] = true;
		    GameData.setIsMotoBuy(GlobalData.currentPlayerMotoID,true);

		    GameData.hasMotoNum ++;
		    GameData.setHasMotoNum(GameData.hasMotoNum);
		    // Owning 2, 5 or 10 motorcycles reaches tiers 0, 1 and 2 of achievement 5; with fewer
		    // than two the stored tier is written back unchanged.
		    if(GameData.hasMotoNum >= 10){
		    	GameData.canGetAchievementIndex[5] = 2;
		    }
		    else if(GameData.hasMotoNum >= 5){
		    	GameData.canGetAchievementIndex[5] = 1;
		    }else if(GameData.hasMotoNum >= 2){
		    	GameData.canGetAchievementIndex[5] = 0;
		    }
		    GameData.setCanGetAchievementIndex(5,GameData.canGetAchievementIndex[5]);
			GameData.saveData();
		
			isBuyMoto = true;
			unlockGlare.gameObject.SetActiveRecursively(true);
			unlockGlare.fillAmount = 0;
		
			disableControl();
			if(UIPublic.instance != null)
			{
				UIPublic.instance.disableControl();
			}
		
			refreshMotoAttribute();
		}
		else
		{
			ValvirelSDK.showToast("Money is not enough!");
		}
	}
	
	private void changeColor(GameObject obj)
	{
		ValvirelSDK.showToast("Coming Soon!");
	}
	
	private void changeMoto(GameObject obj)
	{
		AudioController.instance.play(AudioType.Button_Press);
		
		// Previous and next share this handler, so the clicked object's name decides the
		// direction. IDs stay within 0 to 6; at either end the click changes nothing but still
		// refreshes.
		if(obj.name.CompareTo(btPrevious.name) == 0)
		{
			if(GlobalData.currentPlayerMotoID > 0)
			{
				GlobalData.currentPlayerMotoID --;
				fromPos = highLight.position;
				isChangingMoto = true;
			}
		}
		else
		{
			if(GlobalData.currentPlayerMotoID < 6)
			{
				GlobalData.currentPlayerMotoID ++;
				fromPos = highLight.position;
				isChangingMoto = true;
			}
		}
		// Only an owned motorcycle becomes the saved current one; browsing onto an unowned one
		// leaves the saved choice as it was.
		if(GameData.isMotoBuy[GlobalData.currentPlayerMotoID])
		{
			GameData.currentPlayerMoto = GlobalData.currentPlayerMotoID;
		    GameData.setCurrentPlayerMotoID(GameData.currentPlayerMoto);
			GameData.saveData();
		}
		
		refreshArrowUI();
		refreshUI();
		refreshMotoAttribute();
		
		MotoShowManager.instance.hideCurrentMoto();
		MotoShowManager.instance.showMoto(GlobalData.currentPlayerMotoID);
		
		// The slide target is set on every click, but Update moves the highlight only when
		// isChangingMoto was set by an actual step.
		targetPos = shadow[GlobalData.currentPlayerMotoID].position;
		t = 0;
		
		TurtorialManager.instance.onButtonClick();
		
		if(!GameData.hasPassTutorial[6])
		{
			hintBuySecondMoto();
		}
	}
	
	/// <summary>
	/// Runs through Invoke half a second after the glare fills. refreshUI now shows the owned
	/// layout and controls come back; buying motorcycle 1 also flashes the quick-unlock hint for
	/// one second.
	/// </summary>
	private void completeBuy()
	{
		refreshUI();
		enableControl();
	
		if(UIPublic.instance != null)
		{
			UIPublic.instance.enableControl();
		}
	

		if(GlobalData.currentPlayerMotoID == 1)
		{
			hintUnlockQuick.SetActiveRecursively(true);
			Invoke("hideHintQuick",1f);
		}
	}
	
	/// <summary>
	/// Locks every button on this screen, the colour buttons included, for the length of the unlock
	/// sequence.
	/// </summary>
	public void disableControl()
	{
	  	btStart.isEnabled = false;
	  	btUpgrade.isEnabled = false;
	  	btNext.isEnabled = false;
	  	btPrevious.isEnabled = false;
	  	btBuy.isEnabled = false;
	  	btFinish.isEnabled = false;
	
	    btBuyColor.isEnabled = false;
	    for(int i = 0;i < btColor.Length;i++)
	    {
	        btColor[i].isEnabled = false;
	    }
	}
	

	/// <summary>
	/// Start is enabled only if the selected colour is owned, and Buy only if the previous
	/// motorcycle is owned, which motorcycle 0 always satisfies. The buy-colour button stays
	/// disabled.
	/// </summary>
	public void enableControl()
	{
		btStart.isEnabled = true;
		if(GameData.isMotoColorBuy[GlobalData.currentColorIndex])
    	{
			btStart.isEnabled = true;
    	}
    	else
    	{
			btStart.isEnabled = false;
    	}
	  	btUpgrade.isEnabled = true;
	  	btNext.isEnabled = true;
	  	btPrevious.isEnabled = true;
		
	    if(GlobalData.currentPlayerMotoID > 0 && !GameData.isMotoBuy[GlobalData.currentPlayerMotoID - 1])
	    {
	    	btBuy.isEnabled = false;
	    }
	    else
	    {
		    btBuy.isEnabled = true;
	    }
		
	  	btFinish.isEnabled = true;
	
	    btBuyColor.isEnabled = false;
	    for(int i = 0;i < btColor.Length;i++)
	    {
	        btColor[i].isEnabled = true;
	    }
	}
	
	/// <summary>
	/// Ends a running upgrade early for motoFinishUpCost gold. That cost is the ceiling of
	/// remaining seconds over timeValuePerGold. The level rises at once, and clearing the upgrade
	/// flag stops the countdown in Update.
	/// </summary>
	private void finishUpgrade(GameObject obj)
	{
		AudioController.instance.play(AudioType.Button_Press);
		
		if(GameData.currentGold >= motoFinishUpCost)
		{
			GameData.currentGold -= motoFinishUpCost;
		    GameData.setGold(GameData.currentGold);
			
		    GameData.motoLevel[GlobalData.currentPlayerMotoID] ++;
		    GameData.setMotoLevel(GlobalData.currentPlayerMotoID,GameData.motoLevel[GlobalData.currentPlayerMotoID]);
		
		    GameData.isMotoUpgrade[GlobalData.currentPlayerMotoID] = false;
		    GameData.setIsMotoUpgrade(GlobalData.currentPlayerMotoID,false);
		
		    GameData.saveData();
		
			refreshMotoAttribute();
		
			refreshUI();
			
			hintNextMoto();
		    
		    UIPublic.instance.refreshMoneyAndGold();
		}
		else
		{
			ValvirelSDK.showToast("Gold is not enough!");
		}
	}
	
	public void hide()
	{
	    Destroy(this.gameObject);
	}
	
	void hideHintQuick()
	{
		hintUnlockQuick.SetActiveRecursively(false);
	}
	
	private void hintBuySecondMoto()
	{
		// Hints only when motorcycle 1 is selected and unowned and motorcycle 0 is at level 6 or
		// above, the level refreshUI requires before the next one can be bought.
		if(GlobalData.currentPlayerMotoID == 1 && !GameData.isMotoBuy[1] && GameData.motoLevel[0] >= 6)
		{
			TurtorialManager.instance.onHintBuySecondMoto();
		}
	}
	
	private void hintNextMoto()
	{
		// Fires only with no popup open, motorcycle 0 selected at level 6 or more, and motorcycle
		// 1 still unowned.
		if(UIPopWindow.instance == null && !UIControlInMainMenu.instance.isShowPopWindow && GlobalData.currentPlayerMotoID == 0 && GameData.motoLevel[GlobalData.currentPlayerMotoID] >= 6  && !GameData.isMotoBuy[1])
		{
			TurtorialManager.instance.onHintNextMoto();
		}
	}
	
	private void normaliseScale()
	{
		// Setting transform.parent in show keeps world scale, which can alter local scales. This
		// resets every transform in the hierarchy, the root included, to a local scale of one.
		Transform[] allObj = this.transform.GetComponentsInChildren<Transform>();
		for(int i = 0;i < allObj.Length;i++)
		{
			allObj[i].localScale = Vector3.one;
		}
	}
	
	private void OnDestroy()
	{
		instance = null;
	}
	
	private void refreshArrowUI()
	{
		// Hides whichever arrow would leave the 0 to 6 range, matching the bounds in changeMoto.
		if(GlobalData.currentPlayerMotoID <= 0)
		{
			btPrevious.gameObject.SetActiveRecursively(false);
			btNext.gameObject.SetActiveRecursively(true);
		}
		else if(GlobalData.currentPlayerMotoID >= 6)
		{
			btPrevious.gameObject.SetActiveRecursively(true);
			btNext.gameObject.SetActiveRecursively(false);
		}
		else
		{
			btPrevious.gameObject.SetActiveRecursively(true);
			btNext.gameObject.SetActiveRecursively(true);
		}
	}
	
	/// <summary>
	/// Moves the colour highlight onto the selected colour button and has MotoShowManager repaint
	/// the model. For an owned motorcycle with an unowned colour, the buy-colour button is also
	/// placed at that colour's slot from btBuyPos.
	/// </summary>
	public void refreshCurrentColor()
	{
		MotoShowManager.instance.refreshMotoColor();
		colorHighLight.localPosition = btColor[GlobalData.currentColorIndex].transform.localPosition;
		if(GameData.isMotoBuy[GlobalData.currentPlayerMotoID])
		{
			if(GameData.isMotoColorBuy[GlobalData.currentColorIndex])
			{
				btBuyColor.gameObject.SetActiveRecursively(false);
			}
			else
			{
				btBuyColor.gameObject.SetActiveRecursively(false);
				btBuyColor.transform.localPosition = btBuyPos[GlobalData.currentColorIndex];
			}
		}
		else
		{
			btBuyColor.gameObject.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Fills each stat bar with the current value and its LevelUp twin with the next level's value;
	/// the twins are shown only for owned motorcycles. Speed is scaled against the maximum for
	/// motorcycle 9.
	/// </summary>
	private void refreshMotoAttribute()
	{
		if(GameData.isMotoBuy[GlobalData.currentPlayerMotoID])
		{
			progressBarSpeedLevelUp.gameObject.SetActiveRecursively(true);
			progressBarBrakeDisLevelUp.gameObject.SetActiveRecursively(true);
			progressBarSpeedTimeLevelUp.gameObject.SetActiveRecursively(true);
		}
		else
		{
			progressBarSpeedLevelUp.gameObject.SetActiveRecursively(false);
			progressBarBrakeDisLevelUp.gameObject.SetActiveRecursively(false);
			progressBarSpeedTimeLevelUp.gameObject.SetActiveRecursively(false);
		}
		// Level to preview: level 3 previews 4, while level 6 previews 6 again, so both bars
		// match.
		int level = GameData.motoLevel[GlobalData.currentPlayerMotoID] + 1;
		if(level > 6)
		{
			level = 6;
		}
		float maxSpeedValue = MotoData.getMaxValue(9,0);
		float currentSpeedValue = MotoData.getCurrentMotoValue(GlobalData.currentPlayerMotoID,0,GameData.motoLevel[GlobalData.currentPlayerMotoID]);
		float speedLevelUpValue = MotoData.getCurrentMotoValue(GlobalData.currentPlayerMotoID,0,level) / maxSpeedValue;
		float currentSpeed = currentSpeedValue / maxSpeedValue;
		progressBarSpeed.value = currentSpeed;
		progressBarSpeedLevelUp.value = speedLevelUpValue;
		
		float maxSpeedTimeValue = MotoData.getBaseValue(GlobalData.currentPlayerMotoID,1);
		float currentSpeedTimeValue = MotoData.getCurrentMotoValue(GlobalData.currentPlayerMotoID,1,GameData.motoLevel[GlobalData.currentPlayerMotoID]);
		float speedTimeLevelUpValue = MotoData.getCurrentMotoValue(GlobalData.currentPlayerMotoID,1,level);
		float max1 = MotoData.getMaxValue(9,1);
		// For stats 1 and 3 the bar grows as the value falls below the motorcycle's base. With
		// base 10, current 8 and max 4 the bar reads (10 - 8 + 4) / 10 = 0.6.
		float currSpeedTime = (maxSpeedTimeValue - currentSpeedTimeValue + max1) / maxSpeedTimeValue;
		
		float speedTimeNextLevel = (maxSpeedTimeValue - speedTimeLevelUpValue + max1) / maxSpeedTimeValue;
		progressBarSpeedTime.value = currSpeedTime;
		progressBarSpeedTimeLevelUp.value = speedTimeNextLevel;
		
		float maxBrakeValue = MotoData.getBaseValue(GlobalData.currentPlayerMotoID,3);
		float currentBrakeValue = MotoData.getCurrentMotoValue(GlobalData.currentPlayerMotoID,3,GameData.motoLevel[GlobalData.currentPlayerMotoID]);
		float brakeNextLevel = MotoData.getCurrentMotoValue(GlobalData.currentPlayerMotoID,3,level);
		float max3 = MotoData.getMaxValue(9,3);
		float brakeDis = (maxBrakeValue - currentBrakeValue + max3) / maxBrakeValue;
		
		float brakeDisNextLevel = (maxBrakeValue - brakeNextLevel + max3) / maxBrakeValue;
		progressBarBrakeDis.value = brakeDis;
		progressBarBrakeDisLevelUp.value = brakeDisNextLevel;
		
		// Shown speed is the stored value times 1.5, so 100 displays as 150km/h.
		speedValue.text = (currentSpeedValue * 1.5f).ToString("0") + "km/h";
		speedTimeValue.text = currentSpeedTimeValue.ToString("0.0") + "s";
		brakeDisValue.text = currentBrakeValue.ToString("0") + "m";
	}
	
	/// <summary>
	/// Lays out the screen for the selected motorcycle. An owned one shows start and level pips
	/// plus one of: upgrade, or a countdown with finish, or nothing at level 6. An unowned one
	/// shows the locks and its price.
	/// </summary>
	private void refreshUI()
	{
		motoName.text = motoNameStr[GlobalData.currentPlayerMotoID];
		hintUnlockQuick.SetActiveRecursively(false);
		if(GameData.isMotoBuy[GlobalData.currentPlayerMotoID])
		{
			hintUpgradePrevious.SetActiveRecursively(false);
			
			unlockObj.SetActiveRecursively(false);
			
			motoBack.SetActiveRecursively(true);
			
			btBuy.gameObject.SetActiveRecursively(false);
			btStart.gameObject.SetActiveRecursively(true);
			showLevels.SetActive(true);
			for(int i = 0;i < showLevelItem.Length;i++)
			{
				// Level 3 lights pips 0 and 1; level 1 lights none.
				showLevelItem[i].SetActiveRecursively(i < (GameData.motoLevel[GlobalData.currentPlayerMotoID]-1));
			}
			if(GameData.motoLevel[GlobalData.currentPlayerMotoID] >= 6)
			{
				btUpgrade.gameObject.SetActiveRecursively(false);
			    btFinish.gameObject.SetActiveRecursively(false);
			    upgradeTime.gameObject.SetActiveRecursively(false);
				
				upgradeGlare.SetActiveRecursively(false);
			}
			else if(GameData.isMotoUpgrade[GlobalData.currentPlayerMotoID])
			{
				btUpgrade.gameObject.SetActiveRecursively(false);
				upgradeTime.gameObject.SetActiveRecursively(true);
				btFinish.gameObject.SetActiveRecursively(true);
				
				upgradeGlare.SetActiveRecursively(true);
			}
			else
			{
				btUpgrade.gameObject.SetActiveRecursively(true);
				upgradeTime.gameObject.SetActiveRecursively(false);
				btFinish.gameObject.SetActiveRecursively(false);
			    motoUpgradeCost = MotoData.getUpGradePrice(GlobalData.currentPlayerMotoID,GameData.motoLevel[GlobalData.currentPlayerMotoID] + 1);
			    motoUpgradeCostTXT.text = motoUpgradeCost.ToString();
				
				upgradeGlare.SetActiveRecursively(false);
			}
			
			// Start also requires the selected colour to be owned.
			if(GameData.isMotoColorBuy[GlobalData.currentColorIndex])
	    	{
	    		btStart.isEnabled = true;
	    	}
	    	else
	    	{
	    		btStart.isEnabled = false;
	    	}
		}
		else
		{
			// Stopping the lock animations and restoring positions, rotations and alpha undoes a
			// finished unlock, so the next unowned motorcycle shows closed locks.
			if(unlock1.animation.isPlaying)
			{
				unlock1.animation.Stop();
			}
			if(unlock2.animation.isPlaying)
			{
				unlock2.animation.Stop();
			}
			
			upgradeGlare.SetActiveRecursively(false);
			
			unlockObj.SetActiveRecursively(true);
			
			unlock1.transform.localPosition = lock1OriginPos;
			unlock2.transform.localPosition = lock2OriginPos;
			unlock1.transform.localEulerAngles = Vector3.zero;
			unlock2.transform.localEulerAngles = Vector3.zero;
			
			unlock1Sprite.alpha = 1;
			unlock2Sprite.alpha = 1;
			
			motoBack.SetActiveRecursively(false);
			
			unlockGlare.gameObject.SetActiveRecursively(false);
			
			// Cached here for buyMoto to charge.
			motoBuyCost = motoValue[GlobalData.currentPlayerMotoID];
			
			btStart.gameObject.SetActiveRecursively(false);
			btUpgrade.gameObject.SetActiveRecursively(false);
			btFinish.gameObject.SetActiveRecursively(false);
			btBuy.gameObject.SetActiveRecursively(true);
			motoBuyValue.text = motoBuyCost.ToString();
			showLevels.SetActiveRecursively(false);
			upgradeTime.gameObject.SetActiveRecursively(false);
			// Buying needs the previous motorcycle at level 6; until then the hint shows and the
			// buy button is disabled.
			if(GlobalData.currentPlayerMotoID > 0 && GameData.motoLevel[(GlobalData.currentPlayerMotoID - 1)] < 6)
			{
				hintUpgradePrevious.SetActiveRecursively(true);
				btBuy.isEnabled = false;
			}
			else
			{
				hintUpgradePrevious.SetActiveRecursively(false);
				btBuy.isEnabled = true;
			}
		}
	}
	
	/// <summary>
	/// Attaches the screen under the main menu, selects the saved motorcycle, snaps the highlight
	/// to it without sliding, and redraws. It then starts the first pending tutorial step, checking
	/// flags 2, 4, 5 and 6 in that order.
	/// </summary>
	public void show()
	{
		transform.parent = UIControlInMainMenu.instance.transform;
		normaliseScale();
		
		GlobalData.currentPlayerMotoID = GameData.currentPlayerMoto;
		MotoShowManager.instance.showMoto(GlobalData.currentPlayerMotoID);
		highLight.transform.position = shadow[GlobalData.currentPlayerMotoID].position;
		refreshMotoAttribute();
		refreshArrowUI();
		refreshUI();
		
		if(!GameData.hasPassTutorial[2]){
		TurtorialManager.instance.onHintStart();}
		else if(!GameData.hasPassTutorial[4])
		{
			TurtorialManager.instance.onHintUpgrade();
		}
		else if(!GameData.hasPassTutorial[5])
		{
			hintNextMoto();
		}
		else if(!GameData.hasPassTutorial[6])
		{
			hintBuySecondMoto();
		}
        btfreegold.gameObject.SetActive(true);
	}
	
	private void FreeGoldEvent(GameObject btn)
	{
        CytarenSdk.ShowVideoAd(WatchVideoSuccess);
	}


    /// <summary>
    /// Callback handed to the video ad call; grants 5 gold and 500 money and updates the shared
    /// money display when it exists.
    /// </summary>
    private void WatchVideoSuccess()
    {
        GameData.currentGold += 5;
        GameData.currentMoney += 500;
        GameData.setMoney(GameData.currentMoney);
        GameData.setGold(GameData.currentGold);

        if (UIPublic.instance != null)
        {
            UIPublic.instance.refreshMoneyAndGold();
        }
    }

	/// <summary>
	/// Saves the selected motorcycle as current before loading the Racing scene, after an
	/// interstitial is shown.
	/// </summary>
	private void startGame(GameObject obj)
	{
        CytarenSdk.Instance.ShowInterstitial();
		AudioController.instance.play(AudioType.Button_Press);
	
		GameData.setCurrentPlayerMotoID(GlobalData.currentPlayerMotoID);
	    GameData.saveData();
	
	    TurtorialManager.instance.onButtonClick();
		
		Loading.loadLevel("Racing");
	}
	
	void Update()
	{
		if(isBuyMoto)
		{
			// Fill grows by unlockFillAmountChangeSpeed per second; once full, the lock animations
			// play and completeBuy runs 0.5 s later.
			unlockGlare.fillAmount += Time.deltaTime * unlockFillAmountChangeSpeed;
			if(unlockGlare.fillAmount >= 1)
			{
				isBuyMoto = false;
				unlock1.animation.Play("lock1Move");
				unlock2.animation.Play("lock2Move");
				Invoke("completeBuy",0.5f);
			}
		}
		// Counts down an upgrade started by upgrade, measured from the start time stored for this
		// motorcycle.
		if(GameData.isMotoUpgrade[GlobalData.currentPlayerMotoID])
		{
		    long motoUpTime = MotoData.getUpGradeTime(GlobalData.currentPlayerMotoID,GameData.motoLevel[GlobalData.currentPlayerMotoID] + 1);
		    long timeLeft = Timer.instance.GetTimeLeft(motoUpTime,GameData.startUpgradeTime[GlobalData.currentPlayerMotoID]);
		    // When time is up, the level rises and the flag clears. The rest of this frame still
		    // runs with timeLeft 0, showing 00:00:00 and cost 0.
		    if(timeLeft <= 0)
		    {
			    timeLeft = 0;
			    GameData.motoLevel[GlobalData.currentPlayerMotoID] ++;
			    GameData.setMotoLevel(GlobalData.currentPlayerMotoID,GameData.motoLevel[GlobalData.currentPlayerMotoID]);
		
			    GameData.isMotoUpgrade[GlobalData.currentPlayerMotoID] = false;
			    GameData.setIsMotoUpgrade(GlobalData.currentPlayerMotoID,false);
				refreshMotoAttribute();
				refreshUI();
				
				hintNextMoto();
		    }
		
		    // Example: 3725 s gives 1 hour with 125 s left, which is 2 minutes and 5 seconds,
		    // shown as 01:02:05.
		    int hour = (int)(timeLeft / 3600);
		    int remainSeconds = (int)timeLeft - (hour * 3600);
		    int minute = remainSeconds / 60;
		    int second = remainSeconds % 60;
		
		    upgradeTime.text = hour.ToString("00")+ ":" + minute.ToString("00") +":" + second.ToString("00");
		
		    // Ceiling division: 45 s at 20 s per gold gives 2 with remainder 5, so the cost is 3
		    // gold.
		    motoFinishUpCost = (int)timeLeft / timeValuePerGold;
		    if((int)timeLeft % timeValuePerGold != 0)
		    {
		        motoFinishUpCost ++;
		    }
		
		    finishCostTXT.text = motoFinishUpCost.ToString();
		}
		
		if(isChangingMoto)
		{
			// t grows by highLightMoveSpeed per second; Vector3.Lerp clamps t, so overshooting 1
			// lands exactly on the target.
			t += highLightMoveSpeed * Time.deltaTime;
		    highLight.position = Vector3.Lerp(fromPos, targetPos, t);

		    if (t >= 1.0f) {
		        isChangingMoto = false;
		    }
		}
	    
	}
	
	/// <summary>
	/// Spends motoUpgradeCost money to start a timed upgrade for a selected motorcycle below level
	/// 6; the level itself rises later in Update or finishUpgrade. Total upgrades set achievement
	/// 7, with 5, 10, 20, 40 and 50 reaching tiers 0 to 4.
	/// </summary>
	private void upgrade(GameObject obj)
	{
		AudioController.instance.play(AudioType.Button_Press);
		TurtorialManager.instance.onButtonClick();
	    if(GameData.motoLevel[GlobalData.currentPlayerMotoID] < 6)
	    {
		    if(GameData.currentMoney >= motoUpgradeCost){
		    GameData.currentMoney -= motoUpgradeCost;
		    GameData.setMoney(GameData.currentMoney);
	
		    GameData.isMotoUpgrade[GlobalData.currentPlayerMotoID] = true;
		    GameData.setIsMotoUpgrade(GlobalData.currentPlayerMotoID,GameData.isMotoUpgrade[GlobalData.currentPlayerMotoID]);
		    // Timestamp that the countdown in Update measures against.
		    GameData.startUpgradeTime[GlobalData.currentPlayerMotoID] = Timer.instance.StartCountTime();
		    GameData.setStartUpgradeTime(GlobalData.currentPlayerMotoID,GameData.startUpgradeTime[GlobalData.currentPlayerMotoID]);
			GameData.upgradeNum ++;
			GameData.setUpgradeNum(GameData.upgradeNum);
			
			if(GameData.upgradeNum >= 50)
			{
				GameData.canGetAchievementIndex[7] = 4;
			}else if(GameData.upgradeNum >= 40){
	    		GameData.canGetAchievementIndex[7] = 3;
			}else if(GameData.upgradeNum >= 20){
	    		GameData.canGetAchievementIndex[7] = 2;
			}else if(GameData.upgradeNum >= 10){
	    		GameData.canGetAchievementIndex[7] = 1;
			}else if(GameData.upgradeNum >= 5){
	    		GameData.canGetAchievementIndex[7] = 0;
			}
			GameData.setCanGetAchievementIndex(7,GameData.canGetAchievementIndex[7]);
			GameData.saveData();
			
		    refreshUI();
			
			refreshMotoAttribute();
			UIPublic.instance.refreshMoneyAndGold();
		    }else{
			ValvirelSDK.showToast("Money is not enough!");
		    }
    	}
	}
}
