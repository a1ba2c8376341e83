// Stand-in for NGUI's UIScrollView: the scripts only switch it on and off (enabled).
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
}
