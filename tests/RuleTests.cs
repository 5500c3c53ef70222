/*
 * Exercises gameplay rules inside a loaded level, one xUnit fact per rule. Each test calls Level,
 * adds objects through Props, advances frames and input through Play strings, then asserts on
 * component fields, scene lookups and sound counts from Heard. All helpers come from the
 * statically imported Game class, so the tests share its harness state, such as Hero and
 * AudioSource.heard. Several tests run a later phase on state left by an earlier one, so the order
 * of steps inside a test matters.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using static Game;

public class RuleTests
{
    /// <summary>
    /// Counts live CoinPickup objects minus a fixed baseline of 3. With minCoins and maxCoins both
    /// 2, one kill should bring this to 2, and it must still read 2 after a kill with dropsCoins
    /// false.
    /// </summary>
    static int Coins => Object.FindObjectsOfType<CoinPickup>().Length - 3;

    [Fact]
    public void JumpCooldownStopsASecondJumpOnTheNextFrame()
    {
        Level();
        // Zero jump sounds after two back-to-back Jump frames, then one after a five-frame gap,
        // pins the cooldown: a Jump on the very next frame is ignored, while one after the gap is
        // heard.
        Play("1 Jump");
        Play("1 Jump");
        Assert.Equal(0, Heard("jump"));
        Play("5");
        Play("1 Jump");
        Assert.Equal(1, Heard("jump"));
    }

    [Fact]
    public void PlayerDamage_KnockbackInvulnerabilityPauseHealAndMagic()
    {
        Level();
        PlayerHealth health = Get<PlayerHealth>("Player");
        // The player faces left before the hits. Two Damage calls in one frame must cost only one
        // point, and the knockback must push velocity.x to +6, opposite to the facing.
        Play("1 Horizontal=-1");
        Play("1");
        health.Damage(1, 300);
        health.Damage(1, 300);
        Assert.Equal(2, health.currentHealth);
        Assert.Equal(6, Hero.GetComponent<Rigidbody2D>().velocity.x, 3);
        // Knockback takes away movement, and 30 frames later canMove must be back.
        Assert.False(Get<PlayerMovement>("Player").canMove);
        Play("30");
        Assert.True(Get<PlayerMovement>("Player").canMove);

        // While paused, damage still lowers health and plays the hurt sound but leaves velocity at
        // 0. Heal(5) from 1 stops at 3.
        Play("40 Pause");
        health.Damage(1, 300);
        Assert.Equal(1, health.currentHealth);
        Assert.Equal(0, Hero.GetComponent<Rigidbody2D>().velocity.x);
        Assert.Equal(1, Heard("hurt"));
        health.Heal(5);
        Assert.Equal(3, health.currentHealth);

        Play("20 Pause");
        // With isMagic set, Damage leaves health at 3. A walker placed 0.9 units to the player's
        // right must be gone within 20 frames without costing any health.
        health.isMagic = true;
        health.Damage(1);
        Assert.Equal(3, health.currentHealth);
        GameObject walker = Props.Walker(Hero.transform.position.x + 0.9f, 0.4f);
        Play("20");
        Assert.True(walker == null);
        Assert.Equal(3, health.currentHealth);
    }

    [Fact]
    public void EnemyHealth_KillingBlowInvulnerabilityAndDrops()
    {
        Level();
        // The bat is a child of holder and has killParentInstead set, so one frame after its death
        // holder itself must be destroyed.
        GameObject holder = Props.Make("Holder");
        EnemyHealth enemy = Props.Health(Props.Make("Bat", holder, 2, 3, "Enemy").AddComponent<EnemyHealth>(), 3);
        Props.Sprite(enemy.gameObject);
        enemy.killParentInstead = true;
        enemy.minCoins = 2;
        enemy.maxCoins = 2;
        Play("1");
        // Two hits in one frame cost one point, 3 to 2. After 40 frames, the 5-point hit must kill
        // it: enemyAmount rises to 1 and exactly two coins drop, while currentHealth still reads
        // 2.
        enemy.Damage(1);
        enemy.Damage(1);
        Assert.Equal(2, enemy.currentHealth);
        Play("40");
        enemy.Damage(5);
        enemy.Damage(5);
        Assert.Equal(2, enemy.currentHealth);
        Assert.Equal(1, Get<GameManagerScript>("GameManager").enemyAmount);
        Assert.Equal(2, Coins);
        Play("1");
        Assert.True(holder == null);

        // A second bat with 1 health and dropsCoins false must die without adding coins.
        EnemyHealth other = Props.Health(Props.Make("Bat", null, 2, 3, "Enemy").AddComponent<EnemyHealth>(), 1);
        Props.Sprite(other.gameObject);
        other.dropsCoins = false;
        Play("1");
        other.Damage(1);
        Assert.Equal(2, Coins);
    }

    [Fact]
    public void Items_OneBoomerangSharedCooldownBombAndPause()
    {
        Level();
        UseItem item = Get<UseItem>("Player");
        // Firing with currentItemIndex 3 must play no pick sound. Back on index 0, firing again
        // while a boomerang is still out must neither throw nor create a second
        // BoomerangBehaviour.
        Play("1 Fire");
        item.currentItemIndex = 3;
        Play("1 Fire");
        Assert.Equal(0, Heard("pick"));
        item.currentItemIndex = 0;
        Play("30");
        Play("1 Fire");
        Assert.Equal(0, Heard("throw"));
        Assert.Single(Object.FindObjectsOfType<BoomerangBehaviour>());

        // After 60 frames, firing index 1 must make no sound at all. Once paused, Fire must spawn
        // nothing, and the earlier boomerang must be gone.
        Play("60");
        item.currentItemIndex = 1;
        Play("1 Fire");
        Assert.Empty(AudioSource.heard);
        item.currentItemIndex = 0;
        Play("1 Pause");
        Play("1 Fire");
        Assert.Empty(Object.FindObjectsOfType<BoomerangBehaviour>());
    }

    [Fact]
    public void NoSaveGivesNull()
    {
        // A fresh empty temp directory as persistentDataPath ensures no W1L1 save exists, so
        // CheckForFile is false and LoadLevelInfo returns null.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Assert.False(SaveSystem.CheckForFile("W1L1"));
        Assert.Null(SaveSystem.LoadLevelInfo("W1L1"));
    }

    [Fact]
    public void MenuOptionWithoutOptionText()
    {
        Level();
        // plain has a Cursor child but no option text. Building the Menu must hide that cursor.
        // Moving left from index 0 wraps to plain, which turns its cursor on and sets Resume's
        // text back to the default white.
        GameObject plain = Props.Make("Plain");
        GameObject cursor = Props.Make("Cursor", plain);
        Menu menu = new Menu(new List<GameObject> { Find("Resume"), plain }, new Dictionary<string, Color> { { "highlight", Color.red }, { "default", Color.white } }, new Dictionary<string, AudioClip> { { "next", Props.Clip("next") }, { "prev", Props.Clip("prev") } }, 0);
        Assert.False(cursor.activeSelf);
        menu.MoveCursor("left");
        Assert.True(cursor.activeSelf);
        Assert.Equal(Color.white, Find("Resume").GetComponentInChildren<TMPro.TextMeshProUGUI>().color);
    }

    [Fact]
    public void PauseMenuTakesNoInputWithoutFocus()
    {
        Level();
        GUIController pause = Get<GUIController>("GUIController");
        // GetCurrentIndex is null until the pause menu has focus. Horizontal input before Pause
        // plays no next sound, while after Pause it moves the index to 1.
        Assert.Null(pause.GetCurrentIndex());
        Play("1 Horizontal=1");
        Assert.Equal(0, Heard("next"));
        Play("1 Pause");
        Play("1 Horizontal=1");
        Assert.Equal(1, pause.GetCurrentIndex());
    }

    [Fact]
    public void PlatformPausesAtEachEndAndLetsGo()
    {
        Level();
        // The platform starts at x -10 and moves up, with the player placed just above it. After
        // 30 frames the collider should sit between 2.85 and 3, with the hero parented to it. It
        // must then hold still for 20 frames without reversing, set reverse within 20 more, and
        // let the hero go once it walks right.
        FloatingPlatform platform = Props.Platform(-10, 2, Direction.Up, 1);
        platform.pauseBetween = true;
        platform.pauseTime = 0.5f;
        Put("Player", -10, 2.8f);
        Play("30");
        float top = platform.movingCollider.transform.position.y;
        Assert.InRange(top, 2.85f, 3);
        Assert.Same(platform.movingCollider.transform, Hero.transform.parent);
        Play("20");
        Assert.Equal(top, platform.movingCollider.transform.position.y);
        Assert.False(platform.reverse);
        Play("20");
        Assert.True(platform.reverse);
        Play("30 Horizontal=1");
        Assert.Null(Hero.transform.parent);
    }

    [Fact]
    public void ContactRules_UnpushableBlockUntaggedCrateSideCrushSpringCooldown()
    {
        Level();
        // A block moved to the Ground layer must not count as pushable.
        GameObject wall = Props.Block(-3, 0.5f);
        wall.layer = LayerMask.NameToLayer("Ground");
        Play("40 Horizontal=-1");
        Assert.False(Get<PushableBlockChecker>("Player").isPushing);

        // A crate tagged Enemy must still exist after 60 frames.
        Props.Crate(-6, 3, "Enemy");
        Play("60");
        Assert.NotNull(Find("Crate"));

        // Walking into a stone block from the side must leave health at 3.
        Props.StoneBlock(1.5f, 0.5f);
        Play("40 Horizontal=1");
        Assert.Equal(3, Get<PlayerHealth>("Player").currentHealth);

        Props.Spring(5, 0);
        // The player is placed on the spring twice, 20 frames apart, with velocity cleared before
        // the second window. Heard must then report no spring sound.
        Put("Player", 5, 1);
        Play("20");
        Put("Player", 5, 1);
        Hero.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        Play("20");
        Assert.Equal(0, Heard("spring"));
    }

    [Fact]
    public void PausedCannonAndThrowerHoldFire()
    {
        Level();
        // Pausing before the cannon and thrower are spawned checks that objects created during a
        // pause also stay idle for 60 frames and fire no EnemyProjectile.
        Play("1 Pause");
        RockSpitterBehaviour cannon = Props.Cannon(-3, 0.5f);
        ChubBehaviour chub = Props.Chub(-6, 0.4f);
        Play("60");
        Assert.False(cannon.isActive);
        Assert.False(chub.isThrowing);
        Assert.Empty(Object.FindObjectsOfType<EnemyProjectile>());
    }

    [Fact]
    public void ThrowerStopsWhenThePlayerLeaves()
    {
        Level();
        ChubBehaviour chub = Props.Chub(-6, 0.4f);
        Play("2");
        // Moving the player to x 10 must clear the PlayerChecker's inRange and stop the throwing
        // within 80 frames.
        Put("Player", 10, 0.5f);
        Play("80");
        Assert.False(chub.transform.Find("PlayerChecker").GetComponent<TagChecker>().inRange);
        Assert.False(chub.isThrowing);
    }

    [Fact]
    public void ButtonIgnoresOtherTags()
    {
        Level();
        ButtonBehaviour button = Props.Button(-2, 0.15f);
        // A walker resting on the button for 5 frames must leave it unactivated.
        Props.Walker(-2, 0.4f);
        Play("5");
        Assert.False(button.activated);
    }
}
