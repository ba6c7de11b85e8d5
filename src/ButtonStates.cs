/*
 * Four states for a button: untouched, first touched, held and released.
 */
using UnityEngine;


public enum ButtonStates 
{
    NOTOUCH, FIRSTTOUCH, STAY, LEAVE
}
