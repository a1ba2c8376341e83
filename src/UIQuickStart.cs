/*
 * Quick-race track picker: the Next button takes the scroll view's selected item as the track ID,
 * sets normal play with one lap, saves it and loads the Racing scene. show() reparents the panel
 * under the main-menu UI, resets scales, picks the UIRoot and opens the platform feature view,
 * which hide() closes before destroying the panel.
 */
using UnityEngine;

//快速比赛界面
public class UIQuickStart : MonoBehaviour
{
    public static UIQuickStart instance;
    [HideInInspector]
    public UIRoot thisRoot;
    public GameObject[] btTrack = new GameObject[9];    //选择赛道按钮
    public Color normalColor;
    public Color selectedColor;
    public Transform scroll;
    public MyScrollView myscrollview;
    public GameObject NextBtn;
    void Awake()
    {
        instance = this;
        UIEventListener.Get(NextBtn).onClick = btnNext;
    }

    void OnDestroy()
    {
        instance = null;
    }
    void btnNext(GameObject obj)
    {
        // The item index is used directly as the track ID, so scroll item order must match track
        // numbering.
        int index = this.myscrollview.curSelectItem;
        GlobalData.currentPlayMethod = PlayMethod.Normal;
        GlobalData.laps = 1;
        AudioController.instance.play(AudioType.Button_Press);
        GlobalData.currentTrackID = index;
        // The ID is stored and saved before the scene load so the choice survives it.
        GameData.setCurrentTrackID(GlobalData.currentTrackID);
        GameData.saveData();
        Loading.loadLevel("Racing");

        GameFuncShow.Instance.FuncShowLogic();
    }
    //选择赛道
    void selectTrack(GameObject obj)
    {
        GlobalData.currentPlayMethod = PlayMethod.Normal;
        GlobalData.laps = 1;
        AudioController.instance.play(AudioType.Button_Press);
        // Matches the clicked object by name against all nine buttons; when no name matches,
        // nothing is saved or loaded.
        for (int i = 0; i < 9; i++)
        {
            if (obj.name.CompareTo(btTrack[i].name) == 0)
            {
                GlobalData.currentTrackID = i;
                GameData.setCurrentTrackID(GlobalData.currentTrackID);
                GameData.saveData();
                Loading.loadLevel("Racing");
            }
        }

        GameFuncShow.Instance.GameShowUpdate();
    }

    void normaliseScale()
    {
        Transform[] tfs = gameObject.transform.GetComponentsInChildren<Transform>();
        for (int i = 0; i < tfs.Length; i++)
        {
            tfs[i].localScale = Vector3.one;
        }

        // The menu controller's root wins when both exist; if neither exists, thisRoot keeps its
        // earlier value.
        if (MainMenuGameControl.instance != null)
        {
            thisRoot = MainMenuGameControl.instance.thisRoot;
        }
        else if (GameController.instance != null)
        {
            thisRoot = GameController.instance.thisRoot;
        }
        
        GameFuncShow.Instance.GameShowUpdate();
    }

    //隐藏
    public void hide()
    {
        Platform.hideFeatureView();
        Destroy(this.gameObject);
    }

    public void show()
    {
        gameObject.transform.parent = UIControlInMainMenu.instance.transform;
        normaliseScale();

        GlobalData.currentPlayMethod = PlayMethod.Normal;

        Platform.showFeatureView();
        GameFuncShow.Instance.FuncShowLogic();
    }
}
