using UnityEngine;

// The main menu scene: the objects it holds at its root, and the values its components need.
public static class MainMenuScene
{
	static readonly string[] trackNames = { "Dubai", "Mountain", "Indonesia", "Germany", "Brazil" };
	static readonly string[] hintTexts = { "Tap Career", "Choose the first city", "Tap Start", "Hold the speed button",
		"Upgrade your moto", "Next moto", "Buy the second moto", "Brake!" };

	static Transform Child(string name, Transform parent)
	{
		Transform t = new GameObject(name).transform;
		t.parent = parent;
		return t;
	}

	public static void Build()
	{
		// The UI: root > camera (1 unit = 1 pixel) > anchor > panel > the screens' holder.
		Transform root = new GameObject("UIRoot", typeof(UIRoot)).transform;
		Camera camera = Child("Camera", root).gameObject.AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = Screen.height / 2;
		Child("UIControlInMainMenu", Child("Panel", Child("Anchor", camera.transform))).gameObject.AddComponent<UIControlInMainMenu>();

		new GameObject("MotoShowPlatform", typeof(MotoShowPlatform));
		new GameObject("MotoShowManager", typeof(MotoShowManager));
		new GameObject("AudioController", typeof(AudioController));
		new GameObject("DailyTimeManger", typeof(DailyTimeManger));
		new GameObject("TurtorialManager", typeof(TurtorialManager));
		new GameObject("Timer", typeof(Timer));
		new GameObject("CytarenSdk", typeof(CytarenSdk));
		new GameObject("MainMenuGameControl", typeof(MainMenuGameControl));
		new GameObject("UIStart", typeof(UIStart));
		// The menu's loading bar has no race description.
		FakeLoading loading = new GameObject("FakeLoading").AddComponent<FakeLoading>();
		Object.Destroy(loading.description.gameObject);
		loading.description = null;
		SceneDecor.AddToMainMenu();
	}

	public static void RegisterData()
	{
		Engine.RegisterSceneData<MainMenuGameControl>(c =>
		{
			c.thisRoot = Object.FindObjectOfType<UIRoot>();
			c.garage.motoShowPlatform = GameObject.Find("MotoShowPlatform").transform;
		});
		// The lists: items a grid cell apart, and the list's scaling at the same spacing.
		Engine.RegisterSceneData<MyScrollView>(s => s.itemDist = 200);
		Engine.RegisterSceneData<UICareerMode>(c => c.grid.gameObject.AddComponent<UIGrid>());
		Engine.RegisterSceneData<UIStart>(u => u.TapToStart.AddComponent<UILabel>().text = "Tap to start");
		// The quick-race list: one item a track, in a grid on the list's panel.
		Engine.RegisterSceneData<UIQuickStart>(q =>
		{
			Transform grid = Child("grid", q.myscrollview.scrollPlane.transform);
			grid.gameObject.AddComponent<UIGrid>();
			q.myscrollview.scrollItems = new GameObject[trackNames.Length];
			for (int i = 0; i < trackNames.Length; i++)
			{
				q.btTrack[i].transform.parent = grid;
				q.btTrack[i].AddComponent<UILabel>().text = trackNames[i];
				q.myscrollview.scrollItems[i] = q.btTrack[i];
			}
		});
		// A level's rank and cup stand on its rank badge; the lock icon reads "locked".
		Engine.RegisterSceneData<UILevelItem>(i =>
		{
			i.rankNum.transform.parent = i.rankObj.transform;
			i.cup.transform.parent = i.rankObj.transform;
			i.lockIcon.AddComponent<UILabel>().text = "locked";
		});
		// The achievements: a row an achievement, in a grid that orders the rows by name.
		Engine.RegisterSceneData<UIAchievement>(a =>
		{
			Transform grid = Child("grid", a.scroll);
			grid.gameObject.AddComponent<UIGrid>().arrangement = UIGrid.Arrangement.Vertical;
			for (int i = 0; i < a.item.Length; i++)
			{
				a.item[i].transform.parent = grid;
				foreach (Component part in new Component[] { a.description[i], a.progressTXT[i], a.progress[i], a.bonusValueTXT[i], a.btGetBonus[i], a.lockIcon[i] })
				{
					part.transform.parent = a.item[i].transform;
				}
			}
		});
		Engine.RegisterSceneData<UIGold>(g => g.goldValue = new int[] { 20, 60, 130, 280, 600, 1300 });
		Engine.RegisterSceneData<UIMoney>(m => m.moneyValue = new int[] { 5000, 15000, 35000, 80000, 180000, 400000 });
		Engine.RegisterSceneData<UISetting>(s =>
		{
			s.onLocalPos = new Vector3(30, 0, 0);
			s.offLocalPos = new Vector3(-30, 0, 0);
		});
		Engine.RegisterSceneData<UISelectMoto>(s => s.highLightMoveSpeed = 2);
		Engine.RegisterSceneData<MotoShowPart>(p => p.rendersObj = new GameObject[1]);
		Engine.RegisterSceneData<TurtorialManager>(t =>
		{
			for (int i = 0; i < hintTexts.Length; i++) t.hints[i].AddComponent<UILabel>().text = hintTexts[i];
		});
	}
}
