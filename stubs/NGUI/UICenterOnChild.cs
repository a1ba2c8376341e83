// Stand-in for NGUI's UICenterOnChild: only the members this game's scripts call.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	GameObject mCenteredObject;

	// The child that was last centred.
	public GameObject centeredObject
	{
		get { return mCenteredObject; }
	}

	public void CenterOn(Transform target)
	{
		mCenteredObject = (target != null) ? target.gameObject : null;
	}
}
