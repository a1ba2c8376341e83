/*
 * Scales the items of an NGUI scroll panel by their screen distance to a middle point and records
 * which item sits there. Start offsets the panel by one item spacing and takes the middle from
 * MiddleObj's screen position. Update then rescales every item each frame and, in vertical loop
 * mode, moves items that leave the clip area to the other end.
 */
using UnityEngine;

public class MyScrollView : MonoBehaviour
{
    public GameObject scrollPlane;
    public GameObject[] scrollItems;
	public Camera myCamera;
	public int scrollDirct = 0; // 0代表水平滚动1代表垂直滚动
	public int isLoop;
	public float itemDist;
	public GameObject MiddleObj;
	/// <summary>
	/// Index of the item last found at the middle; it keeps its old value while no item is close
	/// enough.
	/// </summary>
	public int curSelectItem=0;
	
	private float middlePosX = Screen.width / 2;
	private float middlePosY = Screen.height / 2;
	
	// Use this for initialization
	void Start()
	{
		// The camera is taken from the fifth ancestor, so this object must sit exactly that deep
		// under the camera.
		myCamera = transform.parent.parent.parent.parent.parent.GetComponent<Camera>(); 
		if (scrollDirct == 0)
		{
			Vector3 pPos = scrollPlane.transform.localPosition;
			// Moving the panel by itemDist while setting the clip centre to -itemDist keeps the
			// visible window in place and shifts the content by one spacing.
			scrollPlane.transform.localPosition = new Vector3(itemDist + pPos.x, pPos.y, 0);
			
			Vector4 tem = scrollPlane.GetComponent<UIPanel>().clipRange;
        	scrollPlane.GetComponent<UIPanel>().clipRange = new Vector4(-itemDist, 0, tem.z, tem.w);
        	
        	scrollItems[0].transform.localScale = new Vector3(1.1f, 1.1f, 0);
			if(MiddleObj != null)
			{
				Vector3 pos = myCamera.WorldToScreenPoint(MiddleObj.transform.position);
				middlePosX = pos.x;
			}
		}
		else
		{
			Vector3 pPos = scrollPlane.transform.localPosition;
			scrollPlane.transform.localPosition = new Vector3(pPos.x, itemDist+pPos.y, 0);

			Vector4 tem = scrollPlane.GetComponent<UIPanel>().clipRange;
        	scrollPlane.GetComponent<UIPanel>().clipRange = new Vector4(0, -itemDist , tem.z, tem.w);
            scrollItems[0].transform.localScale = new Vector3(1.1f, 1.1f, 0);
			
			if(MiddleObj != null)
			{
				Vector3 pos = myCamera.WorldToScreenPoint(MiddleObj.transform.position);
				middlePosY = pos.y;
			}

		}
	}
		
		// Update is called once per frame
		void Update () 
		{
			for (int i = 0; i < scrollItems.GetLength(0); i++)
			{
				Vector3 itemPos = myCamera.WorldToScreenPoint(scrollItems[i].transform.position);
				
			
				if (scrollDirct == 0)
				{

					// Within itemDist of the middle, the scale grows linearly from 0.8 to 1.1; for
					// example, itemDist 100 and a 50 px offset give s = 0.15 and a scale of 0.95.
					if ((itemPos.x < (middlePosX + itemDist)) && (itemPos.x > (middlePosX - itemDist)))
					{
						float scale = itemDist - Mathf.Abs(middlePosX - itemPos.x);
						float s = scale / itemDist * 0.3f;
						scrollItems[i].transform.localScale = new Vector3(0.8f + s, 0.8f + s, 0);
						
						// In horizontal mode an item is selected when it is within 10 px of the
						// middle.
						if(itemPos.x<middlePosX+10 && itemPos.x > middlePosX - 10)
						{
							curSelectItem = i;
						}
						
					}
					else
					{
						scrollItems[i].transform.localScale = new Vector3(0.8f, 0.8f, 0);
					}
				}
				else
				{

					if(isLoop==1)
					{
						Vector4 tem = scrollPlane.GetComponent<UIPanel>().clipRange;
						// An item more than half the clip height from the middle jumps by item
						// count times itemDist; for example, 5 items spaced 100 apart move 500, so
						// the list wraps endlessly.
						if(itemPos.y<middlePosY-(tem.w/2))
						{
							scrollItems[i].transform.localPosition = 
							new Vector3(0, scrollItems[i].transform.localPosition.y+scrollItems.GetLength(0)*itemDist, 0);
						}
						else if(itemPos.y>middlePosY+(tem.w/2))
						{
							scrollItems[i].transform.localPosition = 
							new Vector3(0, scrollItems[i].transform.localPosition.y-scrollItems.GetLength(0)*itemDist, 0);
						}
					}
					
					
					if ((itemPos.y < (middlePosY + itemDist)) && (itemPos.y > (middlePosY - itemDist)))
					{
						float scale = itemDist - Mathf.Abs(middlePosY - itemPos.y);
						float s = scale / itemDist * 0.3f;
						scrollItems[i].transform.localScale = new Vector3(0.8f + s, 0.8f + s, 0);

						// In vertical mode an item is selected only within 1 px of the middle.
						if(itemPos.y<middlePosY+1 & itemPos.y > middlePosY-1)
						{
							curSelectItem = i;
						}
					}
					else
					{
						scrollItems[i].transform.localScale = new Vector3(0.8f, 0.8f, 0);
					}
				}
			}
		}
}
