using UnityEngine;

public class Shadow : MonoBehaviour
{
	public static Shadow instance;

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		instance = null;
	}

	// lies on the road under the player's moto
	void LateUpdate()
	{
		if(GameController.instance.playerMoto != null)
		{
			transform.position = GameController.instance.playerMoto.transform.position;
		}
	}
}
