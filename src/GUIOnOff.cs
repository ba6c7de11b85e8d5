/*
 * Slides the on-screen controls in at level start and out at level end. Start registers this
 * component as Util.GuiOnOff and hides the joystick, buttons and stars. Game's StartGame then
 * calls Init, which shows them, records their laid-out positions as on-screen targets, pushes them
 * 300 units off screen and starts sliding them back. Game calls StartLerpToOffPos on death or win
 * to slide them out again. Update runs one slide at a time, and both slides share LerpTime. The
 * Stars panel is only handled when the loaded scene index is not 0.
 */
using UnityEngine.UI;
using UnityEngine;

public class GUIOnOff : MonoBehaviour
{

    public Image JsOutside;
    public Image JsInside;
    public Image AttackButton;
    public Image JumpButton;
    public Image Stars;
    RectTransform JsORect;
    RectTransform JsIRect;
    RectTransform ABRect;
    RectTransform JBRect;
    RectTransform StarsRect;

    
    /// <summary>
    /// On-screen targets, captured in Init from the positions the layout gave each control.
    /// </summary>
    Vector2 JsOutsidePos;
    Vector2 JsInsidePos;
    Vector2 AttackButtonPos;
    Vector2 JumpButtonPos;
    Vector2 StarsPos;
   
    /// <summary>
    /// Off-screen targets, each 300 units away from its on-screen position.
    /// </summary>
    Vector2 JsOutsideOffPos;
    Vector2 JsInsideOffPos;
    Vector2 AttackButtonOffPos;
    Vector2 JumpButtonOffPos;
    Vector2 StarsOffPos;

    /// <summary>
    /// Time since the current slide began; it is also used as the Lerp factor and ends the slide
    /// once it reaches 1.
    /// </summary>
    float LerpTime;
    bool LerpingToPos = false;
    bool LerpingToOffPos = false;


    public void Start()
    {
        // Registered here so that Game can reach this instance through Util when it calls Init and
        // StartLerpToOffPos.
        Util.GuiOnOff = this;

        // These lookups replace any values set in the Inspector. GameObject.Find only returns
        // active objects, so each control has to be active when Start runs.
        JsOutside = GameObject.Find("JoystickOutside").GetComponent<Image>();
        JsInside = GameObject.Find("JoystickInside").GetComponent<Image>();
        AttackButton = GameObject.Find("AttackButton").GetComponent<Image>();
        JumpButton = GameObject.Find("JumpButton").GetComponent<Image>();

        JsORect = JsOutside.GetComponent<RectTransform>();
        JsIRect = JsInside.GetComponent<RectTransform>();
        ABRect = AttackButton.GetComponent<RectTransform>();
        JBRect = JumpButton.GetComponent<RectTransform>();

        // The images are hidden but stay in place, so their laid-out positions are still there for
        // Init to read.
        AttackButton.enabled = false;
        JumpButton.enabled = false;
       
        JsOutside.enabled = false;
        JsInside.enabled = false;
        // Stars is not looked up by name like the other images, so it has to be assigned before
        // Start runs whenever the scene index is not 0.
        if (Application.loadedLevel != 0)
        {
            StarsRect = Stars.GetComponent<RectTransform>();
            var list = Stars.GetComponentsInChildren<Image>();
            foreach (Image im in list)
            {
                im.enabled = false;
            }
        }

    }

    /// <summary>
    /// This must run after Start, because it uses the RectTransforms that Start cached.
    /// </summary>
    public void Init()
    {
        JsOutside.enabled = true;
        JsInside.enabled = true;
        AttackButton.enabled = true;
        JumpButton.enabled = true;
        
        if (Application.loadedLevel != 0)
        {
            var list = Stars.GetComponentsInChildren<Image>();

            foreach (Image im in list)
            {
                im.enabled = true;
            }
            // Read only after the star images are enabled. In scene 0 StarsPos stays at its
            // default value.
            StarsPos = StarsRect.anchoredPosition;
        }
        
        JsOutsidePos = JsORect.anchoredPosition;
        JsInsidePos = JsIRect.anchoredPosition;
        AttackButtonPos = ABRect.anchoredPosition;
        JumpButtonPos = JBRect.anchoredPosition;
        // pos is a Vector3 made from a Vector2 with z = 0. Assigning it back to anchoredPosition
        // drops z. Example: a joystick at x = 120 is moved to x = -180, and that becomes its
        // off-screen target.
        Vector3 pos = JsOutsidePos;
        pos.x -= 300;
        JsORect.anchoredPosition = pos;
        JsOutsideOffPos = pos;

        pos = JsInsidePos;
        pos.x -= 300;
        JsIRect.anchoredPosition = pos;
        JsInsideOffPos = pos;

        pos = AttackButtonPos;
        pos.x += 300;
        ABRect.anchoredPosition = pos;
        AttackButtonOffPos = pos;

        pos = JumpButtonPos;
        pos.x += 300;
        JBRect.anchoredPosition = pos;
        JumpButtonOffPos = pos;

        // In scene 0 this offsets the default StarsPos, but the result is only used inside the
        // guard below.
        pos = StarsPos;
        pos.y += 300;
        if (Application.loadedLevel != 0)
        {
            StarsRect.anchoredPosition = pos;
            StarsOffPos = pos;
        }
          
       
        // The controls now sit off screen, so this slide brings them in from the edges.
        StartLerpToPos();
    }
    void Update()
    {
       // LerpingToPos is checked first. The Start methods clear the other flag, so only one slide
       // is active at a time anyway.
       if (LerpingToPos)
        {
            // Each Lerp moves from the current position toward the target. Example at 60 fps: the
            // first frame uses t = 0 and does not move, the next closes about 1.7 percent of the
            // gap, and later frames close more.
            JsORect.anchoredPosition = Vector2.Lerp(JsORect.anchoredPosition, JsOutsidePos, LerpTime);
            JsIRect.anchoredPosition = Vector2.Lerp(JsIRect.anchoredPosition, JsInsidePos, LerpTime);
            ABRect.anchoredPosition = Vector2.Lerp(ABRect.anchoredPosition, AttackButtonPos, LerpTime);
            JBRect.anchoredPosition = Vector2.Lerp(JBRect.anchoredPosition, JumpButtonPos, LerpTime);
            if (Application.loadedLevel != 0)
            {
                StarsRect.anchoredPosition = Vector2.Lerp(StarsRect.anchoredPosition, StarsPos, LerpTime);
            }

            // Time.deltaTime is scaled, so a paused game (timeScale 0) freezes the slide.
            LerpTime += Time.deltaTime;
            if (LerpTime >= 1f)
            {
                LerpingToPos = false;
            }
        }
       else if (LerpingToOffPos)
        {
            JsORect.anchoredPosition = Vector2.Lerp(JsORect.anchoredPosition, JsOutsideOffPos, LerpTime);
            JsIRect.anchoredPosition = Vector2.Lerp(JsIRect.anchoredPosition, JsInsideOffPos, LerpTime);
            ABRect.anchoredPosition = Vector2.Lerp(ABRect.anchoredPosition, AttackButtonOffPos, LerpTime);
            JBRect.anchoredPosition = Vector2.Lerp(JBRect.anchoredPosition, JumpButtonOffPos, LerpTime);
            if (Application.loadedLevel != 0)
            {
                StarsRect.anchoredPosition = Vector2.Lerp(StarsRect.anchoredPosition, StarsOffPos, LerpTime);
            }
            LerpTime += Time.deltaTime;
            if (LerpTime >= 1f)
            {
                LerpingToOffPos = false;
            }
        }

    }

    public void StartLerpToPos()
    {

        // Resetting LerpTime restarts the easing, even if a slide is halfway through.
        LerpTime = 0;
        LerpingToPos = true;
        LerpingToOffPos = false;
    }
    public void StartLerpToOffPos()
    {
        // The slide starts from wherever the controls are now, so an unfinished slide-in turns
        // straight back out.
        LerpTime = 0;
        LerpingToOffPos = true;
        LerpingToPos = false;
    }
}
