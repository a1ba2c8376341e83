/*
 * Rating prompt shown over the in-play UI. Yes opens the platform rating, and both answers play a
 * click, re-enable the UIComplete controls and destroy the prompt.
 */
using UnityEngine;

public class UIRate : MonoBehaviour 
{
    public static UIRate instance;
    public UIButton btYes;
    public UIButton btNo;

    void Awake()
    {
        instance = this;

        UIEventListener.Get(btYes.gameObject).onClick = gotoRate;
        UIEventListener.Get(btNo.gameObject).onClick = noRate;
        GameFuncShow.Instance.FuncShowLogic();
    }

    void gotoRate(GameObject obj)
    {
        Platform.rating();
        onButtonClick();
    }

    void noRate(GameObject obj)
    {
        onButtonClick();
    }

    void OnDestroy()
    {
        instance = null;
    }

    void normaliseScale()
    {
        Transform[] tfs = gameObject.transform.GetComponentsInChildren<Transform>();
        for (int i = 0; i < tfs.Length; i++)
        {
            tfs[i].localScale = Vector3.one;
        }
        
        
        GameFuncShow.Instance.FuncShowLogic();
    }


	public void hide()
	{
        Destroy(gameObject);
	}

    public void show()
    {
        gameObject.transform.parent = UIControlInPlay.instance.transform;
        normaliseScale();

        // The rated flag is set and saved when the prompt appears, so answering No also counts as
        // rated.
        GameData.hasRate = true;
        GameData.setHasRate(true);
        GameData.saveData();
        GameFuncShow.Instance.FuncShowLogic();
    }
       
    //按钮被点击
    private void onButtonClick()
    {
        AudioController.instance.play(AudioType.Button_Press);

        // UIComplete.instance must exist here, since its controls are re-enabled before this
        // prompt is destroyed.
        UIComplete.instance.enableControl();
        this.hide();

        GameFuncShow.Instance.FuncShowLogic();
    }
}
