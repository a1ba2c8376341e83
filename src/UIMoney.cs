/*
 * Shows a main-menu panel of six money packs and handles their purchase buttons. Awake registers
 * the static instance and wires every button to buyMoney. show reparents the panel under the main
 * menu, resets child scales and writes each moneyValue into its label. The three arrays are
 * parallel by index: button i, amount i and label i belong together, and every loop assumes
 * exactly six entries. Other windows test the static instance to see whether the panel is open,
 * and OnDestroy clears it.
 */
using UnityEngine;

public class UIMoney : MonoBehaviour
{
    public GameObject[] btBuyMoney = new GameObject[6];
    public int[] moneyValue = new int[6];
    public UILabel[] moneyValueTXT = new UILabel[6];
    public static UIMoney instance;
    // Use this for initialization
    void Awake()
    {
        instance = this;
        // 给各个bt加监听
        for (int i = 0; i < 6; i++)
        {
            UIEventListener.Get(btBuyMoney[i]).onClick = buyMoney;
        }

        GameFuncShow.Instance.FuncShowLogic();
    }

    // 监听回调函数

    // 购买金币回调
    void buyMoney(GameObject obj)
    {
        AudioController.instance.play(AudioType.Button_Press);
        for (int i = 0; i < 6; i++)
        {
            // Buttons are matched by GameObject name. The first button whose name equals the
            // clicked one wins, and the loop stops there. Clicking the third button gives i = 2
            // and passes 8 to callBilling.
            if (obj.name.CompareTo(btBuyMoney[i].name) == 0)
            {
                // Money is credited, saved and redrawn only when callBilling returns false. A true
                // result leaves GameData untouched here.
                if (!Platform.callBilling(i + 6))
                {
                    GameData.currentMoney += moneyValue[i];
                    GameData.setMoney(GameData.currentMoney);
                    GameData.saveData();
                    UIPublic.instance.refreshMoneyAndGold();
                    AudioController.instance.play(AudioType.Money);
                }
                break;
            }
        }
        GameFuncShow.Instance.FuncShowLogic();
    }

    public void disableControl()
    {
        for (int i = 0; i < 6; i++)
        {
            btBuyMoney[i].GetComponent<UIButton>().isEnabled = false;
        }
        GameFuncShow.Instance.FuncShowLogic();
    }

    public void enableControl()
    {
        for (int i = 0; i < 6; i++)
        {
            btBuyMoney[i].GetComponent<UIButton>().isEnabled = true;
        }
        GameFuncShow.Instance.FuncShowLogic();
    }

    //外部可访问函数

    public void hide()
    {
        Destroy(this.gameObject);
    }

    // 设置所有子物体的scale为正常
    void normaliseScale()
    {
        Transform[] allChilds = this.transform.GetComponentsInChildren<Transform>();
        for (int i = 0; i < allChilds.Length; i++)
        {
            allChilds[i].localScale = Vector3.one;
        }
        GameFuncShow.Instance.FuncShowLogic();
    }

    void OnDestroy()
    {
        instance = null;
    }
    void playVideo(GameObject obj)
    {
        AudioController.instance.play(AudioType.Button_Press);
        Platform.playRewardVideo();
        GameData.rewardVideoCount++;
        GameData.setRewardVideoCount(GameData.rewardVideoCount);
        GameData.saveData();
        GameFuncShow.Instance.FuncShowLogic();
    }

    /// <summary>
    /// 成为mainMenu的直接子物体
    /// </summary>
    public void show()
    {
        this.transform.parent = UIControlInMainMenu.instance.transform;
        normaliseScale();
        for (int i = 0; i < 6; i++) {
            moneyValueTXT[i].text = moneyValue[i].ToString();
        }
        GameFuncShow.Instance.FuncShowLogic();
    }
}
