using UnityEngine;

public class PlayerControl : MonoBehaviour
{
	public GameObject playerMesh;
	// the rider's colours: MotoManager gives the player 4, the AI riders their colorIndex
	public Texture[] playerTexture = new Texture[5];

	Vector3 ridePos;
	Quaternion rideRot;

	void Awake()
	{
		ridePos = playerMesh.transform.localPosition;
		rideRot = playerMesh.transform.localRotation;
	}

	public void setPlayerTexture(int index)
	{
		playerMesh.renderer.material.mainTexture = playerTexture[index];
	}

	public void reset()
	{
		renewDrive();
	}

	// back in the saddle
	public void renewDrive()
	{
		playerMesh.transform.localPosition = ridePos;
		playerMesh.transform.localRotation = rideRot;
	}

	// thrown along the hit, lying on the road
	public void crashStrike(Vector3 relativeVelocity)
	{
		playerMesh.transform.position += relativeVelocity.normalized * 2;
		playerMesh.transform.localEulerAngles = new Vector3(90, 0, 0);
	}
}
