/*
 * Scales this UI star toward full unit size once Grow is called. Game calls Grow on each end-menu
 * star the player earned.
 */
using UnityEngine;

public class EndMenuStar : MonoBehaviour {

    RectTransform myTransform;
    /// <summary>
    /// Target scale that Update eases toward.
    /// </summary>
    Vector3 size = new Vector3(1,1,1);
    bool growing = false;
    float LerpTime;
	// Use this for initialization
	void Start () {
        myTransform = GetComponent<RectTransform>();
	}
	
	// Update is called once per frame
	void Update () {
	if(growing)
        {
            // LerpTime starts at 0 and rises each frame, so each step closes a larger share of the
            // remaining gap, and growth speeds up toward the end.
            myTransform.localScale = Vector3.Lerp(myTransform.localScale, size, LerpTime);
            LerpTime += Time.deltaTime;
            if(LerpTime >= 1)
            {
                growing = false;
            }
        }
	}
    public void Grow()
    {
        growing = true ;
        LerpTime = 0;
    }
}
