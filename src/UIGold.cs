/*
 * A gold shop panel with six purchase buttons, each tied by index to an amount in goldValue and a
 * label in goldValueTXT. A click is matched to its slot by GameObject name and passed to
 * Platform.callBilling with that index. When that call returns false, the gold is credited at
 * once, saved and shown through UIPublic, with a coin sound.
 */
using UnityEngine;

public class UIGold : MonoBehaviour
{

    public static UIGold instance;
    public GameObject[] btBuyGold=new GameObject[6];
    public int[] goldValue=new int[6];
    public UILabel[] goldValueTXT=new UILabel[6];

    void Awake ()
	{
        instance = this;
        for (int i = 0; i < 6; i++)
        {
            UIEventListener.Get(btBuyGold[i]).onClick = buyGold;
        }
		GameFuncShow.Instance.FuncShowLogic();
    }
	
	void buyGold (GameObject obj)
	{
        AudioController.instance.play(AudioType.Button_Press);
        for (int i = 0; i < 6; i++)
        {
            // Matching is by name, so two buttons with the same name both resolve to the first
            // index, and a name that matches none does nothing.
            if (obj.name.CompareTo(btBuyGold[i].name) == 0)
            {
                // Gold is credited here only when callBilling returns false; on true, this method
                // adds nothing.
                if (!Platform.callBilling(i))
                { 
                    GameData.currentGold += goldValue[i];
                    GameData.setGold(GameData.currentGold);
                    GameData.saveData();
                    UIPublic.instance.refreshMoneyAndGold();
                    AudioController.instance.play(AudioType.Coin);
                }
                break;
            }
        }
		GameFuncShow.Instance.FuncShowLogic();
    }
	
	public void disableControl(){
		for(int i=0;i<6;i++){
			// Each button GameObject must carry a UIButton; otherwise GetComponent returns null
			// and the loop throws.
			btBuyGold[i].GetComponent<UIButton>().isEnabled=false;
		}
		GameFuncShow.Instance.FuncShowLogic();
	}
	
	public void enableControl(){
		for(int i=0;i<6;i++){
			btBuyGold[i].GetComponent<UIButton>().isEnabled=true;
		}
	}

    public void hide() {
        Object.Destroy(gameObject);
    }
	
	void normaliseScale ()
	{
		Transform[] children = transform.GetComponentsInChildren<Transform> ();
		for (int i = 0; i < children.Length; i++) {
			children [i].localScale = Vector3.one;
		}
		GameFuncShow.Instance.FuncShowLogic();
	}
	
	void OnDestroy ()
	{
		instance = null;
	}

    void playVideo(GameObject obj) {
        AudioController.instance.play(AudioType.Button_Press);
        Platform.playRewardVideo();
    }

    public void show() {
        transform.parent = UIControlInMainMenu.instance.transform;
        normaliseScale();
        for (int i = 0; i < 6; i++)
        {
            // Labels show the bare amount, with no prefix.
            goldValueTXT[i].text = goldValue[i].ToString();
        }
		GameFuncShow.Instance.FuncShowLogic();
    }
}
