/*
 * Turns touch, mouse, Space key or pad button input into a per-frame press state for an on-screen
 * jump button. SetSize sizes the UI image in canvas units and builds a screen hit rectangle in
 * pixels with the y axis flipped. Update runs the touch pass first, then the enabled test passes,
 * and each pass can overwrite currentState. fingerID records which input owns the press and is
 * shared by every pass. A press reports FIRSTTOUCH for one frame, then STAY, then LEAVE for one
 * frame, then NOTOUCH.
 */
using UnityEngine;
using UnityEngine.UI;
public class JumpButton : MonoBehaviour
{
    /// <summary>
    /// Size of button image( Button looks like Round image) in percent of screen height.
    /// </summary>
    public float SizeInPercent;
    /// <summary>
    /// Position of Button in GUI coordinates.
    /// </summary>
    private Rect ButtonRect;
    /// <summary>
    /// Current State of button accroding to touches.
    /// CurrentState can be : 
    /// NOTOUCH,
    /// LEAVE,
    /// FIRSTTOUCH,
    /// STAY
    /// </summary>
    public ButtonStates currentState;
    /// <summary>
    /// Set this bool to true if you want to test button with SPACE button of keyboard. default is false.
    /// </summary>
    public bool KeyboardTest = false;
    public bool GameController = false;
    public bool mouseTest = false;
    private SaveLoad saver;
    private Image ButtonImage;
    private RectTransform CanvasTransform;
    private RectTransform ButtonTransform;
    private Animator anim;
    public bool Interactable;
    /// <summary>
    /// Padding right in percent of screen width.
    /// </summary>
    public float paddingRight;
    /// <summary>
    /// Padding bottom in percent of screen height.
    /// </summary>
    public float paddingBot;
    public float PaddingRightTemp;
    public float PaddingBotTemp;
    public Texture2D tex;
    /// <summary>
    /// 11 means no owner; the key and pad passes store 0, the mouse pass stores 1, and touches
    /// store their fingerId.
    /// </summary>
    private int fingerID = 11;
    private string BTNPress = "ButtonPress";
    private string BTNPress2 = "ButtonPress2";
    void Start()
    {
        Util.JumpButton = this;
        saver = Util.Saver;
        ButtonImage = GameObject.Find("JumpButton").GetComponent<Image>();
        ButtonTransform = ButtonImage.GetComponent<RectTransform>();
        CanvasTransform = GameObject.Find("Canvas").GetComponent<RectTransform>();
        anim = ButtonImage.GetComponent<Animator>();
        Interactable = true;
        SetSize();
    }
    void OnGUI()
    {
    }
    public void SetSize()
    {
        // Start assigns saver before calling this, so the early return only covers calls made
        // before Start has run.
        if (null == saver) return;
        //Button's Texture size according to Screen Height.
        float Bsize = (Screen.height * saver.ButtonSize) / 100;
        float Hsize = (CanvasTransform.sizeDelta.y * saver.ButtonSize) / 100;
        //Button's Padding bottom and right. 
        PaddingBotTemp = (Screen.height * paddingBot) / 100;
        PaddingRightTemp = (Screen.width * paddingRight) / 100;
        PaddingBotTemp = Util.Saver.ButtonSize*1.95f;
        PaddingRightTemp = Util.Saver.ButtonSize*2.6f;
        // trans converts the canvas-unit bottom padding into a fraction of canvas height, so that
        // it can be applied to Screen.height below.
        float trans = PaddingBotTemp / CanvasTransform.sizeDelta.y;
        Debug.Log((CanvasTransform.sizeDelta.y));
        ButtonTransform.sizeDelta = new Vector2(Hsize, Hsize);
        ButtonTransform.anchoredPosition = new Vector2(0 - PaddingRightTemp, 0 + PaddingBotTemp);
        Debug.Log((trans));
        // The rectangle uses top-left GUI coordinates to match MousePos. With a 1920x1080 screen
        // and Bsize 108, it starts at x 1650 and is 216 wide; its height of 1080 lets it reach
        // past the bottom edge.
        ButtonRect = new Rect(Screen.width - Bsize * 2.5f, //X
                               Screen.height - Screen.height * trans - Bsize, //Y
                               Bsize * 2f, Bsize * 10f); //size
    }
    /// <summary>
    /// Checking if we have a touch with our button and calc state of button.
    /// </summary>
    void checkState()
    {
        // With no owner, the state is reset to NOTOUCH every frame, so LEAVE lasts one frame. The
        // first Began touch inside the rectangle claims the button.
        if (fingerID == 11)
        {
            currentState = ButtonStates.NOTOUCH;
            for (int i = 0; i < Input.touchCount; ++i)
            {
                if (Input.touches[i].phase == TouchPhase.Began)
                {
                    Vector2 mousepos = MousePos(Input.touches[i].position);
                    if (IsTouchInside(mousepos))
                    {
                        anim.Play(BTNPress, 0, 0);
                        currentState = ButtonStates.FIRSTTOUCH;
                        fingerID = Input.touches[i].fingerId;
                        return;
                    }
                }
            }
        }
        else
        {

            for (int i = 0; i < Input.touchCount; ++i)
            {
                if (Input.touches[i].fingerId == fingerID)
                {
                    // Once a finger owns the button, holding counts as STAY wherever that finger
                    // moves. If the owning finger is missing from the touch list, currentState
                    // keeps its last value.
                    if (Input.touches[i].phase == TouchPhase.Stationary || Input.touches[i].phase == TouchPhase.Moved)
                    {
                        Vector2 mousepos = MousePos(Input.touches[i].position);
                        // currentState can be NOTOUCH here when a later pass in Update overwrote
                        // it on an earlier frame; a touch inside the rectangle then reports a
                        // fresh FIRSTTOUCH.
                        if ((currentState == ButtonStates.NOTOUCH) && (IsTouchInside(mousepos)))
                        {

                            anim.Play(BTNPress, 0, 0);
                            currentState = ButtonStates.FIRSTTOUCH;
                            fingerID = Input.touches[i].fingerId;
                            return;
                        }
                        else
                        {

                            currentState = ButtonStates.STAY;
                            return;
                        }
                    }
                }
            }
            // Release is checked only after the hold pass has found nothing; a Canceled touch
            // releases as an Ended one does.
            for (int i = 0; i < Input.touchCount; ++i)
            {
                if (Input.touches[i].fingerId == fingerID)
                {
                    if (Input.touches[i].phase == TouchPhase.Ended || Input.touches[i].phase == TouchPhase.Canceled)
                    {
                        currentState = ButtonStates.LEAVE;
                        anim.Play(BTNPress2, 0, 0);
                        fingerID = 11;
                        return;
                    }

                }
            }
        }
    }

    /// <summary>
    /// The mouse claims the button only with a press inside the rectangle. While any owner holds
    /// fingerID, a held left button gives STAY and its release gives LEAVE, whichever input made
    /// the claim.
    /// </summary>
    void MouseTest()
    {
        if (fingerID==11)
        {
            currentState = ButtonStates.NOTOUCH;
            if (Input.GetMouseButtonDown(0))
            {
                Vector2 mousepos = MousePos(Input.mousePosition);
                if (IsTouchInside(mousepos))
                {
                    anim.Play(BTNPress, 0, 0);
                    currentState = ButtonStates.FIRSTTOUCH;
                    fingerID = 1;
                    return;
                }
            }
        }
        else
            if (Input.GetMouseButton(0))
            {
                currentState = ButtonStates.STAY;
                return;
            }
            else
                if (Input.GetMouseButtonUp(0))
                {
                    currentState = ButtonStates.LEAVE;
                    anim.Play(BTNPress2, 0, 0);
                    fingerID = 11;
                    return;
                }
    }

    /// <summary>
    /// The order matters: with KeyboardTest on and Space up, KeyTest turns any state set by
    /// checkState into NOTOUCH in the same frame.
    /// </summary>
    void Update()
    {
        checkState();
       
        if (KeyboardTest)
        {
            KeyTest();
        }
        if (GameController)
        {
            GameControllerTest();
        }
        if (mouseTest)
        {
            MouseTest();
        }
    }
    void FixedUpdate()
    {
    }
   
    /// <summary>
    /// Flips y from bottom-origin screen coordinates to top-origin GUI coordinates; with a screen
    /// 1080 high, a touch at y 100 becomes 980.
    /// </summary>
    Vector2 MousePos(Vector3 mouspos)
    {
        return new Vector2(mouspos.x, Screen.height - mouspos.y);
    }
    bool IsTouchInside(Vector2 mousepos)
    {
        return ButtonRect.Contains(mousepos);
    }

    void GameControllerTest()
    {
        // The release is tested first because GetKey is already false on the release frame;
        // checking not-held first would report NOTOUCH and never LEAVE.
        if (Input.GetKeyUp(KeyCode.Joystick1Button0))
        {
            currentState = ButtonStates.LEAVE;
            anim.Play(BTNPress2, 0, 0);
            fingerID = 11;
        }
        else
            if (!Input.GetKey(KeyCode.Joystick1Button0))
            {
                currentState = ButtonStates.NOTOUCH;
            }
            else
                if (Input.GetKeyDown(KeyCode.Joystick1Button0))
                {
                    currentState = ButtonStates.FIRSTTOUCH;
                    fingerID = 0;
                    anim.Play(BTNPress, 0, 0);
               }
                else
                    if (Input.GetKey(KeyCode.Joystick1Button0))
                    {
                        currentState = ButtonStates.STAY;
                    }
    }
    void KeyTest()
    {
        if (Input.GetKeyUp(KeyCode.Space))
        {
            anim.Play(BTNPress2, 0, 0);
            currentState = ButtonStates.LEAVE;
            fingerID = 11;
        }
        else
            if (!Input.GetKey(KeyCode.Space))
            {
                currentState = ButtonStates.NOTOUCH;
            }
            else
                if (Input.GetKeyDown(KeyCode.Space))
                {
                    // The same release-first order as the pad pass applies here. anim.speed is
                    // reset so that the press animation plays at normal rate.
                    anim.speed = 1;
                    anim.Play(BTNPress, 0, 0);
                    currentState = ButtonStates.FIRSTTOUCH;
                    fingerID = 0;
                }
                else
                    if (Input.GetKey(KeyCode.Space))
                    {
                        currentState = ButtonStates.STAY;
                    }
    }
}
