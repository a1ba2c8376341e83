/*
 * Sale offer panel in the main menu. Get calls the platform billing with id 12 and grants the
 * offer only when that call returns false; Close and a completed grant both hide the panel through
 * MainMenuGameControl.
 */
using UnityEngine;

public class UISale : MonoBehaviour 
{
    public static UISale instance;
    public UIButton btGet;
    public UIButton btClose;

    void Awake()
    {
        instance = this;

        UIEventListener.Get(btGet.gameObject).onClick = getCoin;
        UIEventListener.Get(btClose.gameObject).onClick = close;
        GameFuncShow.Instance.FuncShowLogic();
    }

    void getCoin(GameObject obj)
    {
        AudioController.instance.play(AudioType.Button_Press);
        // On false, 26000 is added (1000 becomes 27000), hasBuySale is set and both are saved
        // before the panel hides; on true nothing changes here and the panel stays open.
        if(!Platform.callBilling(12))
        {
            GameData.currentMoney += 26000;
            GameData.setMoney(GameData.currentMoney);
            GameData.hasBuySale = true;
            GameData.setHasBuySale(GameData.hasBuySale);
            GameData.saveData();
            AudioController.instance.play(AudioType.Money);
            MainMenuGameControl.instance.hideSale();
        }
        
        GameFuncShow.Instance.GameShowUpdate();
    }

    void close(GameObject obj)
    {
        AudioController.instance.play(AudioType.Button_Press);
        MainMenuGameControl.instance.hideSale();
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

    /// <summary>
    /// Locks both buttons; enableControl unlocks them.
    /// </summary>
    public void disableControl()
    {
        btGet.isEnabled = false;
        btClose.isEnabled = false;
    }

    public void enableControl()
    {
        btGet.isEnabled = true;
        btClose.isEnabled = true;
    }

	public void hide()
	{
        Destroy(gameObject);
	}

    /// <summary>
    /// Only reparents and resets scales; activation is left to the caller.
    /// </summary>
    public void show()
    {
        gameObject.transform.parent = UIControlInMainMenu.instance.transform;
        normaliseScale();
    }
}
