/*
 * Drives one motorbike and its rider each physics step. While a race or track test runs and no
 * crash is active, FixedUpdate copies steering, throttle and brake from the UI (human) or
 * AIControl (AI) into MotorController, then picks rider clips from speed, gear and steer.
 * crashAnimation freezes the bike and rider and schedules renewDrive. renewDrive restores control,
 * blinks the body and suppresses bike-to-bike collisions for three seconds. init must run first
 * because it assigns motoCtrl and player; Start calls it only in track-test mode.
 */
using UnityEngine;

public class MotoManager : MonoBehaviour {
	
	[HideInInspector]
	public MotorController	motoCtrl;
	[HideInInspector]
	public MotoCollider	motoCol;
	[HideInInspector]
	public AIControl		motoAI;
	public PlayerControl	playerCtrl;
	private Transform		player;
	public FreezeCollider	freezeCol;
	
	public GameObject[] rendersObj;

	public GameObject boli;
	public GameObject [] wheels;
	
	public GameObject motoBody;
	private Material motoSpecialMat;
	
	public int colorIndex = 0;
	
	private string[] animationName = {"qibu", "tingche", "youzhuan", "zuozhuan", "daoche_you", "daoche_zuo", "guding", "tingche_zhanli", "jiasu", "jiansu"};
	
	/// <summary>
	/// Last pose crossfaded; animationControl compares against it so each clip starts once per
	/// change.
	/// </summary>
	private enum PlayerState{
		Stop = 0,
		NormalRide = 1,
		TurnLeft = 2,
		Back = 3,
		TurnRight = 4,
	}
	
	/// <summary>
	/// hasGo marks that clip 0 has played since the last stop; the other two record which additive
	/// clip, 8 or 9, was started last.
	/// </summary>
	private bool	hasGo = false;
	private bool isAddSpeed = false;
	private bool isReduceSpeed = false;
	
	private PlayerState playerAnimState = PlayerState.Stop;
	
	public float crashAnimationTime = 2;
	
	public int motoAiIdx = 0;
	
	void Start()
	{
		if(GameController.instance.testTrackLength)
		{
			init();
		}
	}
	
	void FixedUpdate()
	{
		if(GameController.instance.testTrackLength || GameController.instance.startRace)
		{
			if(!motoCtrl.isCrash)
			{
				setMotoCtrlData();
				animationControl();
			}
		}
	}
	
	public void init()
	{
		motoCtrl			=	GetComponent<MotorController>();
		motoCol				=	GetComponent<MotoCollider>();
		motoCol.motoCtrl	=	motoCtrl;
		
		// init self
		if(motoCtrl != null)
		{
			motoCtrl.init();
			
			if(motoCtrl.isAI)
			{
				motoAI		=	GetComponent<AIControl>();
				motoAI.motoCtrl = motoCtrl;
				motoAI.init();
			}
		}
		
		if(!motoCtrl.isAI)
		{
			// The human player always gets colour 4; AI riders keep the inspector value.
			colorIndex = 4;
		}
		
		playerCtrl.setPlayerTexture(colorIndex);
		
		if(GlobalData.isGoodDevice)
		{
			int motoID = motoAiIdx;
	
			motoSpecialMat = Resources.Load("materials/motoNormalShader" + motoID) as Material;
			
			for(int i = 0, length = rendersObj.Length; i < length; i ++)
			{
				// sharedMaterial is the loaded asset itself, so the shader and texture set next
				// apply to every renderer that uses it.
				rendersObj[i].renderer.sharedMaterial = motoSpecialMat;
				rendersObj[i].renderer.sharedMaterial.shader = Shader.Find("Unlit/Texture");
				// motoAiIdx 0 and 1 both end up on texture 0.
				int index = motoAiIdx - 1;
				if(index < 0){
					index = 0;
				}
				rendersObj[i].renderer.sharedMaterial.mainTexture = VersionMgr.instance.allMotoTex[index];
			}
			
			if(boli != null)
			{
				Material boliMat = Resources.Load("materials/boli") as Material;
				boli.renderer.material = boliMat;
			}
			
			//set wheel's material
			Material WheelMat = Resources.Load("materials/motoWheelShader" + motoID) as Material;
			for(int i = 0; i < wheels.Length; i ++)
			{
				wheels[i].renderer.material = WheelMat;
			}
		}

		player = playerCtrl.transform;
		// Clips 4 and 5 loop at double speed; the rest hold their last frame. Clips 8 and 9 go on
		// additive layer 2 over the layer-1 poses.
		for( int index = 0; index < animationName.Length; index ++ )
		{
			if(index != 4 && index != 5)
			{
				player.animation[animationName[index]].wrapMode = WrapMode.ClampForever;
			}
			else
			{
				player.animation[animationName[index]].wrapMode = WrapMode.Loop;		
				player.animation[animationName[index]].speed = 2.0f;
			}
			if(index > 7)
			{
				player.animation[animationName[index]].layer = 2;
				player.animation[animationName[index]].blendMode = AnimationBlendMode.Additive;
			}
			else
			{
				player.animation[animationName[index]].layer = 1;
				player.animation[animationName[index]].blendMode = AnimationBlendMode.Blend;
			}
		}
		
		// Starting with isReduceSpeed set keeps clip 9 from fading in on the first slow pass.
		player.animation.CrossFade(animationName[1], 0.5f);
		isReduceSpeed = true;
	}
	
	/// <summary>
	/// CancelInvoke drops any pending renewDrive, blink or collider call left by a crash. The same
	/// restore steps then run directly, and collisions and visibility come back at once instead of
	/// after the blink window.
	/// </summary>
	public void reset()
	{
		if(motoCtrl != null)
		{
			motoCtrl.reset();
			
			if(motoCtrl.isAI){
				motoAI.reset();
			}
		}
		
		freezeCol.reset();
		
		playerCtrl.reset();
		
		player.animation.CrossFade(animationName[1], 0.5f);
		isReduceSpeed = true;
		isAddSpeed = false;
		
		CancelInvoke();
		
		motoCtrl.isCrash = false;
		freezeCol.setColliderSize(false);
		player.animation.enabled = true;
		playerCtrl.renewDrive();
		freezeCol.enabled = true;
		motoCtrl.enabled = true;
		motoCtrl.setAngularDrag();
		motoCtrl.setMassCenter();
		motoCol.isInCollision = false;
		
		if(!motoCtrl.isAI)
		{
			GameController.instance.enableCameraControl();
			GameController.instance.setToNormalScreen();
		}
		else
		{
			if(motoAI != null)
			{
				motoAI.enabled = true;
			}
		}
		activeCollider();
		activeBody();
		motoCol.isInCollision = false;
		
	}
	
	private void setMotoCtrlData()
	{
		// Cleared every step, so a step with no input source leaves all three at zero.
		motoCtrl.steer	=	0.0f;
		motoCtrl.accel	=	0.0f;
		motoCtrl.brake	=	false;
	
		if(!motoCtrl.isAI)
		{
			if(GlobalData.isGravityControl)
			{
				motoCtrl.steer	=	GameController.instance.gravityControlCurve.Evaluate(UIPlay.directionRatio);
			}
			else
			{
				motoCtrl.steer	=	GameController.instance.joyControlCurve.Evaluate(UIPlay.directionRatio);
			}
			motoCtrl.accel	=	UIPlay.speedRatio;
			motoCtrl.brake	=	UIPlay.isBrake;
			// The UI slow-down request becomes braking only in a forward gear.
			if(UIPlay.instance.isReduceSpeed && motoCtrl.currentGear > 0)
			{
				motoCtrl.brake = true;
			}
		}
		else if(motoAI == null)
		{
			// This step only fetches the component, so it runs with zeroed inputs.
			motoAI	= GetComponent<AIControl>();
		}
		else
		{
			motoCtrl.steer	=	motoAI.steer;
			motoCtrl.accel	=	motoAI.accel;
			motoCtrl.brake	=	motoAI.isBrake;
		}
	}
	
	/// <summary>
	/// Zeroes velocity and disables the controller, the AI or camera follow, and rider animation
	/// before handing the rider to crashStrike. renewDrive runs after crashAnimationTime seconds
	/// unless reset cancels it.
	/// </summary>
	public void crashAnimation(Vector3 relativeVelocity)
	{
		freezeCol.enabled = false;
		freezeCol.setColliderSize(true);
		motoCtrl.rigidbody.velocity = Vector3.zero;
		motoCtrl.resetControlData();
		motoCtrl.setAngularDrag();
		motoCtrl.setMassCenter();
		motoCtrl.enabled = false;
		AudioController.instance.stop(AudioType.Shatu);
		if(motoCtrl.engineAudio != null)
		{
			motoCtrl.engineAudio.Stop();
		}
		if(motoCtrl.isAI)
		{
			motoAI.enabled = false;
		}
		else
		{
			GameController.instance.disableCameraControl(transform);
		}
		player.animation.enabled = false;
		playerCtrl.crashStrike(relativeVelocity);
	
		// Invoke works by method name, so renaming renewDrive silently breaks this call.
		Invoke("renewDrive", crashAnimationTime);
	}
	
	public void renewDrive()
	{
		motoCtrl.isCrash = false;
		freezeCol.setColliderSize(false);
		player.animation.enabled = true;
		playerCtrl.renewDrive();
		freezeCol.enabled = true;
		motoCtrl.enabled = true;
		motoCtrl.setAngularDrag();
		motoCtrl.setMassCenter();
		motoCtrl.resetAfterCrash();
		motoCol.isInCollision = false;
		if(motoCtrl.isAI)
		{
			if(motoAI != null)
			{
				motoAI.enabled = true;	
			}
		}
		else
		{
			GameController.instance.enableCameraControl();
			GameController.instance.setToNormalScreen();
			UIPlay.instance.enableControl();
		}
	
		setCollider();
		
		// hideBody fires at 0.5, 1.5 and 2.5 s and activeBody at 1, 2 and 3 s. The bike blinks
		// three times and ends visible as setCollider's 3 s window closes.
		for(float time=1.0f; time <= 3.0f; time+=1.0f)
		{
			Invoke("hideBody", time - 0.5f);
			Invoke("activeBody", time);
		}
		
	}
	
	/// <summary>
	/// Above speed 2 in a forward gear: over 50, a steer beyond ±0.05 picks clip 2 or 3, otherwise
	/// clip 6, plus additive clip 8. At 50 or below, clip 0 plays once per start, then clip 6, plus
	/// additive clip 9. For example, speed 60, gear 2 and steer 0.1 gives clip 2 and TurnRight.
	/// </summary>
	private void animationControl()
	{
		if(motoCtrl.speed > 2)
		{
			if(motoCtrl.currentGear > 0)
			{
				if(motoCtrl.speed > 50f)
				{
					if(motoCtrl.steer > 0.05f)
					{
						if(playerAnimState != PlayerState.TurnRight)
						{
							player.animation.CrossFade(animationName[2], 0.5f);
							playerAnimState = PlayerState.TurnRight;
						}
					}
					else if(motoCtrl.steer < -0.05f)
					{
						if(playerAnimState != PlayerState.TurnLeft)
						{
							player.animation.CrossFade(animationName[3], 0.5f);
							playerAnimState = PlayerState.TurnLeft;
						}
					}
					else
					{
						if(playerAnimState != PlayerState.NormalRide)
						{
							player.animation.CrossFade(animationName[6], 1f);
							playerAnimState = PlayerState.NormalRide;
						}
					}
					if(!isAddSpeed)
					{
						player.animation.CrossFade(animationName[8], 0.5f);
						isAddSpeed = true;
						isReduceSpeed = false;
					}
				}
				else
				{
					if(!hasGo)
					{
						hasGo = true;
						player.animation.CrossFade(animationName[0], 0.5f);
						if(playerAnimState == PlayerState.Stop)
							playerAnimState = PlayerState.NormalRide;
					}
					else
					{
						if(playerAnimState != PlayerState.NormalRide)
						{
							player.animation.CrossFade(animationName[6], 1f);
							playerAnimState = PlayerState.NormalRide;
						}
					}
					if(!isReduceSpeed)
					{
						player.animation.CrossFade(animationName[9], 0.5f);
						isReduceSpeed = true;
						isAddSpeed = false;
					}
				}
			}
			else
			{
				// speed > 1 always holds inside this branch. The state check starts the reverse
				// clip, 4 for positive steer and otherwise 5, only once.
				if(motoCtrl.speed > 1 && playerAnimState != PlayerState.Back)
				{
					if(motoCtrl.steer > 0.0f)
					{
						player.animation.CrossFade(animationName[4], 0.5f);
					}
					else
					{
						player.animation.CrossFade(animationName[5], 0.5f);
					}
					playerAnimState = PlayerState.Back;
				}
			}
		}
		else
		{
			// Leaving reverse plays clip 7 and sets Stop, so the next check skips clip 1 and hasGo
			// is left unchanged.
			if(playerAnimState == PlayerState.Back)
			{
				player.animation.CrossFade(animationName[7], 0.5f);
				playerAnimState = PlayerState.Stop;
			}
			if(playerAnimState != PlayerState.Stop)
			{
				player.animation.CrossFade(animationName[1], 0.5f);
				playerAnimState = PlayerState.Stop;
				hasGo = false;
			}
		}
	}
	
	/// <summary>
	/// The shadow is toggled only for the human player's bike.
	/// </summary>
	void hideBody()
	{
		motoBody.gameObject.SetActiveRecursively(false);
		playerCtrl.playerMesh.gameObject.active = false;
		if(!motoCtrl.isAI
            && (Shadow.instance != null))
		{
            Shadow.instance.gameObject.SetActiveRecursively(false);
		}
	}
	
	void activeBody()
	{
		motoBody.gameObject.SetActiveRecursively(true);
		playerCtrl.playerMesh.gameObject.active = true;
		if(!motoCtrl.isAI
            && (Shadow.instance != null))
		{
            Shadow.instance.gameObject.SetActiveRecursively(true);
		}
	}
	
	/// <summary>
	/// IgnoreLayerCollision is global, so this affects every bike on these two layers.
	/// </summary>
	public void activeCollider()
	{
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Moto"), LayerMask.NameToLayer("PlayerMoto"), false);
	}
	
	void setCollider()
	{
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Moto"), LayerMask.NameToLayer("PlayerMoto"), true);
		Invoke("activeCollider", 3.0f);
	}
	
}
