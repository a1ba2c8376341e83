/*
 * A confirm-quit dialog for the main menu. Yes quits the application; No asks UIControlInMainMenu
 * to hide the dialog. Before quitting, it schedules a reminder notification when notifications are
 * enabled. hide also closes the platform's small full-screen view before destroying the dialog.
 */
using UnityEngine;

public class UIExit : MonoBehaviour
{

    public static UIExit instance;
	public UIButton btYes,btNo;
	public Transform  title;


	void Awake ()
	{
        instance = this;
        UIEventListener.Get(btYes.gameObject).onClick = quitGame;
        UIEventListener.Get(btNo.gameObject).onClick = hideExit;
    }


	public void hide ()
	{
        Platform.hideFullScreenSmall();
        Object.Destroy(gameObject);
    }

	void hideExit(GameObject obj){
		UIControlInMainMenu.instance.hideExit();
	}

	void normaliseScale ()
	{
		Transform[] children = transform.GetComponentsInChildren<Transform> ();
		for (int i = 0; i < children.Length; i++) {
			children [i].localScale = Vector3.one;
		}
	}

	void OnDestroy ()
	{
		instance = null;
	}

    public void onPlatfomFullScreenSmallClosed() {
      
    }

    void quitGame(GameObject obj) {
        if (GameData.isNotificationOn)
        {
            // The delay 3 * 24 * 60 * 60 * 1000 equals three days counted in milliseconds.
            Platform.setNotification(2, false, 3 * 24 * 60 * 60 * 1000, "Real Bike Racing", Platform.notification[1]);
        }
        Application.Quit();
    }

    public void show() {
        // Reparenting changes local scale, so normaliseScale resets all child scales to one
        // afterwards.
        transform.parent = UIControlInMainMenu.instance.transform;
        normaliseScale();
    }

    void showMoreGame(GameObject obj) { 
        
    }
}
