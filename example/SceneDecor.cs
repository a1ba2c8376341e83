using UnityEngine;

// The scene components that the scenes hold beside the menus and the race: counters, effects, adjusters and decor.
public static class SceneDecor
{
	public static void AddToMainMenu()
	{
		// The frame counter: one GUIText kept across scenes (FPS destroys the copy a rebuilt menu brings).
		GameObject fps = new GameObject("FPS");
		fps.AddComponent<GUIText>();
		fps.AddComponent<FPS>();

		// A GUITexture button in the screen's lower left corner, its inset scaled to the screen first.
		GameObject button = new GameObject("Button");
		button.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 64, 64);
		button.AddComponent<UIadjustScreen>();
		button.AddComponent<Button>();

		// The UI camera (the Camera under the UI root) keeps the 800x480 aspect; the background behind the UI fills the screen.
		Camera ui = Object.FindObjectOfType<UIRoot>().GetComponentInChildren<Camera>();
		ui.gameObject.AddComponent<UICameraAdjust>();
		GameObject background = new GameObject("background");
		background.transform.parent = ui.transform;
		background.AddComponent<UIBackgroundAdjustor>();
	}

	public static void AddToRacing()
	{
		GameObject race = Camera.main.gameObject;
		race.AddComponent<SepiaToneEffect>();
		race.AddComponent<TwirlEffect>();
		race.AddComponent<VortexEffect>();
		float[] cull = new float[32];
		cull[LayerMask.NameToLayer("Moto")] = 300;
		race.AddComponent<CameraLayerCullDistance>().layerCullDis = cull;

		// The race camera's look target rides above the player's moto.
		GameObject target = new GameObject("cameraLookTarget");
		target.transform.parent = GameController.instance.playerMoto.transform;
		target.AddComponent<CameraLookTarget>().cameraLookHeight = 1.5f;

		// Each moto's body wears the material of its number, as MotoManager.init names it.
		foreach (MotoManager moto in Object.FindObjectsOfType(typeof(MotoManager)))
		{
			Renderer body = moto.motoBody.GetComponent<Renderer>();
			body.sharedMaterial = new Material(Shader.Find("Unlit/Texture"));
			body.sharedMaterial.name = "motoNormalShader" + moto.motoAiIdx;
			moto.motoBody.AddComponent<MotoChangeTexture>();
		}

		// Track decor: a turning wing and a sign whose arrows scroll.
		new GameObject("wing").AddComponent<WingRotate>().rotateSpeed = 90;
		GameObject arrow = new GameObject("arrow");
		arrow.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Diffuse"));
		arrow.AddComponent<ArrowUVOffset>();
	}

	public static void RegisterData()
	{
		// A moto's freeze collider keeps upright the moto it hangs under.
		Engine.RegisterSceneData<FreezeCollider>(f => f.motor = f.transform.parent);
		// The store's gold sprite glitters; the career list's grid reports the level it centres.
		Engine.RegisterSceneData<UIGold>(g =>
		{
			GameObject glitter = new GameObject("glitter");
			glitter.transform.parent = g.transform;
			glitter.AddComponent<UISprite>();
			glitter.AddComponent<UIGoldGlitterShare>();
		});
		Engine.RegisterSceneData<UICareerMode>(c => c.grid.gameObject.AddComponent<UITestCenterScale>());
	}
}
