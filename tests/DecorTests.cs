using UnityEngine;
using Xunit;

// The scene components placed by SceneDecor: frame counter, GUITexture button, image effects, adjusters, decor.
public class DecorTests
{
	static readonly Color pressed = new Color32(0x40, 0x40, 0x40, 0x80);
	static readonly Color normal = new Color32(0x80, 0x80, 0x80, 0x80);

	[Fact]
	public void FpsShowsTheFrameRateInItsColourAndStaysOneAcrossScenes()
	{
		using (Game game = new Game())
		{
			Assert.Contains("text FPS: FPS:30.00FPS", game.Do("wait 1", "screen"));
			GameObject fps = GameObject.Find("FPS");
			Engine.Run(1.5f, 1f / 60);
			Assert.Equal(Color.green, fps.guiText.material.color);
			Engine.Run(1.5f, 1f / 25);
			Assert.Equal(Color.yellow, fps.guiText.material.color);
			Engine.Run(1.5f, 1f / 15);
			Assert.Equal("FPS:15.00FPS", fps.guiText.text);
			Assert.Equal(Color.red, fps.guiText.material.color);

			Engine.LoadScene(Host.MainMenu);
			game.Do("wait 0.1");
			Assert.Same(fps, ((FPS)Assert.Single(Object.FindObjectsOfType(typeof(FPS)))).gameObject);
			Assert.Empty(game.Exceptions());
		}
	}

	[Fact]
	public void ButtonReportsAPressInsideAndAClickReleasedInsideByMouse()
	{
		using (Game game = new Game())
		{
			Button button = (Button)Object.FindObjectOfType(typeof(Button));
			Mouse(new Vector3(32, 32, 0), true);
			Assert.True(button.isEnter);
			Assert.Equal(pressed, button.guiTexture.color);
			Mouse(new Vector3(60, 10, 0), false);
			Assert.True(button.isClick);
			Assert.False(button.isEnter);
			Assert.Equal(normal, button.guiTexture.color);

			Mouse(new Vector3(200, 200, 0), true);
			Assert.False(button.isEnter);
			Mouse(new Vector3(32, 32, 0), false);
			Assert.False(button.isClick);
			Assert.Empty(game.Exceptions());
		}
	}

	static void Mouse(Vector3 position, bool down)
	{
		Input.SetMouse(position, down);
		Engine.Step(Host.FrameTime);
	}

	[Fact]
	public void ButtonTakesATouchOnThePhoneAndDropsItWhenTheFingerSlidesOut()
	{
		using (Game game = new Game(true))
		{
			Button button = (Button)Object.FindObjectOfType(typeof(Button));
			Touch(TouchPhase.Began, 10);
			Assert.True(button.isEnter);
			Touch(TouchPhase.Ended, 10);
			Assert.True(button.isClick);

			Touch(TouchPhase.Began, 10);
			Touch(TouchPhase.Moved, 300);
			Touch(TouchPhase.Ended, 10);
			Assert.False(button.isClick);
			Assert.Empty(game.Exceptions());
		}
	}

	static void Touch(TouchPhase phase, float at)
	{
		Input.SetTouches(new Touch { position = new Vector2(at, at), phase = phase });
		Engine.Step(Host.FrameTime);
	}

	[Fact]
	public void TheRaceCameraBlitsThroughItsEffectsAndCullsByLayer()
	{
		using (Game game = new Game())
		{
			GameObject race = new GameObject("Main Camera");
			race.tag = "MainCamera";
			race.AddComponent<Camera>();
			SceneDecor.AddToRacing();
			int blits = Graphics.blitCount;
			Engine.Step(Host.FrameTime);
			Assert.Equal(3, Graphics.blitCount - blits);
			Assert.Equal(50 * Mathf.Deg2Rad, Graphics.lastBlitMaterial.properties["_Angle"]);
			Assert.Equal(new Vector4(0.5f, 0.5f, 0.4f, 0.4f), Graphics.lastBlitMaterial.properties["_CenterRadius"]);
			Assert.Equal(300, race.camera.layerCullDistances[LayerMask.NameToLayer("Moto")]);
			Assert.Empty(game.Exceptions());
		}
	}

	[Fact]
	public void AdjustersFitTheUIToAWideScreenAgainst800x480()
	{
		Screen.width = 960;
		try
		{
			using (Game game = new Game())
			{
				GameObject root = new GameObject("UI Root");
				root.AddComponent<UIRoot>();
				GameObject camera = new GameObject("Camera");
				camera.transform.parent = root.transform;
				camera.AddComponent<Camera>();
				SceneDecor.AddToMainMenu();
				game.Do("wait 0.1");
				foreach (UICameraAdjust ui in Object.FindObjectsOfType(typeof(UICameraAdjust)))
					Assert.Equal(800f / 480, ui.camera.aspect, 4);
				foreach (UIBackgroundAdjustor background in Object.FindObjectsOfType(typeof(UIBackgroundAdjustor)))
					Assert.Equal(new Vector3(1.2f, 1, 1), background.transform.localScale);
				foreach (Button button in Object.FindObjectsOfType(typeof(Button)))
					Assert.Equal(new Rect(0, 0, 76.8f, 64), button.guiTexture.pixelInset);
				Assert.NotEmpty(Object.FindObjectsOfType(typeof(UIBackgroundAdjustor)));
				Assert.Empty(game.Exceptions());
			}
		}
		finally
		{
			Screen.width = 800;
		}
	}

	[Fact]
	public void RaceDecorTurnsScrollsFollowsTheMotoAndDressesIt()
	{
		using (Game game = new Game())
		{
			GameController race = new GameObject("GameController").AddComponent<GameController>();
			GameObject player = new GameObject("playerMoto");
			player.transform.position = new Vector3(5, 0, 7);
			race.playerMoto = player.AddComponent<MotorController>();
			MotoManager moto = player.AddComponent<MotoManager>();
			moto.motoAiIdx = 3;
			SceneDecor.AddToRacing();
			game.Do("wait 0.5");
			Assert.Same(VersionMgr.instance.allMotoTex[2], moto.motoBody.renderer.material.mainTexture);
			Assert.Equal(new Vector3(5, 1.5f, 7), player.transform.Find("cameraLookTarget").position);
			Assert.Equal(45, GameObject.Find("wing").transform.eulerAngles.x, 2);
			Assert.Equal(-5, GameObject.Find("arrow").renderer.sharedMaterial.mainTextureOffset.x, 2);
			Assert.Empty(game.Exceptions());
		}
	}

	[Fact]
	public void FreezeColliderKeepsTheMotosColliderUprightDuringTheRace()
	{
		using (Game game = new Game())
		{
			GameController race = new GameObject("GameController").AddComponent<GameController>();
			race.startRace = true;
			race.enabled = false; // the race's flag only: with no riders built, the controller itself does not run
			GameObject moto = new GameObject("moto");
			GameObject freeze = new GameObject("freezeCol");
			freeze.transform.parent = moto.transform;
			FreezeCollider collider = freeze.AddComponent<FreezeCollider>();
			moto.transform.eulerAngles = new Vector3(20, 90, 30);
			game.Do("wait 0.1");
			Assert.Equal(90, freeze.transform.eulerAngles.y, 3);
			Assert.Equal(1, freeze.transform.up.y, 4);
			Assert.Same(moto.transform, collider.motor);
			Assert.Equal(new Vector3(0.7f, 1, 2), collider.boxCol.size);
			Assert.Empty(game.Exceptions());
		}
	}

	[Fact]
	public void TheStoresGoldGlitters()
	{
		using (Game game = new Game())
		{
			UIGold gold = new GameObject("UIGold").AddComponent<UIGold>();
			game.Do("wait 0.5");
			Assert.InRange(gold.transform.Find("glitter").GetComponent<UISprite>().alpha, 0.3f, 0.7f);
			Assert.Empty(game.Exceptions());
		}
	}
}
