/*
 * Moves a follower object relative to a player each physics step. Before the game runs, it eases
 * toward a point behind the player at height deltaY. While the game runs, it either drifts upward
 * with decaying speed when Util.NoCamMove is set, or keeps its x and z within dead zones around
 * the player.
 */
using UnityEngine;

public class Follow : MonoBehaviour
{
    public Transform player;
    Transform myTransform;

    bool moving;
    public bool Copter;
    public float speedUpDown;
    public float deltaY;
    public float deltaZ;
    public float xDist;
    public float zDist;
    public float yDist;

    float speed;
	void Start ()
    {
        myTransform = transform;
        if (!Copter)
        {
            Vector3 pos = myTransform.position;
            myTransform.position = pos;
        }
        speed = 2.0f;
	}
    float LerpTime;
    void FixedUpdate()
    {
        if (!Util.Game.Running)
        {
            LerpToPos();
        }
        else
            if (Util.NoCamMove)
            {
                myTransform.position += Vector3.up*Time.deltaTime*speed;
                // Each step keeps 299/300 of the speed, so from 2.0 it falls to about 0.74 after
                // 300 steps.
                speed -= speed / 300;
                if (speed < 0)
                    speed = 0;
            }
            else
            {
                float dist = myTransform.position.x - player.position.x;
                Vector3 pos = myTransform.position;
                if (dist > xDist)
                {
                    pos.x = player.position.x + xDist;
                }
                if (dist < -xDist)
                {
                    pos.x = player.position.x - xDist;
                }

                // The z window is shifted by deltaZ: with zDist 5 and deltaZ 3, the follower may
                // sit from 8 behind to 2 ahead of the player.
                dist = myTransform.position.z - player.position.z;
                if (dist > zDist - deltaZ)
                {
                    pos.z = player.position.z + zDist - deltaZ;
                }
                if (dist < -zDist - deltaZ)
                {
                    pos.z = player.position.z - zDist - deltaZ;
                }

                myTransform.position = pos;
            }
    }
    void LerpToPos()
    {
        Vector3 pos = player.position;
        pos.y = deltaY;
        pos.z-=deltaZ;
        myTransform.position = Vector3.Lerp(myTransform.position, pos, LerpTime);
        // LerpTime only grows; at a 0.02 step it rises by 0.0004 each step and reaches 1 after
        // 2500 steps.
        LerpTime += Time.deltaTime/50;
    }
}
