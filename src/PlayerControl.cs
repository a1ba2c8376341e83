using UnityEngine;

public class PlayerControl : MonoBehaviour
{
	public GameObject playerMesh;

	public void setPlayerTexture(int index) { }
	public void reset() { }
	public void renewDrive() { }
	public void crashStrike(Vector3 relativeVelocity) { }
}
