using UnityEngine;
using Xunit;

public class EnemyTests
{
    private static WaveSpawner Waves => Game.Get<WaveSpawner>("Wave Manager");

    private static PlayerCombatManager Player => Game.Get<PlayerCombatManager>("Player");

    /// <summary>
    /// Height is dropped, so reach and closeness are measured on the ground plane only.
    /// </summary>
    private static float Flat(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, 0, a.z - b.z).magnitude;

    [Fact]
    public void TheFirstWaveComesAtOnceAndTheNextWhenTheCountdownRunsOut()
    {
        Game.Start("Arena");
        // A 1-second countdown makes the second wave due within the 51 frames below. The first
        // wave still comes on the first frame.
        Game.Field(Waves, "_countdown", 1f);
        Game.Run("frames 1");
        Assert.NotNull(Game.Find("Metalon"));
        Assert.Null(Game.Find("Swarm"));

        Game.Run("frames 51");
        Assert.NotNull(Game.Find("Swarm"));
        // 3 is the Metalon plus Swarm and Gold Swarm, so a wave does not wait for the previous one
        // to be cleared.
        Assert.Equal(3, Waves.EnemiesAlive);
    }

    [Fact]
    public void AfterTheLastWaveTheFirstComesAgain()
    {
        // The game starts on wave 2, the Grey Dragon, with 50 health. When its countdown ends, the
        // Metalon wave comes again.
        Game.Arena(2, 50);
        Game.Field(Waves, "_countdown", 1f);
        Game.Run("frames 1");
        Assert.NotNull(Game.Find("Grey Dragon"));
        Assert.Null(Game.Find("Metalon"));

        Game.Run("frames 51");
        Assert.NotNull(Game.Find("Metalon"));
    }

    [Fact]
    public void TheMetalonChasesAndStabsAPlayerInReach()
    {
        Game.Start("Arena");
        Game.Run("frames 50");
        Assert.True(Game.Find("Metalon").transform.position.z < 19);
        Assert.Equal(3f, Player.GetCurrentHealth());

        Game.Run("frames 300");
        Assert.True(Flat(Game.Find("Metalon").transform.position, Game.Find("Player").transform.position) < 3);
        Assert.Contains("Attacking", Game.Output.ToString());
        Assert.True(Player.GetCurrentHealth() < 3);
    }

    [Fact]
    public void TheMetalonStabsAgainOnlyAfterTheReset()
    {
        Game.Arena(0, 50);
        // Waits for the first attack before counting.
        while (Game.Count("Attacking") == 0)
        {
            Game.Run("frames 1");
        }
        Game.Run("frames 20");
        // The 3 to 11 range over 20 frames shows that attacks repeat only after a reset. An attack
        // every frame would print about 21.
        Assert.InRange(Game.Count("Attacking"), 3, 11);
    }

    [Fact]
    public void SwarmsSwimTowardThePlayerAndLayGasThatHurtsAndGoesAway()
    {
        Game.Arena(1);
        Game.Run("frames 1");
        float start = Flat(Game.Find("Gold Swarm").transform.position, Vector3.zero);

        Game.Run("frames 110");
        Assert.True(Flat(Game.Find("Gold Swarm").transform.position, Vector3.zero) < start - 1);
        GameObject trap = Game.Find("Gas Trap");
        Assert.NotNull(trap);

        Game.Run("frames 160");
        // Unity's == is used because Assert.Null would not treat a destroyed object as null.
        Assert.True(trap == null);
        Game.Run("frames 200");
        Assert.True(Player.GetCurrentHealth() < 3);
    }

    [Fact]
    public void GasHurtsOnEntryAndAgainWhileInsideAfterTheInvulnerability()
    {
        Game.Arena(1, 50);
        Game.Run("frames 1");
        // Gas spawned at the origin, where the player stands, costs one point on the next frame
        // (50 to 49). It costs nothing more for 20 frames, another point by frame 31 (48), and is
        // gone within about 160 frames.
        GameObject trap = Object.Instantiate(Game.Get<SwarmAI>("Swarm").GasEffect, Vector3.zero, Quaternion.identity);
        Game.Run("frames 1");
        Assert.Equal(49f, Player.GetCurrentHealth());
        Game.Run("frames 20");
        Assert.Equal(49f, Player.GetCurrentHealth());
        Game.Run("frames 10");
        Assert.Equal(48f, Player.GetCurrentHealth());
        Game.Run("frames 130");
        Assert.True(trap == null);
    }

    [Fact]
    public void TheDragonHoversFliesToAPositionFacesThePlayerAndFires()
    {
        Game.Arena(2, 50);
        Game.Run("press S", "frames 50", "release S");
        GameObject dragon = Game.Find("Grey Dragon");
        // Expected hover height is 40 before the dragon flies to a position.
        Assert.Equal(40f, dragon.transform.position.y, 2);

        Game.Run("frames 150");
        Transform positions = Game.Find("Dragon Positions").transform;
        float nearest = 100;
        for (int i = 0; i < positions.childCount; i++)
        {
            nearest = System.Math.Min(nearest, Flat(dragon.transform.position, positions.GetChild(i).position));
        }
        // 9.01 allows a small margin over a 9-unit flat distance to the nearest child of "Dragon
        // Positions".
        Assert.True(nearest <= 9.01f);
        Vector3 toPlayer = (Game.Find("Player").transform.position - dragon.transform.position).normalized;
        Vector3 forward = dragon.transform.forward;
        // A dot product above 0.95 means the dragon faces within about 18 degrees of the player.
        Assert.True(forward.x * toPlayer.x + forward.y * toPlayer.y + forward.z * toPlayer.z > 0.95f);
        Assert.Contains("sound GreyDragonFireball", Game.Output.ToString());
        Assert.True(Player.GetCurrentHealth() < 50);
    }

    [Fact]
    public void ThePoisonCircleWarnsHurtsAfterItsDelayAndGoes()
    {
        Game.Arena(2, 50);
        Game.Run("frames 1");
        TMPro.TextMeshProUGUI warning = Game.Get<TMPro.TextMeshProUGUI>("Warning Text");
        Assert.True(warning.enabled);
        Assert.Equal(1, Waves.EnemiesAlive);

        // No damage through frame 96, one point lost by frame 106. The warning hides later and the
        // circle is gone by about frame 406.
        Game.Run("frames 95");
        Assert.Equal(50f, Player.GetCurrentHealth());
        Game.Run("frames 10");
        Assert.Equal(49f, Player.GetCurrentHealth());

        Game.Run("frames 50");
        Assert.False(warning.enabled);
        Assert.NotNull(Game.Find("Poison Circle"));
        Game.Run("frames 250");
        Assert.Null(Game.Find("Poison Circle"));
    }
}
