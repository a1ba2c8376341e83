using UnityEngine;

// The tutorial: hint i shows when its screen asks (unless passed) and is passed, for good, by the next button
// click (GameData.hasPassTutorial[i]). Steps: 0 career, 1 first city, 2 start, 3 speed, 4 upgrade, 5 next moto,
// 6 buy the second moto, 7 brake.
public class TurtorialManager : MonoBehaviour
{
	public static TurtorialManager instance;
	public GameObject[] hints = new GameObject[8];
	private int currentHint = -1;

	void Awake()
	{
		instance = this;
		for(int i = 0; i < hints.Length; i++)
		{
			hints[i].SetActive(false);
		}
	}

	void Start()
	{
		if(Application.loadedLevelName == "Racing")
		{
			showHint(3);
		}
	}

	void showHint(int index)
	{
		if(GameData.hasPassTutorial[index])
		{
			return;
		}
		hideHint();
		hints[index].SetActive(true);
		currentHint = index;
	}

	public void hideHint()
	{
		if(currentHint >= 0)
		{
			hints[currentHint].SetActive(false);
			currentHint = -1;
		}
	}

	public void onButtonClick()
	{
		if(currentHint >= 0)
		{
			GameData.setHasPassTutorial(currentHint, true);
			GameData.saveData();
			hideHint();
		}
	}

	public void onHintCareerMode() { showHint(0); }
	public void onHintFirstCity() { showHint(1); }
	public void onHintStart() { showHint(2); }
	public void onHintUpgrade() { showHint(4); }
	public void onHintNextMoto() { showHint(5); }
	public void onHintBuySecondMoto() { showHint(6); }
	public void onHintBrake() { showHint(7); }
}
