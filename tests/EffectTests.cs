using UnityEngine;
using Xunit;

public class EffectTests
{
    private static void Key(string key)
    {
        // Each key gets a frame after press and after release, so the next press is read as a
        // fresh press and not as a held key.
        Game.Run("press " + key, "frames 1", "release " + key, "frames 1");
    }

    [Fact]
    public void XAndZStepThroughTheEffectsWithWrapAroundAndCShowsTheCurrentAgain()
    {
        Game.Start("Effects");
        Game.Run("frames 2");
        Assert.Equal("1:Effect 1", Game.Get<UnityEngine.UI.Text>("Effect Name").text);

        // Z on the first effect wraps to the last one, 52, and the previous effect's object is
        // removed.
        Key("Z");
        Assert.Equal("52:Effect 52", Game.Get<UnityEngine.UI.Text>("Effect Name").text);
        Assert.Null(Game.Find("Effect 1"));
        Assert.NotNull(Game.Find("Effect 52"));

        Key("X");
        Key("X");
        Assert.Equal("2:Effect 2", Game.Get<UnityEngine.UI.Text>("Effect Name").text);
        GameObject shown = Game.Find("Effect 2");

        Key("C");
        // Unity's == reports a destroyed object as null. C must destroy the shown instance and
        // create a new "Effect 2".
        Assert.True(shown == null);
        Assert.NotNull(Game.Find("Effect 2"));
        Assert.Null(Game.Find("Effect 1"));
    }

    [Fact]
    public void EffectsMoveSpinOrTurn()
    {
        Game.Start("Effects");
        Game.Run("frames 11");
        Assert.Equal(-1f, Game.Find("Effect 1").transform.position.z, 3);

        Key("X");
        Assert.True(Game.Get<Animation>("Effect 2").isPlaying);

        Key("X");
        Game.Run("frames 50");
        Assert.True(Game.Find("Effect 3").transform.forward.x > 0.5f);
    }
}
