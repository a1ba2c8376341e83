/*
 * Runs the shared top bar of the main-menu screens: back, achievement, gold and money buttons, a
 * state icon, an achievement hint and the money and gold labels. Awake wires the buttons and
 * publishes the static instance, and show() reparents the bar under the main-menu UI, resets
 * scales, then sets the icon, the hint and the labels. Back first closes any open store or
 * achievement overlay, and otherwise steps back one screen from GlobalData.gameState. Other code
 * can lock and unlock the four buttons while another panel takes input.
 */
using UnityEngine;

public class UIPublic : MonoBehaviour 
{
    public UIButton btAchievement;
    public UIButton btBack;
    public UIButton btGold;
    public UIButton btMoney;

    public GameObject uiStateIcon;  //状态图标
    public GameObject careerIcon;
    public GameObject quickGameIcon;
    public GameObject selectMotoIcon;
    public GameObject storeIcon;
    public GameObject achievementIcon;   //成就图标

    public UILabel moneyValue;
    public UILabel goldValue;

    public static UIPublic instance;

    public GameObject achievementHint;  //成就提示
    public GameObject moneyplus;
    public GameObject goldplus;

    void Awake()
    {
        // Static, so other screens can reach the bar directly; OnDestroy sets it back to null once
        // the bar is destroyed.
        instance = this;
        UIEventListener.Get(btAchievement.gameObject).onClick = achievement;
        UIEventListener.Get(btBack.gameObject).onClick = back;
        UIEventListener.Get(btGold.gameObject).onClick = buyGold;
        UIEventListener.Get(btMoney.gameObject).onClick = buyMoney;
    }

    void OnDestroy()
    {
        instance = null;
    }

    void normaliseScale()
    {
        // The array includes the bar's own Transform, so the root is reset as well; setting
        // transform.parent keeps world scale by changing localScale, which this undoes.
        Transform[] tfs = gameObject.transform.GetComponentsInChildren<Transform>();
        for (int i = 0; i < tfs.Length; i++)
        {
            tfs[i].localScale = Vector3.one;
        }
        
        
        GameFuncShow.Instance.GameShowUpdate();
    }

    //隐藏UI界面
    public void hide()
    {
        // The bar is destroyed instead of deactivated, so OnDestroy clears instance.
        Destroy(gameObject);
    }

    //显示UI界面
    public void show()
    {
        // Reparent, then reset scales, then activate; activating before the reset would show the
        // bar at the scale it got from reparenting.
        gameObject.transform.parent = UIControlInMainMenu.instance.transform;
        normaliseScale();

        gameObject.SetActiveRecursively(true);

        showIcon();  //显示图标
        showAchievementHint();  //显示成就提示
        refreshMoneyAndGold();   //刷新钞票和金币

        // The plus markers start hidden each time the bar is shown.
        moneyplus.SetActive(false);
        goldplus.SetActive(false);

        GameFuncShow.Instance.GameShowUpdate();
    }

    //显示成就提示
    public void showAchievementHint()
    {
        achievementHint.gameObject.SetActiveRecursively(false);
        for (int i = 0; i < AchievementData.achievementCount; i++)
        {
            if (GameData.nextAchievementGetIndex[i] <AchievementData.achievementItems[i].num && GameData.canGetAchievementIndex[i] >= GameData.nextAchievementGetIndex[i])
            {
                achievementHint.gameObject.SetActiveRecursively(true);
                break;
            }
        }

        GameFuncShow.Instance.GameShowUpdate();
    }

    //显示图标
    void showIcon()
    {
        // Turns off the group and every child, then turns the group root back on, so icons from an
        // earlier call stay off unless a branch below reactivates them.
        uiStateIcon.gameObject.SetActiveRecursively(false);
        uiStateIcon.gameObject.SetActive(true);
        // Store overlays outrank the achievement overlay, which outranks the game state; any state
        // not listed leaves no icon on.
        if (UIControlInMainMenu.instance.isShowGold || UIControlInMainMenu.instance.isShowMoney)
        {
            storeIcon.SetActiveRecursively(true);
        }
        else if (UIControlInMainMenu.instance.isShowAchievement)
        {
            achievementIcon.SetActiveRecursively(true);
        }
        else
        {
            switch (GlobalData.gameState)
            {
                case GameState.CareerUI:
                    careerIcon.SetActiveRecursively(true);
                    break;
                case GameState.QuickStart:
                    quickGameIcon.SetActiveRecursively(true);
                    break;
                case GameState.SelectMoto:
                    selectMotoIcon.SetActiveRecursively(true);
                    break;
                default:
                    break;
            }
        }
        GameFuncShow.Instance.GameShowUpdate();
    }

    //展示成就
    void achievement(GameObject obj)
    {
        AudioController.instance.play(AudioType.Button_Press);
        MainMenuGameControl.instance.showAchievement();
    }

    void back(GameObject obj)
    {
        AudioController.instance.play(AudioType.Button_Press);

        // Same priority as showIcon: an open overlay is closed by re-entering the current state
        // with false and clearing only its flag. Otherwise QuickStart and CareerUI go to HomePage,
        // SelectMoto to CareerUI, and other states do nothing.
        if (UIControlInMainMenu.instance.isShowGold)
        {
            MainMenuGameControl.instance.setState(GlobalData.gameState, false);
            UIControlInMainMenu.instance.isShowGold = false;
        }
        else if (UIControlInMainMenu.instance.isShowMoney)
        {
            MainMenuGameControl.instance.setState(GlobalData.gameState, false);
            UIControlInMainMenu.instance.isShowMoney = false;
        }
        else if (UIControlInMainMenu.instance.isShowAchievement)
        {
            MainMenuGameControl.instance.setState(GlobalData.gameState, false);
            UIControlInMainMenu.instance.isShowAchievement = false;
        }
        else
        {
            switch (GlobalData.gameState)
            {
                case GameState.QuickStart:
                    MainMenuGameControl.instance.setState(GameState.HomePage);
                    break;
                case GameState.CareerUI:
                    MainMenuGameControl.instance.setState(GameState.HomePage);
                    break;
                case GameState.SelectMoto:
                    MainMenuGameControl.instance.setState(GameState.CareerUI);
                    break;
                default:
                    break;
            }
        }
        
        GameFuncShow.Instance.GameShowUpdate();
    }

    void buyGold(GameObject obj)
    {
        AudioController.instance.play(AudioType.Button_Press);
        MainMenuGameControl.instance.showGold();
       

    }

    void buyMoney(GameObject obj)
    {
        AudioController.instance.play(AudioType.Button_Press);
        MainMenuGameControl.instance.showMoney();
    }
    
    //禁用控制
    public void disableControl()
    {
        // enableControl below turns the same four buttons back on.
        btAchievement.isEnabled = false;
        btBack.isEnabled = false;
        btGold.isEnabled = false;
        btMoney.isEnabled = false;
        GameFuncShow.Instance.GameShowUpdate();
    }

    //开放控制
    public void enableControl()
    {
        btAchievement.isEnabled = true;
        btBack.isEnabled = true;
        btGold.isEnabled = true;
        btMoney.isEnabled = true;
        GameFuncShow.Instance.FuncShowLogic();
    }

    //刷新钞票和金币
    public void refreshMoneyAndGold()
    {
        // Raw ToString values with no separators; call again after money or gold changes to keep
        // the labels current.
        moneyValue.text = GameData.currentMoney.ToString();
        goldValue.text = GameData.currentGold.ToString();
    }
}
