// Stand-in for NGUI's SpringPosition: the scripts only switch it off (enabled).
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
}
