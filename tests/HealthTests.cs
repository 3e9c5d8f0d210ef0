using UnityEngine;
using UnityEngine.Rendering.HighDefinition;
using UnityEngine.UI;
using Xunit;

public class HealthTests
{
    private static float Health => Game.Get<Slider>("Health Bar").value;

    [Fact]
    public void TouchingTheAuraAddsAChargeAndSendsItToAnotherLocation()
    {
        Game.Start("Arena", 3);
        // Forty frames of walking forward reach the aura. Exactly one pickup sound must play.
        Game.Run("press W", "frames 40", "release W", "frames 1");
        Assert.NotNull(Game.Find("Lightning Icon"));
        Assert.Equal(1, Game.Count("sound LightningChargePickup"));
        Vector3 before = Game.Find("Lightning Aura").transform.position;

        Game.Run("frames 20");
        Vector3 after = Game.Find("Lightning Aura").transform.position;
        // The aura's new location has a larger x and a smaller z than the old one.
        Assert.True(after.x > before.x && after.z < before.z);
    }

    [Fact]
    public void ChargesStopAtThree()
    {
        Game.Start("Arena");
        Game.Run("frames 1");
        // Four adds against a cap of three: both the stored count and the icon children must stop
        // at 3.
        for (int i = 0; i < 4; i++)
        {
            Game.Run("send Lightning Charges AddLightningCharge");
        }
        Assert.Equal(3, Game.Get<LightningChargeManager>("Lightning Charges").GetNumOfCharges());
        Assert.Equal(3, Game.Find("Lightning Charges").transform.childCount);
    }

    [Fact]
    public void AHitTakesAPointFlashesAndGuardsUntilGameOverAndAHealAddsOne()
    {
        Game.Arena(1);
        // Two hits in one frame cost one point with one sound, because the second lands during
        // invulnerability.
        Game.Run("frames 1", "send Player TakeDamage", "send Player TakeDamage");
        Assert.Equal(2f, Health);
        Assert.Equal(1, Game.Count("sound PlayerHit"));
        Vignette vignette = (Vignette)Game.Get<UnityEngine.Rendering.Volume>("Post Processing").profile.components[0];
        // A hit sets the vignette to 0.4, and it fades to between 0.001 and 0.1 within 5 frames.
        Assert.Equal(0.4f, vignette.opacity.value);
        Game.Run("frames 5");
        Assert.InRange(vignette.opacity.value, 0.001f, 0.1f);

        // Thirty frames after the first hit, damage gets through again (2 to 1), and the heal
        // brings it back to 2.
        Game.Run("frames 25", "send Player TakeDamage", "send Player HealDamage");
        Assert.Equal(2f, Health);

        // Two spaced hits reach 0: the game-over panel shows, time stops, and Escape must not
        // resume.
        Game.Run("frames 30", "send Player TakeDamage", "frames 30", "send Player TakeDamage");
        Assert.Equal(0f, Health);
        Assert.NotNull(Game.Find("Game Over Panel"));
        Assert.Equal(0f, Time.timeScale);
        Game.Run("press Escape", "frames 1", "release Escape", "frames 1");
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void SoundsPlayAtTheirVolumeGoAfterTheirLifetimeAndMusicLoops()
    {
        Game.Start("Main Menu");
        Game.Run("frames 1", "send Main Menu TestAudio");
        Assert.Contains("sound MenuClick volume 0.5", Game.Output.ToString());
        GameObject sound = Game.Find("Sound");
        // The sound object outlives 100 frames but is gone by 102.
        Game.Run("frames 99");
        Assert.NotNull(Game.Find("Sound"));
        Game.Run("frames 2");
        Assert.True(sound == null);

        // 99 is cast to a Sound value with no clip, which is expected to log an error.
        SoundManager.PlaySound((SoundManager.Sound)99, false);
        Assert.Contains("error: Audio clip not found", Game.Output.ToString());

        Game.Run("send Main Menu LoadGame", "frames 300");
        // Music is started once over 300 frames, so looping never restarts it.
        Assert.Equal(1, Game.Count("sound BattleMusic volume 0.5 looping"));
    }

    [Fact]
    public void TheSliderDisplayTakesAndHealsOneWithinItsRange()
    {
        Game.Start("Arena");
        Game.Run("frames 1", "send Canvas TakeDamage");
        Assert.Equal(2f, Health);
        Game.Run("send Canvas HealDamage", "send Canvas HealDamage");
        Assert.Equal(3f, Health);
        // Four hits from 3 end at 0, not below.
        for (int i = 0; i < 4; i++)
        {
            Game.Run("send Canvas TakeDamage");
        }
        Assert.Equal(0f, Health);
    }

    [Fact]
    public void TheHeartDisplayKeepsBetweenNoneAndFour()
    {
        Game.Start("Arena");
        Game.Run("frames 1", "send Health Sprites AddHealthSprite", "frames 1");
        Transform hearts = Game.Find("Health Sprites").transform;
        Assert.Equal(4, hearts.childCount);

        Game.Run("send Health Sprites RemoveHealth", "frames 1");
        Assert.Equal(3, hearts.childCount);
        Game.Run("send Health Sprites AddHealthSprite", "frames 1");
        Assert.Equal(4, hearts.childCount);
        // Five removals from 4 hearts end at 0 without logging an error.
        for (int i = 0; i < 5; i++)
        {
            Game.Run("send Health Sprites RemoveHealth", "frames 1");
        }
        Assert.Equal(0, hearts.childCount);
        Assert.DoesNotContain("error", Game.Output.ToString());
    }
}
