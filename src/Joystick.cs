using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// On-screen stick driven by touch, and optionally by mouse, WASD or gamepad axes; Position, Angle
/// and Magnitude are the outputs other code reads.
/// </summary>
public class Joystick : MonoBehaviour
{
    #region Joystick Panel Properties
    /// <summary>
    /// Size of background panel(width and height will be the same) in percent of screen height.
    /// </summary>
    public float BackGroundSizeInPercent;
    /// <summary>
    /// Size of joystick panel(width and height will be the same) in percent of screen height.
    /// </summary>
    private float JoystickSizeInPercent;
    /// <summary>
    /// Allowable percent of joystick radius going outside.
    /// </summary>
    private float RadiusInPercent;
    /// <summary>
    /// Padding Left in percent of screen width.
    /// </summary>
    public float PaddingLeft;
    /// <summary>
    /// Padding Bottom in percent of screen Height.
    /// </summary>
    public float PaddingBot;
    private float RealPadding;

    /// <summary>
    /// Position of joystickPanel. X and Y values are in range of -1 .. 1. Y shows vertical proection, X - horizontal value.
    /// </summary>
    public Vector2 Position;
    /// <summary>
    /// Angle of joystick panel relative to center.
    /// </summary>
    public float Angle;
    /// <summary>
    /// Magnitude of joystickPanel. From 0 to 1.
    /// </summary>
    public float Magnitude;
    private float radius;
   
    #endregion
    #region Calculated Properties

    /// <summary>
    /// Position of the knob in GUI coordinates.
    /// </summary>
    private Rect GUIRectInside;
    /// <summary>
    /// Position of the background ring in GUI coordinates.
    /// </summary>
    private Rect GUIRectOutside;
    /// <summary>
    /// Center of joystick panel in GUI coordinates.
    /// </summary>
    private Vector2 center;

    /// <summary>
    /// Size of the knob.
    /// </summary>
    private float InsideSize;
    /// <summary>
    /// Size of the background ring.
    /// </summary>
    private float OutsideSize;
    private float trans;
    #endregion

    public bool mousetest = false;
    public bool GameController = false;

    private Image JoystickOutsideImage;
    private Image JoystickInsideImage;
    private GameObject canvas;
    private RectTransform OutsideTransform;
    private RectTransform InsideTransform;
    private RectTransform CanvasTransform;
    private float radCanvas=0;
    /// <summary>
    /// 11 is the "no finger held" marker used throughout; any other value means a touch, mouse (0)
    /// or gamepad (0) currently owns the stick.
    /// </summary>
    public int fingerID = 11;
    private Rect TouchRect;
    private string BTNPress = "ButtonPress";
    private string BTNPress2 = "ButtonPress2";
    public bool keyboardTest;

    bool clicked = false;
    bool padHeld = false;
    private Animator Anim;
    public float PaddingLeftTemp=0;
    public float PaddingBotTemp=0;

    /// <summary>
    /// Start looks the UI objects up by name, so a scene must contain objects named Canvas,
    /// JoystickOutside and JoystickInside, the last with an Animator.
    /// </summary>
    public void Start()
    {
      
        canvas = GameObject.Find("Canvas");
        JoystickOutsideImage = GameObject.Find("JoystickOutside").GetComponent<Image>();
        JoystickInsideImage = GameObject.Find("JoystickInside").GetComponent<Image>();
        Anim = JoystickInsideImage.GetComponent<Animator>();
        SetSize();
		Reset();
        Util.Joystick = this;
    }
    /// <summary>
    /// Sizes are computed twice: once in canvas units for the UI RectTransforms, and once in screen
    /// pixels with a flipped Y for hit testing and CalcResult. Call again whenever the saved button
    /// size changes.
    /// </summary>
    public void SetSize()
    {
        // SetSize can run before Start, so the object lookups are repeated here when they have not
        // happened yet.
        if (null==canvas)
        {
            canvas = GameObject.Find("Canvas");
            JoystickOutsideImage = GameObject.Find("JoystickOutside").GetComponent<Image>();
            JoystickInsideImage = GameObject.Find("JoystickInside").GetComponent<Image>();
            Anim = JoystickInsideImage.GetComponent<Animator>();
        }
		CanvasTransform = canvas.GetComponent<RectTransform>();
        OutsideTransform = JoystickOutsideImage.GetComponent<RectTransform>();
        InsideTransform = JoystickInsideImage.GetComponent<RectTransform>();
		OutsideTransform.anchoredPosition = Vector2.zero;
	    InsideTransform.anchoredPosition = Vector2.zero;
        // Both paddings are derived from the saved button size, not from PaddingLeft and
        // PaddingBot; with ButtonSize 10 this gives 3.57% of canvas width and 5% of canvas height.
        PaddingLeftTemp = Util.Saver.ButtonSize / 2.8f;
        PaddingBotTemp = Util.Saver.ButtonSize / 2;
        // The outer ring is ButtonSize percent of the canvas width; the knob is 45% of that and
        // its travel in canvas units is 29%. For example, on a 1000-wide canvas with ButtonSize 10
        // these are 100, 45 and 29.
        OutsideSize = (CanvasTransform.sizeDelta.x / 100 * Util.Saver.ButtonSize);
        Debug.Log(CanvasTransform.sizeDelta.x / 100+"=CANVAS X");
        InsideSize = OutsideSize * 45 / 100;
        radCanvas = OutsideSize * 29 / 100;
        OutsideTransform.sizeDelta = new Vector2(OutsideSize, OutsideSize);
        InsideTransform.sizeDelta = new Vector2(InsideSize, InsideSize);
        OutsideTransform.anchoredPosition += new Vector2(CanvasTransform.sizeDelta.x / 100 * PaddingLeftTemp, CanvasTransform.sizeDelta.y / 100 * PaddingBotTemp);
        InsideTransform.anchoredPosition = new Vector2(CanvasTransform.sizeDelta.x / 100 * PaddingLeftTemp+OutsideSize/2 - InsideSize/2, OutsideSize/2);
        // From here on the values are in screen pixels, and OutsideSize and InsideSize are
        // overwritten. The pixel travel radius is 27% of the ring, while the UI knob moves by
        // radCanvas (29%), so the drawn knob slightly overshoots the measured one.
        OutsideSize = Screen.width/100f * Util.Saver.ButtonSize;
        Debug.Log((Screen.width/100f));
        InsideSize = OutsideSize * 45 / 100;
        radius = OutsideSize * 27 / 100;
        float trans = OutsideSize+ (Screen.height / 100f) * PaddingBotTemp;
        GUIRectOutside = new Rect(Screen.width / 100f * PaddingLeftTemp,
                                  Screen.height - OutsideSize - Screen.height / 100f * PaddingBotTemp,
                                  OutsideSize, OutsideSize);
        // The touch zone starts at the left screen edge and is enlarged by 1.3 to 1.5 times around
        // the ring, so touches that land a little outside the graphic still grab the stick.
        TouchRect = new Rect(0,
                                  Screen.height - trans * 1.3f,
                                  GUIRectOutside.xMax * 1.3f, GUIRectOutside.yMax * 1.5f);
        GUIRectInside = new Rect(Screen.width / 100f * PaddingLeftTemp + OutsideSize/2 - InsideSize/2,
                                  Screen.height - OutsideSize/2-InsideSize/2,
                                  InsideSize, InsideSize);
        // The stick centre in GUI coordinates, with the origin at the top left; StickPosition and
        // CalcResult measure offsets from it.
        center = GUIRectOutside.center;
        Reset();
    }
	// Update is called once per frame
	void Update () 
    {
        TouchHandle();
        if (mousetest)
        {
            MouseTest();
        }
        if (keyboardTest)
        {
            KeyBoardTest();
        }
        if (GameController)
        {
            GameControllerTest();
        }
    }

    /// <summary>
    /// Any non-zero axis claims the stick with fingerID 0. Once both axes return to zero, the stick
    /// recentres, fingerID goes back to 11 and touch can take over again.
    /// </summary>
    void GameControllerTest()
    {
        if (Input.GetAxis("Horizontal") != 0 || Input.GetAxis("Vertical") != 0)
        {
            fingerID = 0;
            padHeld = true;
            Position.x = Input.GetAxis("Horizontal");
            Position.y = Input.GetAxis("Vertical");
            // Atan2(x, y) gives degrees measured clockwise from straight up: (1,0) gives 90 and
            // (0,-1) gives 180.
            Angle = Mathf.Atan2(Position.x, Position.y) * Mathf.Rad2Deg;
            Magnitude = Position.magnitude;
            float length = Position.magnitude * radius;            
            // For a non-zero Position, Position * length / magnitude reduces to Position * radius;
            // Y is subtracted because GUI Y points down.
            GUIRectInside.x = (center + Position * length / Position.magnitude).x - InsideSize / 2;
            GUIRectInside.y = (center - Position * length / Position.magnitude).y - InsideSize / 2;
            InsideTransform.anchoredPosition = OutsideTransform.anchoredPosition + OutsideTransform.sizeDelta / 2;
            InsideTransform.anchoredPosition += Position * radCanvas;
        }
        else if (padHeld)
        {
            padHeld = false;
            fingerID = 11;
            Position.x = Input.GetAxis("Horizontal");
            Position.y = Input.GetAxis("Vertical");
            GUIRectInside.x = center.x-InsideSize/2;
            GUIRectInside.y = center.y - InsideSize / 2;
            Magnitude = Position.magnitude;
            Reset();
        }
    }

   
    /// <summary>
    /// Touch handling runs in three passes in a fixed order: begin, then drag, then release. Each
    /// of the first two returns as soon as it acts, so only one touch drives the stick per frame.
    /// </summary>
    void TouchHandle()
    {
        
        //if currently not dragging. .
        for (int i = 0; i < Input.touchCount; ++i)
        {
            if (Input.touches[i].phase == TouchPhase.Began)
            {
                // A new touch is accepted only while no finger owns the stick; a second finger
                // inside the zone is ignored.
                if (fingerID == 11)
                {

                    Vector2 mousepos = MousePos(Input.touches[i].position);
                    //if finger is inside this stick's touch area. .
                    if (IsTouchInside(mousepos))
                    {
                        Anim.Play(BTNPress, 0, 0);
                        //then assign variables and leave this loop.              
                        fingerID = Input.touches[i].fingerId;
                        //we don't need to have finger position to calculate position of joystick during one touch. . 
                        GUIRectInside.x = StickPosition(mousepos).x - InsideSize / 2;
                        GUIRectInside.y = StickPosition(mousepos).y - InsideSize / 2;
                        InsideTransform.anchoredPosition = GUIRectInside.center;
                        //calculate results of Joystick.
                        CalcResult();
                        // The UI knob is positioned from Position rather than from GUIRectInside,
                        // because the two use different coordinate systems; this overwrites the
                        // value set two lines earlier.
                        InsideTransform.anchoredPosition = OutsideTransform.anchoredPosition + OutsideTransform.sizeDelta / 2;
                        InsideTransform.anchoredPosition += Position * radCanvas;
                        return;
                    }
                }
            }
        }
        for (int i = 0; i < Input.touchCount; ++i)
        {
            if (Input.touches[i].phase == TouchPhase.Moved || Input.touches[i].phase == TouchPhase.Stationary)
            {
                // A finger that slid into the zone without a Began event inside it can also claim
                // the stick here.
                if ((fingerID == Input.touches[i].fingerId)||((fingerID == 11)&&IsTouchInside(MousePos(Input.touches[i].position))))
                {
                    Vector2 mousepos = MousePos(Input.touches[i].position);
                    fingerID = Input.touches[i].fingerId;
                    GUIRectInside.x = StickPosition(mousepos).x - InsideSize / 2;
                    GUIRectInside.y = StickPosition(mousepos).y - InsideSize / 2;
                    CalcResult();
                    InsideTransform.anchoredPosition = OutsideTransform.anchoredPosition + OutsideTransform.sizeDelta / 2;
                    InsideTransform.anchoredPosition += Position * radCanvas;
                    return;
                
                }
            }
           
        }
        for (int i = 0; i < Input.touchCount; ++i)
        {
            if (Input.touches[i].phase == TouchPhase.Ended || Input.touches[i].phase == TouchPhase.Canceled)
            {
                // Only the owning finger's release, or its cancel, recentres the stick.
                if (fingerID == Input.touches[i].fingerId)
                {
                    fingerID = 11;
                    Anim.Play(BTNPress2, 0, 0);

                    GUIRectInside.x = center.x - InsideSize / 2;
                    GUIRectInside.y = center.y - InsideSize / 2;
                    Reset();
                }
            }
           
        }

    }
    //Changing Input.MousePosition to GUI input position.
    Vector2 MousePos(Vector3 mouspos)
    {
        // Unity touch and mouse positions have their origin at the bottom left; flipping Y matches
        // the top-left GUI rects.
        return new Vector2(mouspos.x, Screen.height - mouspos.y);
    }
    /// <summary>
    /// Will return true, if input touch position is inside Joystick Area.
    /// </summary>
    /// <param name="mousepos"></param>
    /// <returns></returns>
    bool IsTouchInside(Vector2 mousepos)
    {
        return TouchRect.Contains(mousepos);
    }
    /// <summary>
    /// Updating InsideRect if input position is outside circle.
    /// </summary>
    /// <param name="mousepos"></param>
    /// <returns></returns>
    Vector2 StickPosition(Vector2 mousepos)
    {
        // Clamps the knob to the circle of the given radius around the centre, keeping the
        // direction. A point exactly at the centre returns the centre, which avoids dividing by a
        // zero length.
        Vector2 newpos = mousepos - center;
        float length = newpos.magnitude;
        if (length > radius) { length = radius; }
        if (length == 0)
        {
            return GUIRectOutside.center;
        }
        return center + newpos * length / newpos.magnitude;
    }
    /// <summary>
    /// Updating Joystick result values. X and Y from -1 to 1,angle and magnitude.
    /// </summary>
    void CalcResult()
    {
        // A knob centred exactly on the GUI origin is read as "no input" and zeroes all outputs.
        if (GUIRectInside.center.x == 0)
        {
            if (GUIRectInside.center.y == 0)
            {
                Position.x = 0;
                Position.y = 0;
                Angle = 0;
                Magnitude = 0;
                return;
            }
        }
        // Position is the knob offset divided by radius, so each component lies in -1..1 and the
        // magnitude is at most 1. Y is negated back so that up is positive.
        Position.x = (GUIRectInside.center.x - center.x) / radius;
        Position.y = (center.y - GUIRectInside.center.y) / radius;
        Angle = Mathf.Atan2(Position.x, Position.y) * Mathf.Rad2Deg;
        Magnitude = Position.magnitude;
    }
    /// <summary>
    /// True whenever the stick is deflected, whatever the input source; a touch held exactly at the
    /// centre reports false.
    /// </summary>
    public bool IsFingerDown()
    {
        if (Position != Vector2.zero)
            return true;
        else
            return false;
    }
    /// <summary>
    /// Reseting joystick variables.
    /// </summary>
    public void Reset()
    {
        Position = Vector2.zero;
        Angle = 0;
        Magnitude = 0;
        // Reset only recentres the UI knob and clears the outputs. Callers reset fingerID and
        // GUIRectInside themselves.
        InsideTransform.anchoredPosition = OutsideTransform.anchoredPosition + OutsideTransform.sizeDelta / 2;
    }
    void MouseTest()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Only a press inside the zone takes the stick; it is released through the clicked path.
            Vector2 mousepos = MousePos(Input.mousePosition);
            if (IsTouchInside(mousepos))
            {
                fingerID = 0;
                Anim.Play(BTNPress, 0, 0);
                //then assign variables and leave this loop.              
                //we don't need to have finger position to calculate position of joystick during one touch. . 
                GUIRectInside.x = StickPosition(mousepos).x - InsideSize / 2;
                GUIRectInside.y = StickPosition(mousepos).y - InsideSize / 2;
                InsideTransform.anchoredPosition = GUIRectInside.center;
                //calculate results of Joystick.
                CalcResult();
                clicked = true;
                InsideTransform.anchoredPosition = OutsideTransform.anchoredPosition + OutsideTransform.sizeDelta / 2;
                InsideTransform.anchoredPosition += Position * radCanvas;
                return;
            }
        }
            if (Input.GetMouseButton(0)&&clicked)
            {

                Vector2 mousepos = MousePos(Input.mousePosition);
                GUIRectInside.x = StickPosition(mousepos).x - InsideSize / 2;
                GUIRectInside.y = StickPosition(mousepos).y - InsideSize / 2;
                CalcResult();
                InsideTransform.anchoredPosition = OutsideTransform.anchoredPosition + OutsideTransform.sizeDelta / 2;
                InsideTransform.anchoredPosition += Position * radCanvas;
                return;
              
            }
            else
                if (Input.GetMouseButtonUp(0) && clicked)
                {
                Anim.Play(BTNPress2, 0, 0);
                    fingerID = 11;
                    clicked = false;
                    GUIRectInside.x = center.x - InsideSize / 2;
                    GUIRectInside.y = center.y - InsideSize / 2;
                    Reset();
                }
    }
    /// <summary>
    /// Later checks override earlier ones, so opposite keys resolve by order. Diagonals use 0.71,
    /// close to 1/sqrt 2, which keeps the magnitude at about 1.
    /// </summary>
    void KeyBoardTest()
    {
        if (Input.GetKey(KeyCode.A))
            Position.Set(-1, 0);
        if (Input.GetKey(KeyCode.D))
            Position.Set(1, 0);
        if (Input.GetKey(KeyCode.W))
            Position.Set(0, 1);
        if (Input.GetKey(KeyCode.S))
            Position.Set(0, -1);
        if ((Input.GetKey(KeyCode.A) && Input.GetKey(KeyCode.W)))
            Position.Set(-.71f, .71f);
        if ((Input.GetKey(KeyCode.D) && Input.GetKey(KeyCode.S)))
            Position.Set(.71f, -.71f);
        if ((Input.GetKey(KeyCode.W) && Input.GetKey(KeyCode.D)))
            Position.Set(.71f, .71f);
        if ((Input.GetKey(KeyCode.S) && Input.GetKey(KeyCode.A)))
            Position.Set(-.71f, -.71f);
        // With no key held, a touch or the mouse that holds the stick keeps its Position.
        if (!Input.GetKey(KeyCode.S) && !Input.GetKey(KeyCode.W) && !Input.GetKey(KeyCode.D) && !Input.GetKey(KeyCode.A) && fingerID == 11)
            Position = Vector2.zero;
        Angle = Mathf.Atan2(Position.x, Position.y) * Mathf.Rad2Deg;
        Magnitude = Position.magnitude;
    }


}
