/*
 * Shows one showroom bike as a singleton, set in Awake and cleared in OnDestroy. showMoto loads a
 * prefab under the garage platform, skins it through loadMaterial and then calls refreshMotoColor.
 * hideCurrentMoto destroys the shown model and frees unused assets.
 */
using UnityEngine;

public class MotoShowManager : MonoBehaviour {
	public static string[] motoShowName = {"motoShow1", "motoShow2", "motoShow3", "motoShow4", "motoShow5", "motoShow6", "motoShow7", "motoShow8", "motoShow9", "motoShow10"};
	
	private Material currentMaterail = null;
	
	private GameObject currentMoto = null;
	
	private int	currentShowMotoID;
	
	private MotoShowPart motoPart = null;
	
	// Use this for initialization
	void Awake() {
		instance = this;
	}
	
	public void showMoto(int motoID)
	{
		// Same id with a model already shown skips the reload.
		if(currentMoto == null || currentShowMotoID != motoID)
		{
			string motoName = "motoForShow/" + motoShowName[motoID];
			currentMoto = Instantiate(Resources.Load(motoName)) as GameObject;
			motoPart = currentMoto.GetComponent<MotoShowPart>();
			currentShowMotoID = motoID;
			if(currentMoto != null)
			{
				currentMoto.transform.parent = MainMenuGameControl.instance.garage.motoShowPlatform;
				currentMoto.transform.localPosition = 0.002f * Vector3.up;
				currentMoto.transform.localScale = new Vector3(0.025f, 0.025f, 0.025f);
				currentMoto.transform.localEulerAngles = 0 * Vector3.right;
			}
			
			loadMaterial();
			
			refreshMotoColor();

		}
		
		GameFuncShow.Instance.FuncShowLogic();
	}
	
	public void hideCurrentMoto()
	{
		if(currentMoto != null)
		{
			Destroy(currentMoto);
		}
		System.GC.Collect();
		Resources.UnloadUnusedAssets();
		GameFuncShow.Instance.GameShowUpdate();
	}
	
	/// <summary>
	/// On good devices the materials come from GlobalData.currentPlayerMotoID+1, not from
	/// showMoto's id. Otherwise the first renderer's material is reused. Every body renderer then
	/// gets currentMaterail.
	/// </summary>
	public void loadMaterial()
	{
		if(GlobalData.isGoodDevice)
		{
			if(motoPart != null)
			{
                if (motoPart.boli != null)
                {
                    Material boliMaterial = Resources.Load("materials/boli") as Material;
                    motoPart.boli.renderer.sharedMaterial = boliMaterial;
                }
				int motoID = GlobalData.currentPlayerMotoID + 1;
				Material normalMat = Resources.Load( "materials/motoNormalShader" + motoID) as Material;
				currentMaterail = normalMat;
				//set wheel's material
				motoID = GlobalData.currentPlayerMotoID + 1;
				
				Material WheelMat = Resources.Load("materials/motoWheelShader" + motoID) as Material;
                for (int i = 0; i < motoPart.wheels.Length; i++)
                {
                    motoPart.wheels[i].renderer.sharedMaterial = WheelMat;
                }
			}
		}
        else
        {
            if (motoPart != null)
            {
                // Reading renderer.material gives that renderer its own instance copy.
                currentMaterail = motoPart.rendersObj[0].renderer.material;
            }
        }
		for(int i = 0, length = motoPart.rendersObj.Length; i < length; i++)
		{
			motoPart.rendersObj[i].renderer.sharedMaterial	=	currentMaterail;
		}
		GameFuncShow.Instance.FuncShowLogic();
	}
	
	/// <summary>
	/// Empty, though showMoto still calls it.
	/// </summary>
	public void refreshMotoColor()
	{
	}
	void OnDestroy()
	{
		instance	=	null;
	}
	
	public static MotoShowManager instance;
}
