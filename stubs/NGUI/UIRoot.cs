// Stand-in for NGUI's UIRoot: the scripts only hold a reference to it.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
}
