/*
 * Builds the end-of-race results screen, records the race outcome in the saved game data, and lets
 * the player retry or move on. show() drives it all in a fixed order: it reparents and rescales
 * the panel, estimates times for unfinished top-three riders, fills in the player's rank, cup and
 * reward, updates the top three and the level leaderboard, and updates the play-time and
 * race-count achievements. Reward, time and distance then count up in Update from 0.5 s to 1.5 s
 * after show. The buttons stay disabled until completeChangeNumValue sets the final values.
 * Progress is saved through GameData setters and saveData as it goes, and nextRace saves
 * everything before it leaves.
 */
using UnityEngine;

public class UIComplete : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null whenever no results panel exists.
	/// </summary>
	public static UIComplete instance;	

	//ui button
	public UIButton btRetry;
	public UIButton btNextRace;
	
	//ui text
	public UILabel currentPlayerRank;

	//reward	
	public GameObject cup;
	public GameObject goldCup;
	public GameObject silverCup;
	public GameObject bronzeCup;
	public GameObject loseIcon;
	
	public UILabel moneyValue;
	public UILabel goldValue;
	
	public UILabel distanceValue;
	public UILabel timeValue;
	public UILabel rewardMoney;
	public GameObject rewardMoneyObj;
	
	public UILabel[] rankPlayerName = new UILabel[3];
	public UILabel[] rankPlayerScrore = new UILabel[3];
	public UITexture[] rankPlayerFlag = new UITexture[3];
	/// <summary>
	/// Divisor that turns a rider's remaining waypoint path length into extra seconds in
	/// calculateScore; with the default 30, a 300-unit gap adds 10 s.
	/// </summary>
	public float aiGetTerminalSpeed=30;
	
	public UILabel trackName;
	public UILabel playMethod;
	
	/// <summary>
	/// Indexed directly by GlobalData.currentTrackID, so track IDs must be 0 to 4.
	/// </summary>
	string[] trackNameStr = new string[]{"Dubai","Mountain","Indonesia","Germany","Brazil"};
	
	public Vector3 successParticleLocalPos;
	public Vector3 successParticleLocalAngle;
	
	/// <summary>
	/// Indexed by finishing rank minus one, so slot 0 holds the winner's time or distance.
	/// </summary>
	float[] top3Time = new float[3];
	float[] top3Dis = new float[3];
	
	/// <summary>
	/// Turned on by startChangeNumValue; from then on Update animates the reward, time and distance
	/// labels.
	/// </summary>
	bool isChangeNumValue = false;
	int tempMoney = 0;
	float tempDis = 0;
	float tempTime = 0;
	/// <summary>
	/// Reward computed in showPlayerScore; it is added to the saved money right away and is only
	/// shown with an animation.
	/// </summary>
	int wantedRewardMoney = 0;
	
	void Awake()
	{
		instance = this;
		
		// Both buttons are wired once here; show disables them until the count-up animation ends.
		UIEventListener.Get (btRetry.gameObject).onClick=retry;
		UIEventListener.Get (btNextRace.gameObject).onClick=nextRace;
	}
	
	/// <summary>
	/// Saves all data first, then leaves to the quick-start flow or the career screen, depending on
	/// the current race type.
	/// </summary>
	void nextRace(GameObject obj)
	{
		AudioController.instance.play (AudioType.Button_Press);
		GameData.saveAllData();
		if(GlobalData.currentRaceType==RaceType.QuickStart)
		{
			GameController.instance.setState (GameState.QuickStart);
		}
		else
		{
			GameController.instance.setState (GameState.CareerUI);
		}
		GameFuncShow.Instance.FuncShowLogic();
	}

	/// <summary>
	/// Returns to bike selection for the same race.
	/// </summary>
	void retry(GameObject obj)
	{
		AudioController.instance.play (AudioType.Button_Press);
		GameController.instance.setState (GameState.SelectMoto);
	}
	
	void OnDestroy()
	{
		instance=null;
	}
	
	//======================================================
	
	public void show () 
	{			
		// Reparenting under the in-play UI can change inherited scale, so normaliseScale runs
		// right after it.
		this.transform.parent=UIControlInPlay.instance.transform;
		normaliseScale ();
		// Must run before showTop3, because it adds estimated time to top-three riders who have
		// not finished and showTop3 reads those times.
		calculateScore ();		
		
		//ouput
		showPlayerScore ();
		showTop3 ();
		showPublicTitle ();
		showTrackAndMehtod ();
		countGameLength ();
		countCompleteRaceNum ();
		
		//other
		Platform.showFeatureView ();
		GameController.endCount++;		
		// Set true here so that completeChangeNumValue later re-enables the buttons.
		GameData.hasRate = true;
		
		disableControl ();
		// Buttons stay off for 0.5 s of delay plus the 1 s count-up; completeChangeNumValue turns
		// them back on.
		this.Invoke ("startChangeNumValue",0.5f);
		
		CytarenSdk.Instance.ShowInterstitial();
		GameFuncShow.Instance.GameShowUpdate();
	}
	
	/// <summary>
	/// Destroying this object also removes the win particle, which loadParticle parents under it.
	/// </summary>
	public void hide()
	{
		Platform.hideFeatureView ();
		GameObject.Destroy (this.gameObject);
	}
	
	/// <summary>
	/// Spawns the win particle only on devices flagged as good, placed at the configured local
	/// position and angle.
	/// </summary>
	void loadParticle()
	{
		if(GlobalData.isGoodDevice)
		{
			GameObject particle = (GameObject)GameObject.Instantiate(Resources.Load("gameResources/Particle_win")); 
			particle.transform.parent=this.transform; 
			particle.transform.localPosition = successParticleLocalPos;
			particle.transform.localEulerAngles = successParticleLocalAngle;
			particle.transform.localScale = Vector3.zero;
		}
		GameFuncShow.Instance.FuncShowLogic();
	}
	
	void showPlayerScore()
	{
		cup.SetActiveRecursively (false);
		loseIcon.SetActiveRecursively(false);
		// rankString is indexed by rank minus one, so rank 1 reads entry 0.
		currentPlayerRank.text = GlobalData.rankString[GameController.instance.getMotoRank (GameController.instance.playerLoadID)-1];
		
		//title info
		if(GlobalData.currentRaceType==RaceType.Normal)
		{
			if(!GameController.instance.isFailed)
			{
				if(GameController.instance.getMotoRank (GameController.instance.playerLoadID)==3)
				{
					loadParticle();
					bronzeCup.SetActiveRecursively (true);
					// levelRank stores the best rank reached on each level. A cup counter goes up
					// only when this rank beats that stored best, so repeating a bronze finish on
					// a level counts once.
					if(GameData.levelRank[GlobalData.currentLevel.levelID-1]>3)
					{
						GameData.bronzeCupNum += 1;
						GameData.setBronzeCupNum(GameData.bronzeCupNum);
					}
				}
				else if(GameController.instance.getMotoRank (GameController.instance.playerLoadID)==2)
				{
					loadParticle();
					silverCup.SetActiveRecursively (true);
					if(GameData.levelRank[GlobalData.currentLevel.levelID-1]>2)
					{
						GameData.silverCupNum += 1;
						GameData.setSilverCupNum(GameData.silverCupNum);
					}
				}
				else if(GameController.instance.getMotoRank (GameController.instance.playerLoadID)==1)
				{
					loadParticle();
					goldCup.SetActiveRecursively (true);
					if(GameData.levelRank[GlobalData.currentLevel.levelID-1]>1)
					{
						GameData.goldCupNum += 1;
						GameData.setGoldCupNum(GameData.goldCupNum);
					}
				}
				else
				{
					loseIcon.SetActiveRecursively (true);
				}
			}
			else
			{
				loseIcon.SetActiveRecursively (true);
				if(GlobalData.currentPlayMethod == PlayMethod.KnockOut && GameController.instance.getMotoRank (GameController.instance.playerLoadID) <= 3)
				{
					loseIcon.SetActiveRecursively (false);
					if(GameController.instance.getMotoRank (GameController.instance.playerLoadID)==3)
					{
						bronzeCup.SetActiveRecursively (true);
						if(GameData.levelRank[GlobalData.currentLevel.levelID-1]>3)
						{
							GameData.bronzeCupNum += 1;
							GameData.setBronzeCupNum(GameData.bronzeCupNum);
						}
					}
					else if(GameController.instance.getMotoRank (GameController.instance.playerLoadID)==2)
					{
						silverCup.SetActiveRecursively (true);
						if(GameData.levelRank[GlobalData.currentLevel.levelID-1]>2)
						{
							GameData.silverCupNum += 1;
							GameData.setSilverCupNum(GameData.silverCupNum);
						}
					}
					else if(GameController.instance.getMotoRank (GameController.instance.playerLoadID)==1)
					{
						goldCup.SetActiveRecursively (true);
						if(GameData.levelRank[GlobalData.currentLevel.levelID-1]>1)
						{
							GameData.goldCupNum += 1;
							GameData.setGoldCupNum(GameData.goldCupNum);
						}
					}
				}
			}
			
			//save player rank
			if(GameData.levelRank[GlobalData.currentLevel.levelID-1]>GameController.instance.getMotoRank (GameController.instance.playerLoadID))
			{
				GameData.levelRank[GlobalData.currentLevel.levelID-1] = GameController.instance.getMotoRank (GameController.instance.playerLoadID);
				GameData.setLevelRank(GlobalData.currentLevel.levelID,GameData.levelRank[GlobalData.currentLevel.levelID-1]);
			}
			
			//unlock next level
			if(!GameController.instance.isFailed)
			{
				if(GameData.levelRank[GlobalData.currentLevel.levelID-1]<=3)
				{
					// Level 40 has no next level to unlock.
					if(GlobalData.currentLevel.levelID<40)
					{
						// isLevelUnlock is zero-based, so index levelID is the next level, while
						// setIsLevelUnlock takes the one-based number levelID+1. The success flag
						// is raised only on the first unlock.
						if(!GameData.isLevelUnlock[GlobalData.currentLevel.levelID])
						{
							GlobalData.unlockNextLevelSuccess = true;
						}
						GameData.isLevelUnlock[GlobalData.currentLevel.levelID] = true;
						GameData.setIsLevelUnlock(GlobalData.currentLevel.levelID+1,true);
					}
				}
			}
			else
			{				
				if(GlobalData.currentPlayMethod == PlayMethod.KnockOut)
				{
					if(GameData.levelRank[GlobalData.currentLevel.levelID-1]<=3)
					{
						if(GlobalData.currentLevel.levelID<40)
						{
							if(!GameData.isLevelUnlock[GlobalData.currentLevel.levelID])
							{
								GlobalData.unlockNextLevelSuccess = true;
							}
							GameData.isLevelUnlock[GlobalData.currentLevel.levelID] = true;
							GameData.setIsLevelUnlock(GlobalData.currentLevel.levelID+1,true);
						}
					}
				}
			}
			
			//reward money
			wantedRewardMoney = (int)(GlobalData.currentLevel.rewardMoney*GlobalData.rewardRatioWithRank[GameController.instance.getMotoRank (GameController.instance.playerLoadID)-1]);
			rewardMoney.text = "0";
			GameData.currentMoney += wantedRewardMoney;
			GameData.setMoney(GameData.currentMoney);
			GameData.raceGetMoney += wantedRewardMoney;
			GameData.setRaceGetMoney(GameData.raceGetMoney);
			
			//achievement
			if(GameData.raceGetMoney >= 1000000)
			{
				GameData.canGetAchievementIndex[4] = 4;
			}
			else if(GameData.raceGetMoney >= 500000)
			{
				GameData.canGetAchievementIndex[4] = 3;
			}
			else if(GameData.raceGetMoney >= 100000)
			{
				GameData.canGetAchievementIndex[4] = 2;
			}
			else if(GameData.raceGetMoney >= 50000)
			{
				GameData.canGetAchievementIndex[4] = 1;
			}
			else if(GameData.raceGetMoney >= 10000)
			{
				GameData.canGetAchievementIndex[4] = 0;
			}
			GameData.setCanGetAchievementIndex(4,GameData.canGetAchievementIndex[4]);
		}
		
		//reset info
		distanceValue.text = "0m";
		
		timeValue.text = "00:00:00";
		
		if(GlobalData.currentRaceType==RaceType.QuickStart)
		{
			// Quick-start races earn no reward, so the reward row is hidden.
			rewardMoneyObj.SetActiveRecursively (false);
		}
		
		GameData.saveData();
		GameFuncShow.Instance.FuncShowLogic();
	}
	
	void showPublicTitle()
	{
		moneyValue.text = GameData.currentMoney.ToString();
		goldValue.text = GameData.currentGold.ToString();
	}
	
	void showTop3()
	{
		// Checks all six riders by load index. The ones ranked 1 to 3 fill the display slot for
		// their rank minus one.
		for(int i=0;i<6;i++)
		{			
			if(GameController.instance.getMotoRank (i) <= 3)
			{
				rankPlayerName[GameController.instance.getMotoRank (i)-1].text=SceneLoader.aiInfo[i].name;
				rankPlayerFlag[GameController.instance.getMotoRank (i)-1].mainTexture = Resources.Load("UITexture/"+BikerData.countryFlagName[SceneLoader.aiInfo[i].countryID]) as Texture;
				
				//highlight player name
				if(i==GameController.instance.playerLoadID)
				{
					rankPlayerFlag[GameController.instance.getMotoRank (i)-1].gameObject.SetActiveRecursively (false);
					rankPlayerName[GameController.instance.getMotoRank (i)-1].color = new Color(1,1,0,1);
				}
				else
				{
					rankPlayerName[GameController.instance.getMotoRank (i)-1].color = new Color(1,1,1,1);
				}
				
				//output
				if(GlobalData.currentPlayMethod == PlayMethod.TimeTrail || GlobalData.currentPlayMethod == PlayMethod.KnockOut)
				{
					top3Dis[GameController.instance.getMotoRank (i)-1] = GameController.instance.motoCtrl[i].distance;
				}
				else
				{
					top3Time[GameController.instance.getMotoRank (i)-1] = GameController.instance.motoCtrl[i].hasPassedTime;
				}
			}
			
		}
		
		//top 3 having same time/dis
		for(int i=0;i<3;i++)
		{
			for(int j=i+1;j<3;j++)
			{
				if(top3Dis[i] < top3Dis[j])
				{
					top3Dis[i] = top3Dis[j]+66;
				}
				if(top3Time[i] > top3Time[j])
				{
					top3Time[j] = top3Time[i] +6;
				}
			}
		}
		
		//top 3 update result
		for(int k=0;k<3;k++)
		{
			if(GlobalData.currentPlayMethod == PlayMethod.TimeTrail || GlobalData.currentPlayMethod == PlayMethod.KnockOut)
			{
				// Leaderboard entries are stored as "kind,name,score", where kind is "d" for
				// distance or "t" for time. A third field of "N/A" marks an empty slot.
				rankPlayerScrore[k].text = top3Dis[k].ToString("0");
				//record score in save data
				if(GlobalData.currentRaceType == RaceType.Normal)
				{
					for(int i=0;i<3;i++)
					{
						// Walks the saved slots from best to worst. If slot i is empty, this run's
						// k-th place goes into slot k. Otherwise a better score pushes the lower
						// entries down one place and takes slot i.
						string[] tempStr = GameData.levelTop3ScoreAndName[GlobalData.currentLevel.levelID-1,i].Split(',');				
						if(tempStr[2].CompareTo("N/A")==0)
						{
							GameData.levelTop3ScoreAndName[GlobalData.currentLevel.levelID-1,k] = "d,"+rankPlayerName[k].text+","+top3Dis[k].ToString("0");
							GameData.setLevelTopNameAndScore (GlobalData.currentLevel.levelID,k+1,GameData.levelTop3ScoreAndName[GlobalData.currentLevel.levelID-1,k]);
							break;
						}
						else
						{		
						
							float tempDis = float.Parse(tempStr[2]);
							// For distance, a larger value ranks higher.
							if(top3Dis[k] > tempDis)
							{//update and reorganize the top 3
								for(int l=2;l>i;l--)
								{
									if(tempStr[2].CompareTo("N/A")!=0)
									{
										GameData.levelTop3ScoreAndName[GlobalData.currentLevel.levelID-1,l] = GameData.levelTop3ScoreAndName[GlobalData.currentLevel.levelID-1,l-1];
										GameData.setLevelTopNameAndScore (GlobalData.currentLevel.levelID,l+1,GameData.levelTop3ScoreAndName[GlobalData.currentLevel.levelID-1,l-1+1]);
									}
								}
								
								GameData.levelTop3ScoreAndName[GlobalData.currentLevel.levelID-1,i] = "d,"+rankPlayerName[k].text+","+top3Dis[k].ToString("0");
								GameData.setLevelTopNameAndScore (GlobalData.currentLevel.levelID,i+1,GameData.levelTop3ScoreAndName[GlobalData.currentLevel.levelID-1,i]);
								break;
							}
						}
					}
				}
			}
			else
			{
				float temp = top3Time[k];
				// Example: 3725.4 s gives hour 1, remainSeconds 125, minute 2 and seconds 5, shown
				// as "01:02:05".
				int hour = (int)(temp/3600.0f);
				int remainSeconds = (int)temp- hour*3600;
				int minute = remainSeconds/60;
				int seconds = remainSeconds%60;
				rankPlayerScrore[k].text = hour.ToString("00")+":"+minute.ToString("00")+":"+seconds.ToString("00");															
				//record score in save data
				if(GlobalData.currentRaceType == RaceType.Normal)
				{
					for(int i=0;i<3;i++)
					{
						string[] tempStr = GameData.levelTop3ScoreAndName[GlobalData.currentLevel.levelID-1,i].Split(',');
						if(tempStr[2].CompareTo("N/A")==0)
						{
							GameData.levelTop3ScoreAndName[GlobalData.currentLevel.levelID-1,k] = "t,"+rankPlayerName[k].text+","+top3Time[k].ToString("0");
							GameData.setLevelTopNameAndScore (GlobalData.currentLevel.levelID,k+1,GameData.levelTop3ScoreAndName[GlobalData.currentLevel.levelID-1,k]);
							break;
						}
						else
						{			
							float tempTime = float.Parse(tempStr[2]);
							// For time, a smaller value ranks higher, which is the opposite of the
							// distance branch.
							if(top3Time[k] < tempTime)
							{//update and reorganize the top 3
								for(int l=2;l>i;l--)
								{
									if(tempStr[2].CompareTo("N/A")!=0)
									{
										GameData.levelTop3ScoreAndName[GlobalData.currentLevel.levelID-1,l] = GameData.levelTop3ScoreAndName[GlobalData.currentLevel.levelID-1,l-1];
										GameData.setLevelTopNameAndScore (GlobalData.currentLevel.levelID,l+1,GameData.levelTop3ScoreAndName[GlobalData.currentLevel.levelID-1,l-1+1]);
									}
								}
								
								GameData.levelTop3ScoreAndName[GlobalData.currentLevel.levelID-1,i] = "t,"+rankPlayerName[k].text+","+top3Time[k].ToString("0");
								GameData.setLevelTopNameAndScore (GlobalData.currentLevel.levelID,i+1,GameData.levelTop3ScoreAndName[GlobalData.currentLevel.levelID-1,i]);
								break;
							}
						}
					}
				}
			}
		}
		GameFuncShow.Instance.FuncShowLogic();
	}
	
	void showTrackAndMehtod()
	{
		trackName.text = trackNameStr[GlobalData.currentTrackID];
		// The label shows the enum member's name.
		playMethod.text = GlobalData.currentPlayMethod+"";
	}
	
	/// <summary>
	/// Only normal races get the adjustment. Each top-three rider who has not finished all laps
	/// gets the length from their current target waypoint to the last waypoint, divided by
	/// aiGetTerminalSpeed, added to their time.
	/// </summary>
	void calculateScore()
	{
		if(GlobalData.currentPlayMethod==PlayMethod.Normal)
		{
			for(int i=0;i<6;i++)
			{
				if(GameController.instance.getMotoRank (i) <= 3)
				{
					if(GameController.instance.motoCtrl[i].hasPassedLaps<GlobalData.laps)
					{
						//adjust rider time
						float leftDis = 0;
						// Adds the lengths of the segments between waypoints from the current
						// target to the end of the path; if the cursor is already at the last
						// point, nothing is added.
						for(int j = GameController.instance.motoCtrl[i].currentTargetCursor ; j<GameController.instance.motoCtrl[i].wayPointsCount-1 ; j++) 
						{							
							leftDis+=Vector3.Distance(GameController.instance.motoCtrl[i].mWayPoints[j],GameController.instance.motoCtrl[i].mWayPoints[j+1]);
						}	
						GameController.instance.motoCtrl[i].hasPassedTime += leftDis/aiGetTerminalSpeed;
					}
				}
			}
		}
		GameFuncShow.Instance.FuncShowLogic();	
	}
	
	void startChangeNumValue()
	{		
		isChangeNumValue= true;
		// completeChangeNumValue fires one second later and writes the exact final values over
		// whatever the count-up has reached.
		this.Invoke("completeChangeNumValue",1.0f);
	}
	
	void Update()
	{
		if(isChangeNumValue)
		{
			// Adding deltaTime times the target each frame reaches the target in about one second.
			// Example: a target of 500 at 0.02 s per frame adds 10 per frame. The int cast drops
			// fractions, so a small target can stay behind until the final snap.
			tempMoney+=(int)(Time.deltaTime*wantedRewardMoney);
			if(tempMoney > wantedRewardMoney)
			{
				tempMoney = wantedRewardMoney;
			}
			rewardMoney.text = tempMoney.ToString();
			
			// Time and distance use the same idea with the player's own values and are capped so
			// they never pass them.
			tempTime+=Time.deltaTime*GameController.instance.motoCtrl[GameController.instance.playerLoadID].hasPassedTime;
			if(tempTime > GameController.instance.motoCtrl[GameController.instance.playerLoadID].hasPassedTime)
			{
				tempTime = GameController.instance.motoCtrl[GameController.instance.playerLoadID].hasPassedTime;
			}			
			int hour = (int)(tempTime/3600.0f);
			int remainSeconds = (int)tempTime- hour*3600;
			int minute = remainSeconds/60;
			int seconds = remainSeconds%60;
			timeValue.text = hour.ToString("00")+":"+minute.ToString("00")+":"+seconds.ToString("00");
			
			tempDis+=Time.deltaTime*GameController.instance.motoCtrl[GameController.instance.playerLoadID].distance;
			if(tempDis > GameController.instance.motoCtrl[GameController.instance.playerLoadID].distance)
			{
				tempDis = GameController.instance.motoCtrl[GameController.instance.playerLoadID].distance;
			}
			distanceValue.text = tempDis.ToString ("0")+"m";
			
		}
		GameFuncShow.Instance.FuncShowLogic();		
	}
	
	void normaliseScale()
	{
		// The result includes this object's own transform, so the panel root is reset to unit
		// scale along with every child.
		Transform[] child = transform.GetComponentsInChildren<Transform>();
		for(int i=0;i<child.Length;i++)
		{
			child[i].localScale = Vector3.one;
		}
		GameFuncShow.Instance.FuncShowLogic();
	}
	
	void completeChangeNumValue()
	{
		rewardMoney.text = wantedRewardMoney.ToString ();
		distanceValue.text = GameController.instance.motoCtrl[GameController.instance.playerLoadID].distance.ToString("0")+"m";
		
		//get time
		float temp = GameController.instance.motoCtrl[GameController.instance.playerLoadID].hasPassedTime;
		int hour = (int)(temp/3600.0f);
		int remainSeconds = (int)temp- hour*3600;
		int minute = remainSeconds/60;
		int seconds = remainSeconds%60;
		timeValue.text = hour.ToString("00")+":"+minute.ToString("00")+":"+seconds.ToString("00");
		
		// show sets hasRate to true before this runs, so in that flow the buttons are re-enabled
		// here.
		if(GameData.hasRate)			
		{
			enableControl ();
		}
		
		GameFuncShow.Instance.FuncShowLogic();		
	}
	
	/// <summary>
	/// Counts every completed race, quick start included, and raises the race-count achievement
	/// tier: 3 races reach tier 0 and 100 reach tier 4.
	/// </summary>
	void countCompleteRaceNum()
	{
		GameData.completeRaceNum += 1;
		GameData.setCompleteRaceNum(GameData.completeRaceNum);
		
		//give out achievement
		if(GameData.completeRaceNum>=100)
		{
			GameData.canGetAchievementIndex[3]=4;
		}
		else if(GameData.completeRaceNum>=50)
		{
			GameData.canGetAchievementIndex[3]=3;
		}
		else if(GameData.completeRaceNum>=20)
		{
			GameData.canGetAchievementIndex[3]=2;
		}
		else if(GameData.completeRaceNum>=10)
		{
			GameData.canGetAchievementIndex[3]=1;
		}
		else if(GameData.completeRaceNum>=3)
		{
			GameData.canGetAchievementIndex[3]=0;
		}
		GameData.setCanGetAchievementIndex(3,GameData.canGetAchievementIndex[3]);		
		
		GameData.saveData ();
		
		GameFuncShow.Instance.FuncShowLogic();
	}

	void countGameLength()
	{
		// Elapsed seconds since GameController.startTime are truncated to whole minutes before
		// they are added, so 150 s adds 2 and anything under 60 s adds 0.
		float curTime = Time.realtimeSinceStartup;
		float passTime = curTime - GameController.startTime;
		int minute = (int)passTime/60;
		GameData.gameLength+=minute;
		GameData.setGameLength(GameData.gameLength);
		
		// Play-time tiers in total minutes: 10 reaches tier 0 and 100 reaches tier 3; below 10 the
		// stored value is written back unchanged.
		if(GameData.gameLength>=100)
		{
			GameData.canGetAchievementIndex[2]=3;
		}
		else if(GameData.gameLength>=60)
		{
			GameData.canGetAchievementIndex[2]=2;
		}
		else if(GameData.gameLength>=30)
		{
			GameData.canGetAchievementIndex[2]=1;
		}
		else if(GameData.gameLength>=10)
		{
			GameData.canGetAchievementIndex[2]=0;
		}
		GameData.setCanGetAchievementIndex(2,GameData.canGetAchievementIndex[2]);		
		GameData.saveData ();
		
		GameFuncShow.Instance.FuncShowLogic();
	}
	
	/// <summary>
	/// Called from show; the matching enableControl runs at the end of the count-up.
	/// </summary>
	public void disableControl()
	{
		btRetry.isEnabled = false;
		btNextRace.isEnabled = false;
	}
	
	public void enableControl()
	{
		btRetry.isEnabled = true;
		btNextRace.isEnabled = true;
	}
}
