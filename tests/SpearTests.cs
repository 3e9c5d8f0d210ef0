using UnityEngine;
using Xunit;

public class SpearTests
{
    private static GameObject Throw(string prefab, Vector3 at)
    {
        SpearScript spear = Game.Get<SpearScript>("Spear");
        // Spawning a prefab directly skips input and cooldown, so a hit can be placed exactly.
        return Object.Instantiate(prefab == "charged" ? spear.ChargedSpearPrefab : spear.UnchargedSpearPrefab, at, Quaternion.identity);
    }

    [Fact]
    public void ReleasingMouse0ThrowsAnUnchargedSpearThatSticksInTheGround()
    {
        Game.Start("Arena");
        // Aiming 20 units down, the thrown spear's direction matches the camera's forward y to 1
        // decimal.
        Game.Run("frames 50", "mouse 0 -20", "press Mouse0", "frames 5", "release Mouse0", "frames 1");
        GameObject thrown = Game.Find("Uncharged Spear");
        Vector3 forward = Game.Find("Main Camera").transform.forward;
        Vector3 velocity = thrown.GetComponent<Rigidbody>().velocity;
        Assert.Equal(forward.y, velocity.normalized.y, 1);
        // The held spear is hidden during a throw and shown again within 60 frames.
        Assert.False(Game.Get<MeshRenderer>("Spear").enabled);
        Assert.Contains("sound SpearThrow", Game.Output.ToString());

        Game.Run("frames 60");
        Assert.True(Game.Get<MeshRenderer>("Spear").enabled);
        // Sticking removes the Rigidbody, and the spear rests at y 0.
        Assert.Null(thrown.GetComponent<Rigidbody>());
        Assert.Equal(0f, thrown.transform.position.y, 0);
    }

    [Fact]
    public void NoThrowDuringTheCooldown()
    {
        Game.Start("Arena");
        // A throw 10 frames after start is refused. Other tests wait 50 frames before throwing.
        Game.Run("frames 10", "press Mouse0", "frames 2", "release Mouse0", "frames 2");
        Assert.Null(Game.Find("Uncharged Spear"));
    }

    [Fact]
    public void AChargedThrowUsesTheChargeAndItsBurstKillsTheMetalon()
    {
        Game.Start("Arena");
        Game.Run("press W", "frames 40", "release W", "frames 5");
        Assert.NotNull(Game.Find("Lightning Icon"));

        // A 110-frame hold with a lightning charge throws the charged spear. The icon goes a frame
        // later.
        Game.Run("press Mouse0", "frames 110", "release Mouse0", "frames 1");
        Assert.NotNull(Game.Find("Charged Spear"));
        Game.Run("frames 1");
        Assert.Null(Game.Find("Lightning Icon"));
        Assert.Contains("sound SpearCharged", Game.Output.ToString());

        Game.Run("frames 20");
        Assert.Contains("sound LightningExplosion", Game.Output.ToString());
        Assert.NotNull(Game.Find("Lightning Explosion"));
        // The burst kills the Metalon within 20 frames, and its explosion object is gone 30 frames
        // after.
        Assert.Null(Game.Find("Metalon"));
        Game.Run("frames 30");
        Assert.Null(Game.Find("Lightning Explosion"));
    }

    [Fact]
    public void AFullHoldWithoutAChargeThrowsUncharged()
    {
        Game.Start("Arena");
        // A full hold without a charge still throws uncharged.
        Game.Run("frames 2", "press Mouse0", "frames 110", "release Mouse0", "frames 1");
        Assert.NotNull(Game.Find("Uncharged Spear"));
        Assert.Null(Game.Find("Charged Spear"));
    }

    [Fact]
    public void ABurstHurtsTheGoldSwarmAndKillsTheSwarm()
    {
        Game.Arena(1);
        Game.Run("frames 1");
        // A charged spear just above ground at z 12 kills the Swarm and takes one from the Gold
        // Swarm (3 to 2), leaving one enemy alive.
        Throw("charged", new Vector3(0, 0.05f, 12));
        Game.Run("frames 3");
        Assert.Null(Game.Find("Swarm"));
        Assert.Equal(2, Game.Get<GoldSwarmAI>("Gold Swarm").CurrentHealth);
        Assert.Equal(1, Game.Get<WaveSpawner>("Wave Manager").EnemiesAlive);
    }

    [Fact]
    public void OneHitKillsTheMetalonAndTheNextWaveComes()
    {
        Game.Start("Arena");
        // One uncharged hit kills the Metalon, and the Swarm wave arrives at once, so 2 are alive.
        Game.Run("frames 50", "press Mouse0", "frames 5", "release Mouse0", "frames 50");
        Assert.Null(Game.Find("Metalon"));
        Assert.NotNull(Game.Find("Swarm"));
        Assert.NotNull(Game.Find("Gold Swarm"));
        Assert.Equal(2, Game.Get<WaveSpawner>("Wave Manager").EnemiesAlive);
    }

    [Fact]
    public void SwarmsLoseAPointAHitAndDieAtTheirLast()
    {
        Game.Arena(1);
        Game.Run("frames 1");
        GameObject swarm = Game.Find("Gold Swarm");
        GameObject first = Throw("uncharged", swarm.transform.position);
        Game.Run("frames 2");
        Assert.Equal(2, swarm.GetComponent<GoldSwarmAI>().CurrentHealth);
        // A spear that hits a swarm is parented to it.
        Assert.Equal(swarm.transform, first.transform.parent);

        Throw("uncharged", swarm.transform.position);
        Game.Run("frames 2");
        Throw("uncharged", swarm.transform.position);
        Game.Run("frames 3");
        // The Gold Swarm takes three hits: 3 to 2 to 1 to destroyed.
        Assert.True(swarm == null);
        Assert.Equal(1, Game.Get<WaveSpawner>("Wave Manager").EnemiesAlive);

        GameObject other = Game.Find("Swarm");
        for (int i = 0; i < 3; i++)
        {
            Throw("uncharged", other.transform.position);
            Game.Run("frames 3");
        }
        Assert.True(other == null);
    }

    [Fact]
    public void TheDragonLosesAPointAHitAndDiesAtItsLast()
    {
        Game.Arena(2);
        Game.Run("frames 1");
        GameObject dragon = Game.Find("Grey Dragon");
        for (int i = 0; i < 2; i++)
        {
            // The dragon is hit through its Hit Box. From 3, two hits leave 1 and the third
            // destroys it.
            Throw("uncharged", Game.Find("Hit Box").transform.position);
            Game.Run("frames 1");
        }
        Assert.Equal(1, dragon.GetComponent<GreyDragonAI>().CurrentHealth);

        Throw("uncharged", Game.Find("Hit Box").transform.position);
        Game.Run("frames 3");
        Assert.True(dragon == null);
    }
}
