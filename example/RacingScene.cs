using UnityEngine;

// The race scene ("Racing"): the objects it holds at its root, and the values its components need.
public static class RacingScene
{
	public static void Build()
	{
		new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
		GameObject ui = new GameObject("UIControlInPlay", typeof(UIControlInPlay));
		new GameObject("UIPlay", typeof(UIPlay)).transform.parent = ui.transform;
		new GameObject("UIBikerShow", typeof(UIBikerShow)).transform.parent = ui.transform;
		new GameObject("FakeLoading", typeof(FakeLoading)).transform.parent = ui.transform;
		new GameObject("AudioController", typeof(AudioController));
		new GameObject("FXManager", typeof(FXManager));
		new GameObject("BrakeMark", typeof(BrakeMark));
		new GameObject("GravityControl", typeof(GravityControl));
		new GameObject("TurtorialManager", typeof(TurtorialManager));
		new GameObject("Shadow", typeof(Shadow));
		// MotoManager and MotoChangeTexture take the motos' textures from the version's manager
		new GameObject("VersionMgr", typeof(VersionMgr));
		new GameObject("GameController", typeof(GameController));
		// the loader builds the race as it wakes: the controller and the screens are there before it
		new GameObject("SceneLoader", typeof(SceneLoader));
		SceneDecor.AddToRacing();
	}

	public static void RegisterData()
	{
		Engine.RegisterSceneData<GameController>(g =>
		{
			g.playerLoadID = 4;
			g.joyControlCurve = AnimationCurve.Linear(-1, -1, 1, 1);
			g.gravityControlCurve = AnimationCurve.Linear(-0.5f, -1, 0.5f, 1);
		});
		Engine.RegisterSceneData<UIPlay>(p =>
		{
			p.addSpeedTime = 0.5f;
			// the lights and the knock-out count sit in the panels that show and hide them
			p.redLight.transform.parent = p.yellowLight.transform.parent = p.greenLight.transform.parent = p.countStartTime.transform;
			p.timeHintValueInKnockOut.transform.parent = p.timeHintInKnockOut.transform;
		});
		Engine.RegisterSceneData<UIPause>(p =>
		{
			p.btMenu.AddComponent<UIButton>();
			p.btResume.AddComponent<UIButton>();
			p.btReset.AddComponent<UIButton>();
		});
		Engine.RegisterSceneData<BrakeMark>(b =>
		{
			// each mark section is a mesh the brake mark rebuilds as it grows
			b.brakeMark = new MeshFilter[4];
			for (int i = 0; i < b.brakeMark.Length; i++)
			{
				b.brakeMark[i] = new GameObject("brakeMark" + i, typeof(MeshRenderer)).AddComponent<MeshFilter>();
				b.brakeMark[i].sharedMesh = new Mesh();
			}
			b.wheelWidth = 0.2f;
			b.markSectionLength = 0.5f;
			b.groundOffset = 0.02f;
		});
	}
}
