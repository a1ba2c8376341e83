using UnityEngine;

public class SceneLoader : MonoBehaviour
{
	public static Biker[] aiInfo = new Biker[6];
}
