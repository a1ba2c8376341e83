/*
 * Turns a GUITexture into a pressable button by hit-testing mouse or touch positions against its
 * screen rectangle. On Android, Update sends the single touch, or whichever of two touches lands
 * on the button, to TouchEvent; other platforms poll the left mouse button in HitEvent. Both set
 * isEnter when a press starts inside and set isClick only when the release also happens inside, so
 * isClick stays true until the next press clears it. The tint switches between the normal and
 * active colours only when the state changes, tracked by hasSetNormal and hasSetActive.
 */
using UnityEngine;

public class Button : MonoBehaviour {
    public bool isEnter = false;
    public bool isClick = false;

    public float leftScale = 1.0f;
    public float rightScale = 1.0f;
    public float topScale = 1.0f;
    public float bottomScale = 1.0f;

    

    /// <summary>
    /// 判断按钮是否被点击
    /// </summary>
    private void HitEvent()
    {
        Vector2 PointVec2 = Input.mousePosition;
        // A press records whether it started on the button and clears any earlier click.
        if (Input.GetMouseButtonDown(0))
        {
            if (isTexturePos(PointVec2, BtCamera))
            {
                isEnter = true;
            }
            else
            {
                isEnter = false;
            }
            isClick = false;
        }
        if (Input.GetMouseButtonUp(0))
        {
            // A click needs both a release inside and a press that began inside, so dragging onto
            // the button does not count.
            if (isTexturePos(PointVec2, BtCamera) && isEnter)
            {
                isClick = true;
            }
            isEnter = false;
        }


        GameFuncShow.Instance.FuncShowLogic();
    }

    /// <summary>
    /// 判断touch是否被当前按钮所点击到
    /// </summary>
    /// <param name="pos">当前touch对应的坐标（转换成2维的）</param>
    /// <param name="cam">按钮Texture对应的摄像机</param>
    private bool isTexturePos(Vector2 pos, Camera cam)
    {
        if (cam == null)
        {
            cam = Camera.main;
        }

        Vector3 camerPixPos;

        // Converts pixel coordinates to 0..1 screen fractions so they can be compared with the
        // camera's normalized viewport rect.
        Vector2 camerlat = new Vector2(pos.x / Screen.width, pos.y / Screen.height);

        //如果点击超出了这个camera的视角范围那么直接返回false
        if (camerlat.x<cam.rect.xMin || camerlat.x>cam.rect.xMax ||
            camerlat.y<cam.rect.yMin || camerlat.y > cam.rect.yMax)
        {
            return false;
        }

        if (cam != null)
        {
            // The button's transform position is read as a 0..1 viewport coordinate inside the
            // camera, so positions outside that range never hit.
            if (transform.position.x < 0 || transform.position.x > 1 ||
                transform.position.y < 0 || transform.position.y > 1)
            {
                return false;
            }
            // Maps the viewport position into the camera's rect; for example, rect x 0.5 with
            // width 0.5 and position x 0.2 gives 0.5 + 0.1 = 0.6 of the screen width.
            camerPixPos = new Vector3(cam.rect.x + transform.position.x * cam.rect.width, cam.rect.y + transform.position.y * cam.rect.height, 0);
        }
        else
        {
            camerPixPos = transform.position;
        }

        // These are the bottom-left and top-right corners in pixels, with the far corner offset by
        // the pixel-inset size captured at Start.
        Vector2 leftVec2 = new Vector2(camerPixPos.x * Screen.width, camerPixPos.y * Screen.height);
        Vector2 rightVec2 = new Vector2(camerPixPos.x * Screen.width + normalPixelInset.width, camerPixPos.y * Screen.height + normalPixelInset.height);

        GameFuncShow.Instance.GameShowUpdate();

        // Each edge is scaled by its own factor and shifted by the current pixel-inset offset; for
        // example, leftScale below 1 lowers the left bound and widens the hit area to the left.
        if (pos.x >= leftVec2.x * leftScale + guiTexture.pixelInset.x&&
            pos.x <= rightVec2.x * rightScale + guiTexture.pixelInset.x &&
            pos.y >= leftVec2.y * bottomScale + guiTexture.pixelInset.y &&
            pos.y <= rightVec2.y * topScale + guiTexture.pixelInset.y)
        {
            return true;
        }

        return false;
    }

    //重载方法
    private bool isTexturePos(Vector3 pos, Camera cam)
    {
        if (cam == null)
        {
            cam = Camera.main;
        }

        return isTexturePos(new Vector2(pos.x, pos.y), cam);
    }

    /// <summary>
    /// 对触摸情况进行判断
    /// </summary>
    /// <param name="PointVec2"></param>
    private void TouchEvent(Touch touch)
    {
        Vector2 PointVec2 = touch.position;
        if (touch.phase == TouchPhase.Began)
        {
            if (isTexturePos(PointVec2, BtCamera))
            {
                isEnter = true;
            }
            else
            {
                isEnter = false;
            }
            isClick = false;
        }
        //手指滑出按钮时取消点击
        if (touch.phase == TouchPhase.Moved && !isTexturePos(PointVec2, BtCamera))
        {
            isEnter = false;
            isClick = false;
        }
        // Canceled is handled like Ended, so a canceled touch that is still over the button can
        // produce a click.
        if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
        {
            if (isTexturePos(PointVec2, BtCamera)&& isEnter)
            {
                isClick = true;
            }
            isEnter = false;
        }
        
        GameFuncShow.Instance.GameShowUpdate();
    }

    //重置为常规状态
    private void SetNormal()
    {
        this.guiTexture.color = normalColor;
        this.transform.localScale = normalScale;

    }

    private void SetActived()
    {
        this.guiTexture.color = activedColor;
    }

    public bool isAccepetInput=true;
    public bool canChangeColor=true;
    private Vector3 normalScale;
    private Rect normalPixelInset;
    /// <summary>
    /// Normal is a mid grey and pressed a darker grey, both at alpha 0x80.
    /// </summary>
    private Color32 normalColor = new Color32(0x80, 0x80, 0x80, 0x80);
    private Color32 activedColor = new Color32(0x40, 0x40, 0x40, 0x80);

    private bool hasSetNormal=false;
    private bool hasSetActive = false;

    public Camera BtCamera;

    /// <summary>
    /// Start captures the scale and pixel inset; isTexturePos reads the inset size, and SetNormal
    /// restores the scale.
    /// </summary>
    void Start()
    {
        normalScale = this.transform.localScale;
        normalPixelInset = this.guiTexture.pixelInset;
    }
    void Update()
    {
        if(isAccepetInput)
         {
             if (Application.platform == RuntimePlatform.Android)
             {
                 //Android平台的判断
                 if (Input.touchCount > 0)
                 {
                     if (Input.touchCount == 1)
                     {
                         TouchEvent(Input.GetTouch(0));
                     }
                     else if (Input.touchCount == 2)
                     {
                         // With two touches, touch 0 is checked first, and only the touch over the
                         // button is processed.
                         if (isTexturePos(Input.GetTouch(0).position, BtCamera))
                         {
                             TouchEvent(Input.GetTouch(0));
                         }
                         else if (isTexturePos(Input.GetTouch(1).position, BtCamera))
                         {
                             TouchEvent(Input.GetTouch(1));
                         }
                     }
                 }
                 else
                 {
                     // With no touches isEnter is cleared, but isClick keeps its value.
                     isEnter = false;
                 }
             }
             else
             {
                  HitEvent();
             }
        
             //根据点击按下情况改变Button显示
             if(canChangeColor && isEnter)
             {
                // The paired flags make SetActived and SetNormal run only on a change, not every
                // frame.
                if(!hasSetActive)
                {
                    hasSetActive=true;
                    hasSetNormal=false;
                    SetActived();
                }
             }
             else if(!hasSetNormal)
             {
                    hasSetNormal=true;
                    hasSetActive=false;
                    SetNormal();
             }
       }
       GameFuncShow.Instance.GameShowUpdate();
    }
}
