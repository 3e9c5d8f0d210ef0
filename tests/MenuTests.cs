using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MainMenuLeadsFromTheAudioPanelToTheArena()
    {
        Game.Start("Main Menu");
        Game.Run("frames 1");
        Assert.NotNull(Game.Find("Audio Adjust Panel"));
        Assert.Null(Game.Find("Main Menu Panel"));
        // The menu opens on the audio panel, with volume 0 until the slider moves.
        Assert.Equal(0f, AudioListener.volume);

        // The slider sets AudioListener.volume directly. The click still reports its own 0.5
        // volume.
        Game.Run("slide Volume Slider 0.6", "send Main Menu TestAudio", "send Main Menu Continue");
        Assert.Equal(0.6f, AudioListener.volume);
        Assert.Contains("sound MenuClick volume 0.5", Game.Output.ToString());
        Assert.Null(Game.Find("Audio Adjust Panel"));

        Game.Run("send Main Menu OpenInstructions");
        Assert.NotNull(Game.Find("Instructions Panel"));
        Assert.Null(Game.Find("Main Menu Panel"));
        Game.Run("send Main Menu BackButton");
        Assert.NotNull(Game.Find("Main Menu Panel"));
        Assert.Null(Game.Find("Instructions Panel"));

        Game.Run("send Main Menu LoadGame", "frames 2");
        Assert.Equal("Arena", StandIn.ActiveScene);
        // Loading the arena locks the cursor.
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.NotNull(Game.Find("Player"));
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        Game.Start("Main Menu");
        Game.Run("frames 1", "send Main Menu Continue", "send Main Menu QuitGame");
        Assert.True(StandIn.QuitRequested);
    }

    [Fact]
    public void EscapePausesAndOptionsSetVolumeAndSensitivity()
    {
        Game.Start("Arena");
        Game.Run("frames 5", "press Escape", "frames 1", "release Escape", "frames 1");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.NotNull(Game.Find("Pause Panel"));

        // Options are opened from pause. Sensitivity goes to the camera, volume to the listener.
        Game.Run("send Canvas OpenOptionsMenu", "slide Sensitivity Slider 3", "slide Volume Slider 0.4");
        Assert.Equal(3f, Game.Get<PlayerCam>("Main Camera").sensitivity);
        Assert.Equal(0.4f, AudioListener.volume);

        // Escape in options backs out to the pause panel with time still stopped. Only a second
        // Escape resumes play.
        Game.Run("press Escape", "frames 1", "release Escape", "frames 1");
        Assert.Null(Game.Find("Options Panel"));
        Assert.NotNull(Game.Find("Pause Panel"));
        Assert.Equal(0f, Time.timeScale);

        Game.Run("press Escape", "frames 1", "release Escape", "frames 1");
        Assert.Null(Game.Find("Pause Panel"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
    }

    [Fact]
    public void RestartReloadsTheArenaFromPause()
    {
        Game.Start("Arena");
        Game.Run("press W", "frames 30", "press Escape", "frames 1", "release Escape");
        GameObject player = Game.Find("Player");

        // Restart from pause destroys the old player, reloads it at y 1, z 0, and sets the time
        // scale back to 1.
        Game.Run("send Canvas Restart", "frames 2");
        Assert.True(player == null);
        Assert.Equal(1f, Game.Find("Player").transform.position.y, 1);
        Assert.Equal(0f, Game.Find("Player").transform.position.z, 1);
        Assert.Equal(1f, Time.timeScale);

        Game.Run("send Canvas QuitGame");
        Assert.True(StandIn.QuitRequested);
    }
}
