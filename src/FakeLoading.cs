/*
 * Runs a loading screen whose progress counts up by one per frame instead of being measured. Start
 * shows the current track picture when Loading.showTrack is set, shows a hint chosen by play
 * method for normal races, and removes the screen at once in unit-test or home-page states. Update
 * raises Loading.progress each frame. Past 100 it clamps the value, sets Loading.hasGet100,
 * continues either the biker show or the main menu, and destroys the screen.
 */
using UnityEngine;

public class FakeLoading : MonoBehaviour {
    public static FakeLoading instance;
    public UILabel progressTXT;
    public UITexture currentTrack;
    public UILabel description;
    public Transform circleSprite;
    public float rotateSpeed = 20.0f;
    private string[] trackTextureName = { "agt", "mountain", "indiana", "br01", 
                                            "italy", "br02", "holland", "japan", "malaysia" };
    private Vector2[] trackTextureSize = { new Vector2(426, 230), new Vector2(417, 191), 
                                               new Vector2(333, 223), new Vector2(377, 211), new Vector2(371, 276),
                                                new Vector2(307, 209), new Vector2(214, 184), new Vector2(287, 219),
                                                new Vector2(389, 179)};


    private string[] desStr = new string[]{"Obtain Top 3 to unlock the next level" ,
        "Make sure you are not the last one at then end of timing",
        "Arrive the Checkpoint before time up" };
    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }
    void setTrack()
    {
        // The track name and display size arrays are both indexed by GlobalData.currentTrackID, so
        // each needs an entry for every track; nine are listed.
        Texture tex = Resources.Load ("UITexture/" + trackTextureName[GlobalData.currentTrackID]) as Texture;
        currentTrack.mainTexture = tex;
        currentTrack.width = (int)trackTextureSize[GlobalData.currentTrackID].x;
        currentTrack.height = (int)trackTextureSize[GlobalData.currentTrackID].y;
    }

    void Start()
    {
        if (Loading.showTrack)
            setTrack();
        else
            currentTrack.gameObject.SetActiveRecursively(false);

         if(description!=null)
         {
            // Only normal races show a hint and other race types hide the label; a play method not
            // listed leaves the text unchanged.
            if (GlobalData.currentRaceType == RaceType.Normal)
                {
                    description.gameObject.SetActiveRecursively(true);
                    if (GlobalData.currentPlayMethod == PlayMethod.Normal)
			    {
                        description.text = desStr[0];
			    }
                    else if (GlobalData.currentPlayMethod == PlayMethod.KnockOut)
			    {
                        description.text = desStr[1];
			        }
                    else if (GlobalData.currentPlayMethod == PlayMethod.TimeTrail)
                    {
                        description.text = desStr[2];
                    }
                }
                else
                {
                    description.gameObject.SetActiveRecursively(false);
                }
		        }
        if (GlobalData.gameState == GameState.UnitTest || GlobalData.gameState == GameState.HomePage)
            hide();
        GameFuncShow.Instance.FuncShowLogic();
    }

    void hide()
    {
        GameObject.Destroy(gameObject);
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    void Update()
    {
        if (!Loading.hasGet100)
        {
            // Progress rises by one step per frame, so from 0 it takes 101 frames to pass 100,
            // about 1.7 seconds at 60 fps.
            Loading.progress++;
            if (Loading.progress > 100)
            {
                Loading.progress = 100;
                Loading.hasGet100 = true;
                // The biker show takes precedence; the main menu is initialised only if it exists,
                // this is not the first entry, and Platform.hasWaitFakeLoadingOver is set.
                if (UIBikerShow.instance != null)
                    UIBikerShow.instance.autoContinue();
                else if (UIStart.IsfirstEnter == false && MainMenuGameControl.instance != null &&Platform.hasWaitFakeLoadingOver)
                    MainMenuGameControl.instance.init();

                // hide destroys this object, then unloads unused assets and forces a garbage
                // collection.
                hide();
            }
            progressTXT.text = Loading.progress.ToString() + "%";
            // Turns the circle around z by rotateSpeed degrees per second.
            circleSprite.localEulerAngles = new Vector3(0, 0, circleSprite.localEulerAngles.z - Time.deltaTime * rotateSpeed);
        }
        GameFuncShow.Instance.GameShowUpdate();
    }
}
