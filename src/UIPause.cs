/*
 * Drives the in-race pause panel. Awake registers the static instance and binds the menu, resume
 * and reset buttons. show parents the panel under the in-play UI root and then resets child
 * scales. Each button hands control to GameController.setState or reset, and hide removes a
 * floating ad view before destroying the panel.
 */
using UnityEngine;

public class UIPause : MonoBehaviour
{
    public GameObject btMenu;
    public GameObject btResume;
    public GameObject btReset;
    public static UIPause instance;
    // Use this for initialization
    void Awake()
    {
        instance = this;
        // 给各个bt加监听
        UIEventListener.Get(btMenu).onClick = toMainMenu;
        UIEventListener.Get(btResume).onClick = resume;
        UIEventListener.Get(btReset).onClick = reset;
        
        GameFuncShow.Instance.GameShowUpdate();
    }
    /*停止移动式广告显示*/
    public void hide()
    {
        Platform.hideFeatureView();
        Destroy(this.gameObject);   
    }

    // 设置所有子物体的scale为正常
    void normaliseScale()
    {
        // Setting transform.parent keeps world scale, so local scales can change.
        // GetComponentsInChildren includes this object's own Transform, and this overload skips
        // inactive children.
        Transform[] allChilds = this.transform.GetComponentsInChildren<Transform>();
        for (int i = 0; i < allChilds.Length; i++)
        {
            allChilds[i].localScale = Vector3.one;
        }
        GameFuncShow.Instance.GameShowUpdate();
    }

    void OnDestroy()
    {
        instance = null;
    }

    // 监听回调函数
    void reset(GameObject obj)
    {
        // Time scale goes back to 1 before the controller resets. resume does not change
        // Time.timeScale itself.
        Time.timeScale = 1;

        AudioController.instance.play(AudioType.Button_Press);
        GameController.instance.reset();
    }

    void resume(GameObject obj)
    {
        AudioController.instance.play(AudioType.Button_Press);
        GameController.instance.setState(GameState.Play);
    }
    /// <summary>
    /// 成为goInGame的直接子物体
    /// </summary>
    public void show()
    {
        this.transform.parent = UIControlInPlay.instance.transform;
        normaliseScale();
    }
    void Start()
    {

    }

    void toMainMenu(GameObject obj)
    {
        AudioController.instance.play(AudioType.Button_Press);
        Time.timeScale = 1;

        // Normal races return to the career screen, and any other race type returns to quick
        // start.
        if (GlobalData.currentRaceType == RaceType.Normal)
        {
            GameController.instance.setState(GameState.CareerUI);
        }
        else
        {
            GameController.instance.setState(GameState.QuickStart);
        }

        GameFuncShow.Instance.GameShowUpdate();
    }
}
