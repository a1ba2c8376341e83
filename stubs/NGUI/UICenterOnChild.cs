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

	// Moves the list (this object) so that the target stands at the list's centre, its parent's origin.
	public void CenterOn(Transform target)
	{
		mCenteredObject = (target != null) ? target.gameObject : null;
		if (target != null && transform.parent != null)
		{
			transform.position += transform.parent.position - target.position;
		}
	}
}
