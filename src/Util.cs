using UnityEngine;
using System.Collections.Generic;



/// <summary>
/// Static registry of shared references: the save system, on-screen controls, the current Game, the
/// sound manager and the GUI toggle, plus input enums. Other scripts read Util.Game and
/// Util.SoundManager directly.
/// </summary>
public static class Util {
    
    public enum Directions
    {
        left, right, up, down, attack, defend, jump, non
    }
    public enum ControlTypes
    {
        GameController, Keyboard, Mouse, TouchInput
    }

    public static SaveLoad Saver;
    public static Joystick Joystick;
    public static DefendButton DefendButton;
    public static AttackButton AttackButton;
	public static LeftButton LeftButton;
	public static RightButton RightButton;
	public static JumpButton JumpButton;
    /// <summary>
    /// Starts null; CubeCannon, MakeDamage and Trigger read members of it, so it has to be set
    /// before they run.
    /// </summary>
    public static Game Game = null;
    public static List<Transform> ItemsToPickUp;
    public static bool NoCamMove;
    public static bool CamMove;
    public static GUIOnOff GuiOnOff;
    public static SoundManager SoundManager;
}
