/*
 * Checks the scene-1 player: walking speed and facing, rolling, melee blows, the fireball, flasks
 * and levelling. Each frame is 0.02 s, so frame counts become seconds and distances. Tests often
 * move enemies or set the player's fields first to build the case.
 */
using UnityEngine;
using Xunit;
using static Host;

public class PlayerTests
{
    [Fact]
    public void WalkingMovesAtSpeedNoFasterOnDiagonalsAndTurns()
    {
        Load(1);
        Hold(50, KeyCode.D);
        // 50 frames are 1 s, so x = 2 means 2 units per second.
        Assert.Equal(2, Position("Player").x, 0.1);
        var start = Position("Player");
        Hold(50, KeyCode.W, KeyCode.D);
        // The diagonal also covers 2 units in 1 s, not about 2.83.
        Assert.Equal(2, Vector2.Distance(start, Position("Player")), 0.1);
        // The sign of localScale.x is the facing: positive after walking right, negative two
        // frames after A.
        Assert.True(GameObject.Find("Player").transform.localScale.x > 0);
        Hold(2, KeyCode.A);
        Assert.True(GameObject.Find("Player").transform.localScale.x < 0);
    }

    [Fact]
    public void RollingNeedsAFullBarGoesTheWayThePlayerFacesAndLetsArrowsThrough()
    {
        Load(1);
        Hold(2, KeyCode.A);
        Hold(95);
        Hold(1, KeyCode.Space);
        Assert.False(Player.GetRolling());
        // At this point stamina is 99, one short of the full bar a roll needs.
        Assert.Equal(99, Player.currentStamina);
        Hold(1, KeyCode.Space);
        Assert.True(Player.GetRolling());
        Assert.Equal(0, Bar("StaminaBar"));
        var arrow = Get<Shoot>("Archer").projectile;
        // An arrow half a unit ahead of the rolling player must pass through without harm.
        UnityEngine.Object.Instantiate(arrow, Position("Player") + new Vector2(-0.5f, 0), Quaternion.identity);
        Hold(20);
        Assert.True(Position("Player").x < -1.5f);
        Assert.Equal(100, Player.currentHealth);
        Hold(100);
        Assert.Equal(100, Bar("StaminaBar"));
    }

    [Fact]
    public void MeleeBlowsHurtTheEnemyInFrontUntilItDies()
    {
        Load(1);
        // An attack radius of 0 stops the skeleton striking back, and it stands 0.8 to the right,
        // the way the player faces after loading.
        GameObject.Find("Skeleton").GetComponent<EnemyAI>().attackRadius = 0;
        GameObject.Find("Skeleton").transform.position = new Vector3(0.8f, 0, 0);
        Hold(1, KeyCode.Mouse0);
        Hold(20);
        Assert.Equal(80, Skeleton.currentHealth);
        Assert.Equal("Hurt", Get<Animator>("Skeleton").State);
        Hold(10);
        // Each Mouse1 press follows idle frames so the button goes down anew; two slow blows must
        // finish the 80 health left.
        Hold(1, KeyCode.Mouse1);
        Hold(40);
        Hold(1, KeyCode.Mouse1);
        Assert.Contains("Enemy died", Log(() => Hold(40)));
        Assert.True(Skeleton.isDead);
        Assert.False(Get<BoxCollider2D>("Skeleton").enabled);
        Assert.False(Get<EnemyAI>("Skeleton").enabled);
    }

    [Fact]
    public void ABlowHitsOnlyTheFirstEnemyFound()
    {
        Load(1);
        GameObject.Find("Skeleton").transform.position = new Vector3(0.8f, 0, 0);
        GameObject.Find("Archer").transform.position = new Vector3(0.8f, 0.1f, 0);
        Hold(1, KeyCode.Mouse0);
        Hold(20);
        // With both at 100, a total of 180 is exactly one 20-point blow less, so only one enemy
        // was hit.
        Assert.Equal(180, Skeleton.currentHealth + Get<Enemy>("Archer").currentHealth);
    }

    [Fact]
    public void FireballCostsManaFliesTheWayThePlayerFacesAndHurts()
    {
        Load(1);
        Hold(1, KeyCode.F);
        // A cast costs 20 mana (the next test goes from 20 to 0), so 30 is left, and the cooldown
        // bar starts empty.
        Assert.Equal((30, 0f), (Player.currentMagic, Bar("CooldownBar")));
        Hold(10);
        Assert.True(Position("Fireball").x > 0.5f);
        Hold(110);
        Assert.Equal(90, Skeleton.currentHealth);
        Assert.Null(GameObject.Find("Fireball"));
        Assert.Equal(100, Bar("CooldownBar"));

        Hold(1, KeyCode.A);
        Hold(1, KeyCode.F);
        Hold(10);
        Assert.True(Position("Fireball").x < -0.5f);
        Hold(140);
        Assert.Null(GameObject.Find("Fireball"));
    }

    [Fact]
    public void FireballNeedsTwentyManaAndAFullCooldown()
    {
        Load(1);
        Player.currentMagic = 19;
        Hold(1, KeyCode.F);
        Assert.Null(GameObject.Find("Fireball"));
        Player.currentMagic = 20;
        // A cooldown of 96 is not full, so this press casts nothing.
        Player.currentDelayMagic = 96;
        Hold(1, KeyCode.F);
        Assert.Null(GameObject.Find("Fireball"));
        Hold(1, KeyCode.F);
        Assert.NotNull(GameObject.Find("Fireball"));
        Assert.Equal(0, Player.currentMagic);
    }

    [Fact]
    public void FlasksRestoreFiftyUpToTheMaximum()
    {
        Load(1);
        Player.hpFlask = 2;
        Player.currentHealth = 30;
        Hold(1, KeyCode.Q);
        Assert.Equal((80, 1), (Player.currentHealth, Player.hpFlask));
        // An empty frame releases Q, so the next press goes down again.
        Hold(1);
        Hold(1, KeyCode.Q);
        Assert.Equal((100, 0), (Player.currentHealth, Player.hpFlask));
        Assert.Equal(100, Bar("HealthBar"));
        Hold(1, KeyCode.X);
        // The first X uses the only mana flask to fill magic to 100; the second finds no flask and
        // changes nothing.
        Assert.Equal((100, 0), (Player.currentMagic, Player.mpFlask));
        Hold(1);
        Hold(1, KeyCode.X);
        Assert.Equal(100, Player.currentMagic);
    }

    [Fact]
    public void KillsGiveExpAndTwoHundredLevelsUp()
    {
        Load(1);
        Player.currentExp = 100;
        Skeleton.currentHealth = 10;
        Hold(1, KeyCode.F);
        Hold(120);
        // Exp goes from 100 to 150, so the skeleton kill is worth 50, short of the 200 that levels
        // up.
        Assert.Equal((150, 1), (Player.currentExp, Player.lvl));
        Player.currentHealth = 40;
        Get<Enemy>("Archer").currentHealth = 10;
        Get<Enemy>("Archer").TakeDamage(10);
        // The archer kill brings exp to 200, which resets it to 0 and sets level 2, max health 110
        // with health filled from 40, and magic 105; no frame runs before these checks.
        Assert.Equal((0, 2, 110, 110, 105), (Player.currentExp, Player.lvl, Player.maxHelth, Player.currentHealth, Player.currentMagic));
        Assert.Equal((25, 45, 20), (Player.fastAttackDamage, Player.slowAttackDamage, Player.fireDamage));
        Assert.Equal(110, Bar("HealthBar"));
    }
}
