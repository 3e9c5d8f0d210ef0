using UnityEngine;
using Xunit;

public class PlayerTests
{
    private static Vector3 Velocity => Game.Get<Rigidbody>("Player").velocity;

    [Fact]
    public void MouseTurnsCameraAndOrientationAndTheCameraFollowsTheHead()
    {
        Game.Start("Arena");
        // A 90-unit horizontal mouse move turns both camera and orientation to face +x. The
        // spear's local rotation changes too.
        Game.Run("frames 2", "mouse 90 0", "frames 1");
        Assert.Equal(1f, Game.Find("Main Camera").transform.forward.x, 2);
        Assert.Equal(1f, Game.Find("Orientation").transform.forward.x, 2);
        Assert.NotEqual(Quaternion.identity, Game.Find("Spear").transform.localRotation);

        Game.Run("press W", "frames 20");
        Assert.True(Game.Find("Player").transform.position.x > 1);
        // The camera's x follows the head to 3 decimals while moving.
        Assert.Equal(Game.Find("Head").transform.position.x, Game.Find("Main Camera").transform.position.x, 3);

        Game.Run("release W", "press D", "frames 10");
        // While strafing right, the camera's up leans along the orientation's right (dot above
        // 0.01).
        Vector3 up = Game.Find("Main Camera").transform.up, right = Game.Find("Orientation").transform.right;
        Assert.True(up.x * right.x + up.y * right.y + up.z * right.z > 0.01f);
    }

    [Fact]
    public void PitchIsClampedAndNothingTurnsWhilePaused()
    {
        Game.Start("Arena");
        // A 500-unit vertical move is clamped so the camera looks straight up (forward.y = 1).
        Game.Run("frames 2", "mouse 0 500", "frames 1");
        Assert.Equal(1f, Game.Find("Main Camera").transform.forward.y, 3);

        // While paused, a 45-unit move leaves the orientation facing +z.
        Game.Run("press Escape", "frames 1", "release Escape", "mouse 45 0", "frames 1");
        Assert.Equal(0f, Game.Find("Orientation").transform.forward.x, 3);
    }

    [Fact]
    public void WalkingKeepsTheFlatSpeedAtMoveSpeedAndSpaceJumpsAndLands()
    {
        Game.Start("Arena");
        Game.Run("press W", "frames 150");
        Assert.True(Game.Find("Player").transform.position.z > 15);
        // Flat speed is capped at 7, with 0.01 margin. Vertical velocity is excluded.
        Assert.True(new Vector3(Velocity.x, 0, Velocity.z).magnitude <= 7.01f);

        Game.Run("release W", "press Space", "frames 10");
        Assert.True(Game.Find("Player").transform.position.y > 1.5f);
        Game.Run("release Space", "frames 80");
        Assert.Equal(1f, Game.Find("Player").transform.position.y, 2);
        // One jump gives exactly one landing sound.
        Assert.Equal(1, Game.Count("sound PlayerLanded"));
    }

    [Fact]
    public void SpaceJumpsOnlyFromTheGroundAndAfterTheCooldown()
    {
        Game.Start("Arena");
        // A second press 20 frames after the jump, in the air, adds no impulse, so vertical
        // velocity keeps falling.
        Game.Run("frames 2", "press Space", "frames 1", "release Space", "frames 20");
        float rising = Velocity.y;
        Game.Run("press Space", "frames 1", "release Space");
        Assert.True(Velocity.y < rising);

        Game.Run("frames 80", "press Space", "frames 1", "release Space", "frames 1");
        // After 80 more frames, grounded and past the cooldown, a press gives upward velocity
        // above 4.
        Assert.True(Velocity.y > 4);
    }

    [Fact]
    public void FocusSlowsTimeWhileItLastsAndRegenerates()
    {
        Game.Start("Arena");
        Game.Run("frames 60", "press Mouse1", "frames 10");
        // Holding Mouse1 sets the time scale to 0.3. After 10 frames the bar is visible and 0.94
        // full.
        Assert.Equal(0.3f, Time.timeScale);
        UnityEngine.UI.Image bar = Game.Get<UnityEngine.UI.Image>("Focus Bar");
        Assert.Equal(1f, bar.color.a);
        Assert.Equal(0.94f, bar.fillAmount, 2);
        Assert.Equal(1, Game.Count("sound SlowTime"));

        Game.Run("release Mouse1", "frames 1");
        Assert.Equal(1f, Time.timeScale);
        Game.Run("frames 10");
        // After release, the bar fades to alpha 0 and refills to 1 within 10 frames.
        Assert.Equal(0f, bar.color.a);
        Assert.True(bar.fillAmount >= 1);
    }

    [Fact]
    public void EmptyFocusRestoresTime()
    {
        Game.Start("Arena");
        // Holding for 250 frames empties focus and restores the time scale while still held.
        Game.Run("frames 2", "press Mouse1", "frames 250");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void SlowTimeSoundPlaysAtMostOnceASecond()
    {
        Game.Start("Arena");
        // Two quick presses give one sound. A press after 60 more frames gives the second.
        Game.Run("frames 60", "press Mouse1", "frames 2", "release Mouse1", "frames 2", "press Mouse1", "frames 2", "release Mouse1", "frames 2");
        Assert.Equal(1, Game.Count("sound SlowTime"));

        Game.Run("frames 60", "press Mouse1", "frames 2", "release Mouse1");
        Assert.Equal(2, Game.Count("sound SlowTime"));
    }

    [Fact]
    public void ShiftDashesOnceTowardTheThrownSpearAndRemovesIt()
    {
        Game.Start("Arena");
        Game.Run("frames 50", "press Mouse0", "frames 1", "release Mouse0", "frames 10");
        GameObject spear = Game.Find("Uncharged Spear");

        // The dash toward the spear gives z velocity above 10 and removes the spear. A second
        // Shift with no spear must not dash.
        Game.Run("press LeftShift", "frames 1", "release LeftShift");
        Assert.True(Velocity.z > 10);
        Assert.True(spear == null);

        Game.Run("frames 20", "press LeftShift", "frames 1", "release LeftShift", "frames 1");
        Assert.Equal(1, Game.Count("sound PlayerDash"));
    }

    [Fact]
    public void DashInTheAirIsNotCutBackBeforeLanding()
    {
        Game.Start("Arena");
        Game.Run("frames 50", "press Mouse0", "frames 1", "release Mouse0", "press Space", "frames 15", "release Space");
        Game.Run("press LeftShift", "frames 1", "release LeftShift", "frames 3");
        // A dash in the air keeps flat speed above 10 three frames later, above the walking cap of
        // 7.
        Assert.True(new Vector3(Velocity.x, 0, Velocity.z).magnitude > 10);
    }
}
