/*
 * Plays scene 2 and checks the copter's start, flight, tilt, camera follow, win and death. The
 * checks read positions, rotations, body state and the logged lines the scene leaves behind.
 */
using System;
using UnityEngine;
using Xunit;

public class CopterTests
{
    // The start, camera and win as they differ for the copter, and its flight.
    [Fact]
    public void CopterHoversTiltsAndFliesOverThePillarToTheStar()
    {
        Support.Boot(2);
        Transform copter = GameObject.Find("Copter").transform, rotor = GameObject.Find("Rotor").transform;
        Transform camera = GameObject.Find("Main Camera").transform;
        Support.Run("1");
        Quaternion spin = rotor.rotation;
        Support.Run("0.02");
        Assert.NotEqual(spin, rotor.rotation);
        Support.Run("3.8 Joystick1Button0");
        Assert.Equal(0.5f, copter.position.y, 2);
        Assert.DoesNotContain("sound Music1Sound", Support.Lines());

        Support.Run("0.2");
        Assert.Equal(0.5f, copter.position.y, 2);
        Assert.Contains("sound Music1Sound", Support.Lines());
        Support.Run("0.6 Joystick1Button0", "3");
        float y = copter.position.y;
        Support.Run("1");
        // The height read after the extra 3 s must be above 7 and move by less than 0.3 over the
        // next second, which is the hover the test name refers to.
        Assert.True(y > 7 && Math.Abs(copter.position.y - y) < 0.3f);
        Support.Run("0.2 JoystickButton2", "0.5");
        // After 0.2 s with JoystickButton2 and 0.5 s with no input, the copter must sit more than
        // 0.5 below that hover height.
        Assert.True(copter.position.y < y - 0.5f);
        Support.Run("0.5 D");
        // The range 300 to 330 is a tilt of 30 to 60 degrees the negative way about z, read as an
        // angle from 0 to 360.
        Assert.InRange(copter.eulerAngles.z, 300, 330);
        Support.Run("0.5");
        // Half a second without D must bring the tilt back within 10 degrees of level while the
        // copter has moved past x = 1.
        Assert.True(copter.eulerAngles.z > 350 && copter.position.x > 1);
        for (int i = 0; i < 3; i++)
        {
            Support.Run("0.5 D", "0.5");
            Assert.True(Math.Abs(camera.position.x - copter.position.x) < 3.1f);
        }
        Assert.DoesNotContain("sound StarSound", Support.Lines());
        Support.Run("0.5");
        Assert.Contains("sound StarSound", Support.Lines());
        Assert.True(copter.GetComponent<Rigidbody>().isKinematic);
        Assert.False(copter.GetComponent<GotHit>().Dead);

        Support.Run("2", "0.1 click=NextLevelButtonEnd", "1");
        Assert.Equal(0, Application.loadedLevel);

        // On Android a finger on RightButton or LeftButton tilts it instead of D and A.
        Support.Boot(2);
        // The platform is set after Boot, and LoadLevel only records the request. Scene 2 is built
        // again, under Android, at the end of the next frame, which is why Copter is looked up
        // anew.
        Application.platform = RuntimePlatform.Android;
        Application.LoadLevel(2);
        Support.Run("5.1", "0.5 touch=250,80");
        copter = GameObject.Find("Copter").transform;
        Assert.InRange(copter.eulerAngles.z, 300, 330);
        Support.Run("0.5", "0.5 touch=80,80");
        Assert.InRange(copter.eulerAngles.z, 30, 60);
    }

    // Jump wins over Attack; at MaxVelocity neither lifts nor steers.
    [Fact]
    public void CopterInputAddsNoForceAtMaxVelocityAndJumpWins()
    {
        Support.Boot(2);
        Support.Run("5.1", "0.3 Joystick1Button0 JoystickButton2");
        GameObject copter = GameObject.Find("Copter");
        Rigidbody body = copter.GetComponent<Rigidbody>();
        Assert.True(body.velocity.y > 2);

        // A speed of 7 along z is taken here to reach MaxVelocity, so holding both inputs for 0.1
        // s leaves y velocity near 0 and no tilt.
        body.velocity = new Vector3(0, 0, 7);
        Support.Run("0.1 Joystick1Button0 D");
        Assert.InRange(body.velocity.y, 0, 0.1f);
        Assert.Equal(0, copter.transform.eulerAngles.z, 2);
        Support.Run("0.2 Joystick1Button0 D");
        Assert.True(body.velocity.y > 1);
        Assert.InRange(copter.transform.eulerAngles.z, 300, 359);
    }

    // The rotor ignores Star and kills only while the game runs; the copter's death drops it.
    [Fact]
    public void RotorKillsOnlyWhileRunningAndIgnoresTheStar()
    {
        Support.Boot(2);
        Support.Run("1");
        Transform copter = GameObject.Find("Copter").transform, rotor = GameObject.Find("Rotor").transform;
        GotHit hit = copter.GetComponent<GotHit>();
        // In the first 1.5 s the game is not yet running, so moving the copter onto the rotor's
        // spot must not kill it.
        copter.position = new Vector3(6.6f, 2, 0);
        Support.Run("0.5");
        Assert.False(hit.Dead);

        Support.Run("4");
        copter.position = new Vector3(14.7f, 1.3f, 0);
        Support.Run("0.1");
        Assert.False(hit.Dead);
        Assert.DoesNotContain("sound StarSound", Support.Lines());

        copter.position = new Vector3(6.6f, 1.3f, 0);
        Support.Run("0.1");
        Assert.True(hit.Dead);
        // Death detaches the rotor, makes its collider solid and logs the explosion; 1.5 s later
        // the rotor has fallen to about y = 1.1.
        Assert.Null(rotor.parent);
        Assert.False(rotor.GetComponent<Collider>().isTrigger);
        Assert.Contains("emit DeathExplode 10", Support.Lines());
        Support.Run("1.5");
        Assert.Contains("anim DeathMenu DeathMenu", Support.Lines());
        Assert.Equal(1.1f, rotor.position.y, 1);
    }
}
