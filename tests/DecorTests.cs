/*
 * Checks the components the scene decor places: the frame-rate counter, the GUITexture button, the
 * race camera's image effects and layer culling, the screen adjusters, the race decor, the moto's
 * frozen collider and the store's glitter. Each test opens a Game on a fresh save and advances the
 * engine with Game.Do commands or direct Engine.Step and Engine.Run calls. It then reads the
 * components' state and asserts that no exception was logged. Engine statics such as Screen.width
 * and Graphics.blitCount outlive a test, so a test that touches one either restores it or measures
 * only its own change.
 */
using UnityEngine;
using Xunit;

// The scene components placed by SceneDecor: frame counter, GUITexture button, image effects, adjusters, decor.
public class DecorTests
{
	/// <summary>
	/// The button's tint while held and at rest, compared with guiTexture.color after each mouse or
	/// touch step.
	/// </summary>
	static readonly Color pressed = new Color32(0x40, 0x40, 0x40, 0x80);
	static readonly Color normal = new Color32(0x80, 0x80, 0x80, 0x80);

	[Fact]
	public void FpsShowsTheFrameRateInItsColourAndStaysOneAcrossScenes()
	{
		using (Game game = new Game())
		{
			// After one second at the host's frame time, the screen listing prints the counter as
			// "text <name>: <text>" and shows 30 frames a second.
			Assert.Contains("text FPS: FPS:30.00FPS", game.Do("wait 1", "screen"));
			GameObject fps = GameObject.Find("FPS");
			// Each run lasts 1.5 seconds at a fixed rate of 60, 25 and then 15 frames a second,
			// and the text colour must go from green to yellow to red as the rate falls.
			Engine.Run(1.5f, 1f / 60);
			Assert.Equal(Color.green, fps.guiText.material.color);
			Engine.Run(1.5f, 1f / 25);
			Assert.Equal(Color.yellow, fps.guiText.material.color);
			Engine.Run(1.5f, 1f / 15);
			Assert.Equal("FPS:15.00FPS", fps.guiText.text);
			Assert.Equal(Color.red, fps.guiText.material.color);

			// Loading another scene must neither destroy the counter nor add a second one, so
			// exactly one FPS component remains, still on the same object.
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
			// Screen points (32, 32) and (60, 10) lie inside the button and (200, 200) lies
			// outside it, so a press and a release inside give a click and restore the normal
			// tint.
			Button button = (Button)Object.FindObjectOfType(typeof(Button));
			Mouse(new Vector3(32, 32, 0), true);
			Assert.True(button.isEnter);
			Assert.Equal(pressed, button.guiTexture.color);
			Mouse(new Vector3(60, 10, 0), false);
			Assert.True(button.isClick);
			Assert.False(button.isEnter);
			Assert.Equal(normal, button.guiTexture.color);

			// A press that starts outside never arms the button, so a release inside afterwards
			// must not count as a click.
			Mouse(new Vector3(200, 200, 0), true);
			Assert.False(button.isEnter);
			Mouse(new Vector3(32, 32, 0), false);
			Assert.False(button.isClick);
			Assert.Empty(game.Exceptions());
		}
	}

	/// <summary>
	/// Sets the mouse state and then steps exactly one frame, so the button's update sees each
	/// press or release once.
	/// </summary>
	static void Mouse(Vector3 position, bool down)
	{
		Input.SetMouse(position, down);
		Engine.Step(Host.FrameTime);
	}

	[Fact]
	public void ButtonTakesATouchOnThePhoneAndDropsItWhenTheFingerSlidesOut()
	{
		// The phone build reads touches instead of the mouse.
		using (Game game = new Game(true))
		{
			Button button = (Button)Object.FindObjectOfType(typeof(Button));
			Touch(TouchPhase.Began, 10);
			Assert.True(button.isEnter);
			Touch(TouchPhase.Ended, 10);
			Assert.True(button.isClick);

			Touch(TouchPhase.Began, 10);
			// Sliding the finger to (300, 300) leaves the button and drops the touch, so ending
			// back inside at (10, 10) gives no click.
			Touch(TouchPhase.Moved, 300);
			Touch(TouchPhase.Ended, 10);
			Assert.False(button.isClick);
			Assert.Empty(game.Exceptions());
		}
	}

	/// <summary>
	/// Feeds one touch at (at, at) in the given phase and steps one frame.
	/// </summary>
	static void Touch(TouchPhase phase, float at)
	{
		Input.SetTouches(new Touch { position = new Vector2(at, at), phase = phase });
		Engine.Step(Host.FrameTime);
	}

	[Fact]
	public void TheRaceCameraBlitsThroughItsEffectsAndCullsByLayer()
	{
		using (Game game = RaceTests.Race(RaceType.Normal, 1))
		{
			// blitCount is a running total across tests, so only the blits of this one frame are
			// counted: three, one for each effect pass.
			int blits = Graphics.blitCount;
			Engine.Step(Host.FrameTime);
			Assert.Equal(3, Graphics.blitCount - blits);
			// The last blit's material must carry the effect settings, the angle converted from 50
			// degrees to radians.
			Assert.Equal(50 * Mathf.Deg2Rad, Graphics.lastBlitMaterial.properties["_Angle"]);
			Assert.Equal(new Vector4(0.5f, 0.5f, 0.4f, 0.4f), Graphics.lastBlitMaterial.properties["_CenterRadius"]);
			// Asking NameToLayer for "Moto" again returns the index the race code was given, so
			// the cull distance is read from the same slot.
			Assert.Equal(300, Camera.main.layerCullDistances[LayerMask.NameToLayer("Moto")]);
			Assert.Empty(game.Exceptions());
		}
	}

	[Fact]
	public void AdjustersFitTheUIToAWideScreenAgainst800x480()
	{
		// 960 is 1.2 times the 800-pixel reference width, so the background's x scale becomes 1.2
		// and the button's inset widens from 64 to 76.8, while the UI camera keeps the 800 by 480
		// aspect.
		Screen.width = 960;
		try
		{
			using (Game game = new Game())
			{
				game.Do("wait 0.1");
				Assert.Equal(800f / 480, ((UICameraAdjust)Assert.Single(Object.FindObjectsOfType(typeof(UICameraAdjust)))).camera.aspect, 4);
				Assert.Equal(new Vector3(1.2f, 1, 1), ((UIBackgroundAdjustor)Assert.Single(Object.FindObjectsOfType(typeof(UIBackgroundAdjustor)))).transform.localScale);
				Assert.Equal(new Rect(0, 0, 76.8f, 64), ((Button)Assert.Single(Object.FindObjectsOfType(typeof(Button)))).guiTexture.pixelInset);
				Assert.Empty(game.Exceptions());
			}
		}
		finally
		{
			// Screen.width is static, so other tests would otherwise run at 960.
			Screen.width = 800;
		}
	}

	[Fact]
	public void RaceDecorTurnsScrollsFollowsTheMotoAndDressesIt()
	{
		using (Game game = RaceTests.Started(RaceType.Normal, 1))
		{
			MotoManager moto = GameController.instance.playerMoto.GetComponent<MotoManager>();
			// The moto's body uses the texture at index motoAiIdx - 1.
			Assert.Same(VersionMgr.instance.allMotoTex[moto.motoAiIdx - 1], moto.motoBody.renderer.material.mainTexture);
			// The wing's pitch and the arrow's texture offset are taken before the wait, so only
			// their change over the half second is measured.
			float wing = GameObject.Find("wing").transform.eulerAngles.x;
			float arrow = GameObject.Find("arrow").renderer.sharedMaterial.mainTextureOffset.x;
			game.Do("wait 0.5");
			Assert.Equal(moto.transform.position + Vector3.up * 1.5f, moto.transform.Find("cameraLookTarget").position);
			// Over 0.5 seconds the wing turns 45 degrees and the arrow scrolls by -5, both checked
			// to whole units.
			Assert.Equal(45, Mathf.Abs(GameObject.Find("wing").transform.eulerAngles.x - wing), 0);
			Assert.Equal(-5, GameObject.Find("arrow").renderer.sharedMaterial.mainTextureOffset.x - arrow, 0);
			Assert.Empty(game.Exceptions());
		}
	}

	[Fact]
	public void FreezeColliderKeepsTheMotosColliderUprightDuringTheRaceAndShrinksItInACrash()
	{
		using (Game game = RaceTests.Started(RaceType.Normal, 1))
		{
			MotoManager moto = GameController.instance.playerMoto.GetComponent<MotoManager>();
			FreezeCollider collider = moto.freezeCol;
			// Tilting the moto by 20 degrees of pitch and 30 of roll must leave the collider with
			// the moto's yaw of 90 degrees but with its up axis straight up.
			moto.transform.eulerAngles = new Vector3(20, 90, 30);
			Engine.Step(Host.FrameTime);
			Assert.Equal(moto.transform.eulerAngles.y, collider.transform.eulerAngles.y, 3);
			Assert.Equal(1, collider.transform.up.y, 4);
			Assert.Equal(new Vector3(0.7f, 1, 2), collider.boxCol.size);
			// The crash shrinks the box from 0.7 to 0.3 wide at once, without a frame step in
			// between.
			moto.crashAnimation(new Vector3(20, 0, 0));
			Assert.Equal(new Vector3(0.3f, 1, 2), collider.boxCol.size);
			Assert.Empty(game.Exceptions());
		}
	}

	[Fact]
	public void TheStoresGoldGlitters()
	{
		using (Game game = new Game())
		{
			game.Do("tap TapToStart", "wait 4", "tap btGold", "wait 0.4");
			// An alpha strictly between the ends of the range shows that the glitter is in the
			// middle of a fade 0.4 seconds after the store opens.
			Assert.InRange(UIGold.instance.transform.Find("glitter").GetComponent<UISprite>().alpha, 0.2f, 0.8f);
			Assert.Empty(game.Exceptions());
		}
	}
}
