/*
 * Drives scenes 1 and 3 through Host to check the enemies: the skeleton waits until it sees the
 * player, then walks up and strikes; the archer lines up with the player's row and shoots; arrows
 * end at a wall; and the boss's health bar, blocking and death are checked. Each test loads a
 * fresh scene, runs frames of 0.02 s with keys held, and reads positions, health, animator states
 * and shown objects.
 */
using UnityEngine;
using Xunit;
using static Host;

public class EnemyTests
{
    [Fact]
    public void SkeletonWalksToThePlayerItSeesAndItsBlowsKill()
    {
        Load(1);
        // Two idle seconds: the skeleton must still be at its start of x = 6.
        Hold(100);
        Assert.Equal(6, Position("Skeleton").x);
        // 90 frames of D are 1.8 s, about 3.6 units at the 2 per second tested for walking; the
        // loop then waits, at most 300 frames, for the first blow.
        Hold(90, KeyCode.D);
        for (int i = 0; i < 300 && Player.currentHealth == 100; i++)
        {
            Hold(1);
        }
        var x = Position("Skeleton").x;
        // The player walks away for 50 frames, then 500 idle frames give the skeleton time to
        // follow and finish the player.
        var log = Log(() => { Hold(50, KeyCode.A); Hold(500); });
        Assert.True(Position("Skeleton").x < x - 0.5f);
        Assert.True(Player.currentHealth <= 0);
        Assert.Contains("Player died", log);
        Assert.True(Shown("DieMenu"));
    }

    [Fact]
    public void AWallBetweenHidesThePlayerFromTheSkeleton()
    {
        Load(1);
        // With the wall moved to x = 4.5, between the player and the skeleton at 6, the skeleton
        // must not leave its place.
        GameObject.Find("WallEast").transform.position = new Vector3(4.5f, 0, 0);
        Hold(90, KeyCode.D);
        Hold(100);
        Assert.Equal(6, Position("Skeleton").x);
    }

    [Fact]
    public void ArcherMovesToThePlayersRowAndItsArrowsHurt()
    {
        Load(1);
        Hold(38, KeyCode.A);
        Hold(250);
        Assert.Equal(Position("Player").y, Position("Archer").y, 0.1);
        Assert.True(Player.currentHealth < 100);
        Hold(25, KeyCode.W);
        Hold(150);
        Assert.Equal(Position("Player").y, Position("Archer").y, 0.1);
    }

    [Fact]
    public void ArrowsVanishAtAWall()
    {
        Load(1);
        GameObject.Find("Player").transform.position = new Vector3(9.5f, -3, 0);
        var arrow = Get<Shoot>("Archer").projectile;
        UnityEngine.Object.Instantiate(arrow, new Vector3(8, 3, 0), Quaternion.identity);
        Hold(10);
        Assert.NotNull(GameObject.Find("Arrow"));
        Hold(40);
        Assert.Null(GameObject.Find("Arrow"));
    }

    [Fact]
    public void BossFightsItsBarFollowsAndItsDeathBringsVictory()
    {
        Load(3);
        var boss = Get<Enemy>("Boss");
        boss.blockPercent = -1;
        Hold(55, KeyCode.S, KeyCode.D);
        for (int i = 0; i < 300 && Player.currentHealth == 100; i++)
        {
            Hold(1);
        }
        Assert.StartsWith("Attack", Get<Animator>("Boss").State);
        Assert.Equal(80, Player.currentHealth);
        // The boss starts at 120, so this 20-point blow leaves the bar at 100, matching the 120
        // and 100 of the next test.
        boss.TakeDamage(20);
        Hold(1);
        Assert.Equal(100, Bar("BossHealthBar"));
        boss.TakeDamage(100);
        Hold(20);
        Assert.True(boss.isDead);
        Assert.True(Shown("FinishMenu"));
        var alpha = Get<UnityEngine.UI.Image>("FinishMenu").color.a;
        Hold(20);
        Assert.True(Get<UnityEngine.UI.Image>("FinishMenu").color.a > alpha);
    }

    [Fact]
    public void BossBlocksOnlyBlowsItFaces()
    {
        Load(3);
        var boss = Get<Enemy>("Boss");
        boss.blockPercent = 100;
        // A scale of -1 turns the boss, and with blocking at 100 it takes no damage; turned back
        // at scale 1, the same blow costs 20.
        GameObject.Find("Boss").transform.localScale = new Vector3(-1, 1, 1);
        boss.TakeDamage(20);
        Hold(1);
        Assert.Equal((120, "Block"), (boss.currentHealth, Get<Animator>("Boss").State));
        Hold(30);
        GameObject.Find("Boss").transform.localScale = new Vector3(1, 1, 1);
        boss.TakeDamage(20);
        Assert.Equal(100, boss.currentHealth);
    }
}
