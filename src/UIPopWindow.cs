/*
 * Shows one main-menu pop-up in one of three modes chosen by flags on UIControlInMainMenu. The
 * gold-not-enough and money-not-enough modes offer yes and no, and the video-reward mode offers a
 * single OK. show parents the window under the main menu and calls showUI, which picks the first
 * set flag in the order gold, money, video and sets text, icons and buttons. Each button clears
 * the flag it handled along with isShowPopWindow, closes the window and re-enables the panels
 * whose static instance is non-null.
 */
using UnityEngine;

public class UIPopWindow : MonoBehaviour
{
    public static UIPopWindow instance;

    public UIButton btYes;
    public UIButton btNo;
    public UILabel description;

    public UIButton btOK;

    public GameObject title;
    public GameObject iconCoin;
    public GameObject iconMoney;
    // Use this for initialization
    void Awake()
    {
        // instance is set here and cleared in OnDestroy, so other code can test it for null to see
        // whether a pop-up is open.
        instance = this;
        UIEventListener.Get(this.btYes.gameObject).onClick = yes;
        UIEventListener.Get(this.btNo.gameObject).onClick = no;

        UIEventListener.Get(this.btOK.gameObject).onClick = ok;

        GameFuncShow.Instance.GameShowUpdate();
    }

    // 监听回调函数
    void no(GameObject obj)
    {
        AudioController.instance.play(AudioType.Button_Press);
        // Declining clears the flag and closes through MainMenuGameControl rather than hide. It
        // then re-enters the current game state via setState with false.
        if (UIControlInMainMenu.instance.isShowGoldNotEnoughPop)
        {
			UIControlInMainMenu.instance.isShowGoldNotEnoughPop = false;
			UIControlInMainMenu.instance.isShowPopWindow = false;
			MainMenuGameControl.instance.hidePopWindow();
			if (UIPublic.instance != null)
			{
				UIPublic.instance.enableControl();
			}
			if (UISelectMoto.instance != null)
			{
				UISelectMoto.instance.enableControl();
			}
			MainMenuGameControl.instance.setState(GlobalData.gameState, false);
        }
		else if (UIControlInMainMenu.instance.isShowMoneyNotEnoughPop)
        {
            UIControlInMainMenu.instance.isShowMoneyNotEnoughPop = false;
            UIControlInMainMenu.instance.isShowPopWindow = false;
			MainMenuGameControl.instance.hidePopWindow();
			if (UIPublic.instance != null)
			{
				UIPublic.instance.enableControl();
			}
			if (UISelectMoto.instance != null)
			{
				UISelectMoto.instance.enableControl();
			}
			MainMenuGameControl.instance.setState(GlobalData.gameState, false);
        }

        GameFuncShow.Instance.GameShowUpdate();
    }

    /// <summary>
    /// Destroys the whole window object; OnDestroy then clears instance.
    /// </summary>
    public void hide()
    {
        Destroy(this.gameObject);
    }

    // 设置所有子物体的scale为正常
    void normaliseScale()
    {
        // Reparenting with transform.parent keeps world scale, so local scales can change; every
        // child found is reset to 1.
        Transform[] allChilds = this.transform.GetComponentsInChildren<Transform>();
        for (int i = 0; i < allChilds.Length; i++)
        {
            allChilds[i].localScale = Vector3.one;
        }

        GameFuncShow.Instance.FuncShowLogic();
    }

    void ok(GameObject obj)
    {
        AudioController.instance.play(AudioType.Button_Press);
        // Only the video-reward mode is handled. At most one of UIMoney, UIGold and UISelectMoto
        // is re-enabled, in that priority.
        if (UIControlInMainMenu.instance.isShowVideoReward)
        {
            UIControlInMainMenu.instance.isShowVideoReward = false;
            UIControlInMainMenu.instance.isShowPopWindow = false;
            MainMenuGameControl.instance.hidePopWindow();
            if (UIPublic.instance != null)
            {
                UIPublic.instance.enableControl();
                UIPublic.instance.refreshMoneyAndGold();
            }
            if (UIMoney.instance != null)
            {
                UIMoney.instance.enableControl();
            }
            else if (UIGold.instance != null)
            {
                UIGold.instance.enableControl();
            }
            else if (UISelectMoto.instance != null)
            {
                UISelectMoto.instance.enableControl();
            }
        }
        GameFuncShow.Instance.GameShowUpdate();
    }

    void OnDestroy()
    {
        instance = null;
    }
    /// <summary>
    /// 成为mainMenu的直接子物体
    /// </summary>
    public void show()
    {
        this.transform.parent = UIControlInMainMenu.instance.transform;
        normaliseScale();
        showUI();
    }

    public void showUI()
    {
        // Flags are checked in a fixed order, so if several are set the gold prompt wins.
        if (UIControlInMainMenu.instance.isShowGoldNotEnoughPop)
        {
            title.SetActiveRecursively(false);
            description.text = "Gold not enough,\nsure to buy?";

            this.iconCoin.SetActiveRecursively(true);
            this.iconMoney.SetActiveRecursively(false);

            this.btYes.gameObject.SetActiveRecursively(true);
            this.btNo.gameObject.SetActiveRecursively(true);

            this.btOK.gameObject.SetActiveRecursively(false);
        }
		else if (UIControlInMainMenu.instance.isShowMoneyNotEnoughPop)
        {
            title.SetActiveRecursively(false);
            description.text = "Money not enough,\nsure to buy?";

            this.iconCoin.SetActiveRecursively(false);
            this.iconMoney.SetActiveRecursively(true);

            this.btYes.gameObject.SetActiveRecursively(true);
            this.btNo.gameObject.SetActiveRecursively(true);

            this.btOK.gameObject.SetActiveRecursively(false);
        }
        else if (UIControlInMainMenu.instance.isShowVideoReward)
        {
            title.SetActiveRecursively(true);

            // The reward text follows whichever panel is open. showUI only changes labels and
            // icons and grants nothing itself.
            if (UIMoney.instance != null)
            {
                description.text = "You get money 100!";
                this.iconCoin.SetActiveRecursively(false);
                this.iconMoney.SetActiveRecursively(true);
            }
            else if (UIGold.instance != null)
            {
                description.text = "You get gold 1!";

                this.iconCoin.SetActiveRecursively(true);
                this.iconMoney.SetActiveRecursively(false);
            }
            else if (UISelectMoto.instance != null)
            {
                // With the bike screen open the text depends on rewardVideoCount: up to 6 reads
                // gold, so 6 shows gold 1 and 7 shows money 100.
                if (GameData.rewardVideoCount <= 6)
                {
                    description.text = "You get gold 1!";
                    this.iconCoin.SetActiveRecursively(true);
                    this.iconMoney.SetActiveRecursively(false);
                }
                else
                {
                    description.text = "You get money 100!";
                    this.iconCoin.SetActiveRecursively(false);
                    this.iconMoney.SetActiveRecursively(true);
                }
            }

            this.btYes.gameObject.SetActiveRecursively(false);
            this.btNo.gameObject.SetActiveRecursively(false);

            this.btOK.gameObject.SetActiveRecursively(true);
        }

        GameFuncShow.Instance.GameShowUpdate();
    }

    void yes(GameObject obj)
    {
        AudioController.instance.play(AudioType.Button_Press);
        // Accepting opens the gold or money shop first, then clears the flags and destroys this
        // window directly with hide.
        if (UIControlInMainMenu.instance.isShowGoldNotEnoughPop)
        {
            MainMenuGameControl.instance.showGold();
            UIControlInMainMenu.instance.isShowGoldNotEnoughPop = false;
            UIControlInMainMenu.instance.isShowPopWindow = false;
            // Unlike no, this path does not re-enable UISelectMoto.
            if (UIPublic.instance != null)
            {
                UIPublic.instance.enableControl();
            }
            hide();
        }
		else if (UIControlInMainMenu.instance.isShowMoneyNotEnoughPop)
        {
            MainMenuGameControl.instance.showMoney();
            UIControlInMainMenu.instance.isShowMoneyNotEnoughPop = false;
            UIControlInMainMenu.instance.isShowPopWindow = false;
            if (UIPublic.instance != null)
            {
                UIPublic.instance.enableControl();
            }
            hide();
        }
        GameFuncShow.Instance.GameShowUpdate();
    }
}
