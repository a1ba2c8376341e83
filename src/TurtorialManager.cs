using UnityEngine;

public class TurtorialManager : MonoBehaviour
{
	public static TurtorialManager instance;

	void Awake()
	{
		instance = this;
	}

	public void onButtonClick() { }
	public void onHintCareerMode() { }
	public void onHintFirstCity() { }
	public void onHintStart() { }
	public void onHintUpgrade() { }
	public void onHintNextMoto() { }
	public void onHintBuySecondMoto() { }
	public void onHintBrake() { }
}
