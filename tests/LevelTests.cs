/*
 * Plays the level scene test by test to check movement, items, enemies, hazards, the title card,
 * pause, death and level end. State is read back through public fields, animator triggers and
 * bools, and counts of heard audio clips. Most tests start from Game.Level, after the title card
 * has let go; Job08 and Job16 use Load to see the level before that. Props helpers place extra
 * objects at given coordinates, and StillWalker and ReachDoor are setups shared by several tests.
 */
using System.IO;
using UnityEngine;
using Xunit;
using static Game;

public class LevelTests
{
    [Fact]
    public void Job01_RunAndJump()
    {
        Level();
        Play("30 Horizontal=-1");
        // Facing is read from localScale.x: -1 after running left, back to 1 after one step
        // holding right.
        Assert.Equal(-1, Hero.transform.localScale.x);
        Assert.True(Hero.transform.position.x < -2);
        // Instantiated copies carry Unity's (Clone) suffix, so the run particles are found under
        // that name as a child of the hero.
        Assert.NotNull(Hero.transform.Find("RunParticles(Clone)"));
        Play("1 Horizontal=1");
        Assert.Equal(1, Hero.transform.localScale.x);

        Play("10 Jump");
        Play("10 Jump");
        Play("10 Jump");
        Assert.Equal(0, Heard("jump"));
        Assert.True(Hero.transform.position.y > 2);
        Play("150");
        // After landing the hero is back at y 0.5, the standing height Job33 and Job39 also rely
        // on.
        Assert.Equal(0.5f, Hero.transform.position.y, 1);
        Assert.Contains("Squish", Anim(Hero, "SpriteHolder").triggers);
    }

    [Fact]
    public void Job02_PlatformRide()
    {
        Level();
        FloatingPlatform platform = Props.Platform(-10, 2, Direction.Right, 4);
        Put("Player", -10, 2.8f);
        Play("60");
        // Riding means being parented to movingCollider, so the hero's world x follows the
        // platform from -10 to about -8.
        Assert.Same(platform.movingCollider.transform, Hero.transform.parent);
        Assert.Equal(-8, Hero.transform.position.x, 1);
        Play("90");
        Assert.True(platform.reverse);
    }

    [Fact]
    public void Job03_PushBlock()
    {
        Level();
        GameObject block = Props.Block(-3, 0.5f);
        PushableBlockChecker pusher = Get<PushableBlockChecker>("Player");
        Play("40 Horizontal=-1");
        Assert.True(pusher.isPushing);
        // Anim reads the Animator on the child named Sprite of the object it is given, here
        // SpriteHolder.
        Assert.True(Anim(Hero.transform.Find("SpriteHolder").gameObject).GetBool("Pushing"));
        // The block starts at x -3, so below -3.2 means it was pushed at least 0.2 left.
        Assert.True(block.transform.position.x < -3.2f);
        Play("2");
        Assert.False(pusher.isPushing);
    }

    [Fact]
    public void Job04_Spring()
    {
        Level();
        GameObject spring = Props.Spring(-5, 0);
        Put("Player", -5, 1);
        Play("20");
        // Placed one unit above the spring, the hero lands on it: one spring sound and an upward
        // speed above 5.
        Assert.Equal(1, Heard("spring"));
        Assert.True(Hero.GetComponent<Rigidbody2D>().velocity.y > 5);
        Assert.True(Anim(spring).GetBool("Active"));
        Play("30");
        Assert.False(Anim(spring).GetBool("Active"));
    }

    [Fact]
    public void Job05_Coins()
    {
        Level();
        Play("90 Horizontal=1");
        // Three coins are collected, and the sound count, the manager total, the X3 display and
        // the player's count must all agree.
        Assert.Equal(3, Heard("coin"));
        Assert.Null(Find("Coin"));
        Assert.Equal(3, Get<GameManagerScript>("GameManager").coinAmount);
        Assert.Equal("X3", Get<TMPro.TextMeshProUGUI>("GoldDisplay").text);
        Assert.Equal(3, Get<Player>("Player").coinCount);
    }

    [Fact]
    public void Job06_PauseAndReload()
    {
        Level();
        Play("1 Pause");
        Vector3 walker = At("Walker");
        // gameState is static, so it is read from the type, not an instance.
        Assert.Equal(GameState.Paused, GameManagerScript.gameState);
        Assert.True(Get<GUIController>("GUIController").hasFocus);
        Assert.True(Get<Animator>("PauseMenuPanel").GetBool("isPaused"));
        Play("10 Horizontal=1 Pause");
        Assert.Equal(GameState.Paused, GameManagerScript.gameState);
        // While paused neither the hero, still at x 0, nor the walker may move even with input
        // held.
        Assert.Equal(0, Hero.transform.position.x, 3);
        Assert.Equal(walker.x, At("Walker").x, 3);
        Play("10");
        Play("1 Pause");
        Assert.Equal(GameState.Active, GameManagerScript.gameState);
        Assert.True(Get<PlayerMovement>("Player").canMove);

        GameObject before = Hero;
        Play("1 Reload");
        // UnityEngine.Object's == treats a destroyed object as null, so this shows the reload
        // destroyed the old player.
        Assert.True(before == null);
        Assert.NotNull(Hero);

        // Paused while the title card still holds the player: it lets go during the pause.
        Vector3 start = Hero.transform.position;
        Play("1 Pause");
        Play("70");
        Play("10 Horizontal=1 Jump");
        // The printed forms are compared, not exact floats.
        Assert.Equal(start.ToString(), Hero.transform.position.ToString());
    }

    [Fact]
    public void Job07_LevelTimer()
    {
        Level();
        Play("3840");
        // The expected string has no zero padding after the colon.
        Assert.Equal("1:5", Get<GameManagerScript>("GameManager").timeAmount);
    }

    [Fact]
    public void Job08_TitleCard()
    {
        Load("Level");
        // Without Level's opening 61 steps the title card still holds the player, so canMove is
        // false.
        Play("1 Horizontal=1");
        GameObject text = Find("LevelTitle").transform.Find("Text").gameObject;
        Assert.Equal("Green Hills", text.GetComponent<TMPro.TextMeshProUGUI>().text);
        Assert.False(Get<PlayerMovement>("Player").canMove);
        Play("60");
        Assert.Contains("Unfill", Get<Animator>("WipeImage").triggers);
        Assert.Contains("Hide", text.GetComponent<Animator>().triggers);
        Play("10 Horizontal=1");
        Assert.True(Hero.transform.position.x > 0.5f);
    }

    /// <summary>
    /// Shared setup: a walker at height 0.4 with moveSpeed 0 so it stays put; its EnemyHealth is
    /// returned for damage checks.
    /// </summary>
    static EnemyHealth StillWalker(float x)
    {
        GameObject walker = Props.Walker(x, 0.4f);
        walker.GetComponent<BackAndForthMovement>().moveSpeed = 0;
        return walker.GetComponent<EnemyHealth>();
    }

    [Fact]
    public void Job09_Boomerang()
    {
        Level();
        EnemyHealth walker = StillWalker(-3);
        Play("1 Horizontal=-1");
        Play("1 Fire");
        Assert.Equal(1, Heard("throw"));
        Play("5");
        Assert.True(Find("Boomerang(Clone)").GetComponent<Rigidbody2D>().velocity.x < 0);
        Play("20");
        // One hit leaves the walker at 1; Job13 shows a second hit kills it.
        Assert.Equal(1, walker.currentHealth);
        Assert.Equal(1, Heard("hit"));
        Assert.True(Get<BoomerangBehaviour>("Boomerang(Clone)").returning);
        Play("40");
        Assert.Null(Find("Boomerang(Clone)"));
    }

    [Fact]
    public void Job10_Bat()
    {
        Level();
        EnemyHealth walker = StillWalker(1.4f);
        UseItem item = Get<UseItem>("Player");
        item.currentItemIndex = 2;
        Play("1 Fire");
        Assert.Contains("Attack", Anim(Hero.transform.Find("SpriteHolder").gameObject).triggers);
        // canAttack stays off until the swing object is gone, returning within 1 + 7 + 12 + 10 =
        // 30 steps.
        Assert.False(Get<PlayerMovement>("Player").canAttack);
        Play("7");
        Assert.Equal(1, Heard("swing"));
        Assert.Equal(1, walker.currentHealth);
        Play("12");
        Assert.Null(Find("PlayerSwing(Clone)"));
        Play("10");
        Assert.True(Get<PlayerMovement>("Player").canAttack);
    }

    [Fact]
    public void Job11_Pickaxe()
    {
        Level();
        Get<UseItem>("Player").currentItemIndex = 3;
        Put("Player", 21.5f, 0.5f);
        Play("5 Vertical=-1");
        // The Transform stub reports the down-pointing holder as 270, in 0 to 360.
        Assert.Equal(270, Find("ArrowCursorHolder").transform.eulerAngles.z, 3);
        Play("1 Vertical=-1 Fire");
        Assert.Equal(1, Heard("pick"));
        Assert.True(Find("PickaxeSpot").transform.Find("Sprite").gameObject.activeSelf);
        Play("12");
        Assert.Equal(1, Heard("break"));
        // This is the centre GetTileCenterPosition gives for cell (21, -1) when the tilemap sits
        // at the origin with unit cells.
        Assert.Equal(new Vector3(21.5f, -0.5f, 0).ToString(), At("DigParticles(Clone)").ToString());
        // A one-unit ray down on the Diggable layer must hit nothing, so the tile's collider is
        // gone.
        Assert.Null(Physics2D.Raycast(new Vector2(21.5f, 0.5f), Vector2.down, 1, LayerMask.GetMask("Diggable")).collider);
        Play("60");
        // With the tile gone the hero drops a whole unit, from 0.5 to -0.5.
        Assert.Equal(-0.5f, Hero.transform.position.y, 1);
    }

    [Fact]
    public void Job12_ItemIcon()
    {
        Level();
        UseItem item = Get<UseItem>("Player");
        item.currentItemIndex = 2;
        Play("1");
        Assert.Same(item.itemSprites[2], Get<UnityEngine.UI.Image>("ItemIcon").sprite);
    }

    [Fact]
    public void Job13_EnemyHealth()
    {
        Level();
        EnemyHealth walker = StillWalker(1.4f);
        Get<UseItem>("Player").currentItemIndex = 2;
        Play("8 Fire");
        // The popup shows 1 damage, the walker tints red and turns invulnerable; the 30 idle steps
        // let the second Fire land.
        Assert.Equal("1", Find("DamageCanvas(Clone)").GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
        Assert.Equal(Color.red, walker.spriteRend.color);
        Assert.True(walker.isInvul);
        Play("30");
        Play("10 Fire");
        Assert.Equal(1, Get<GameManagerScript>("GameManager").enemyAmount);
        Assert.Equal(1, Heard("die"));
        Assert.NotNull(Find("DeathParticles(Clone)"));
        // Three CoinPickup objects are in the level already, so subtracting 3 leaves the dropped
        // coins, one or two.
        int coins = UnityEngine.Object.FindObjectsOfType<CoinPickup>().Length - 3;
        Assert.InRange(coins, 1, 2);
        Assert.True(walker == null);
    }

    [Fact]
    public void Job14_Breakables()
    {
        Level();
        PropHealth pot = Props.Prop(1.2f, 0.4f);
        Get<UseItem>("Player").currentItemIndex = 2;
        Play("8 Fire");
        // The pot, like the walker, is at 1 after the first hit and gone after the second.
        Assert.Equal(1, pot.health);
        Play("30");
        Play("10 Fire");
        Assert.Null(Find("Pot"));
        Assert.InRange(UnityEngine.Object.FindObjectsOfType<CoinPickup>().Length - 3, 1, 2);

        StillWalker(-6);
        // The crate falls from y 3 onto the still walker at -6 and must break with one crash
        // sound.
        Props.Crate(-6, 3, "Enemy");
        Play("60");
        Assert.Null(Find("Crate"));
        Assert.Equal(1, Heard("crash"));
    }

    [Fact]
    public void Job15_PlayerHealth()
    {
        Level();
        PlayerHealth health = Get<PlayerHealth>("Player");
        GameObject walker = Props.Walker(2, 0.4f);
        Play("90");
        // A walking enemy at x 2 reaches the hero: one hurt sound, health 2, invulnerability, and
        // knockback below x -0.5.
        Assert.Equal(2, health.currentHealth);
        Assert.Equal(1, Heard("hurt"));
        Assert.True(health.isInvul);
        Assert.True(Hero.transform.position.x < -0.5f);

        UnityEngine.Object.Destroy(walker);
        Play("60");
        Props.StoneBlock(Hero.transform.position.x, 3);
        Play("50");
        Assert.True(Anim(Hero.transform.Find("SpriteHolder").gameObject).GetBool("isDead"));
        // On death the camera's Follow is cleared and the capsule collider is switched off.
        Assert.Null(Get<Cinemachine.CinemachineVirtualCamera>("CMCam").Follow);
        Assert.False(Hero.GetComponent<CapsuleCollider2D>().enabled);
        Play("60");
        Assert.Contains("Fill", Get<Animator>("WipeImage").triggers);
        GameObject before = Hero;
        Play("60");
        Assert.True(before == null);
        // The reload brings a new player with health 3.
        Assert.Equal(3, Get<PlayerHealth>("Player").currentHealth);
    }

    [Fact]
    public void Job16_Walker()
    {
        Load("Level");
        BackAndForthMovement walker = Get<BackAndForthMovement>("Walker");
        Put("Walker", 25, 0.4f);
        Play("1");
        Assert.False(walker.facingRight);
        // Facing left shows as localScale.x -1, the same sign rule as the hero in Job01.
        Assert.Equal(-1, walker.transform.localScale.x);
        Play("80");
        Assert.False(walker.facingRight);
        Play("20");
        Assert.True(walker.facingRight);
        Assert.InRange(At("Walker").x, 23.3f, 23.7f);
    }

    [Fact]
    public void Job17_Thrower()
    {
        Level();
        ChubBehaviour chub = Props.Chub(-6, 0.4f);
        Play("1");
        Assert.True(chub.facingRight);
        // Unlike the walker, the chub facing right has localScale.x -1.
        Assert.Equal(-1, chub.transform.localScale.x);
        Assert.True(chub.isThrowing);
        Play("12");
        // Checked to zero decimals, so any x speed that rounds to 6 passes.
        Assert.Equal(6, Find("Rock(Clone)").GetComponent<Rigidbody2D>().velocity.x, 0);
        Play("60");
        Assert.Null(Find("Rock(Clone)"));
        Assert.NotNull(Find("RockParticles(Clone)"));
    }

    [Fact]
    public void Job18_Cannon()
    {
        Level();
        RockSpitterBehaviour cannon = Props.Cannon(-3, 0.5f);
        Play("1");
        Assert.True(cannon.isActive);
        Assert.True(Anim(cannon.gameObject).GetBool("isActive"));
        Play("35");
        Assert.Equal(1, Heard("cannon"));
        Assert.True(At("Rock(Clone)").y > 0.9f);
        Play("30");
        // The cannon fires once within 35 steps with the rock above y 0.9, then is inactive 30
        // steps later.
        Assert.False(cannon.isActive);
    }

    [Fact]
    public void Job19_PopUp()
    {
        Level();
        WhopperBehaviour whopper = Props.Whopper(-2.5f, 0.4f);
        Play("2");
        Assert.True(whopper.hitBox.enabled);
        Assert.True(Anim(whopper.gameObject).GetBool("Visible"));
        Assert.Equal(1, Heard("reveal"));
        Play("60 Horizontal=1");
        // Walking right away from the whopper for 60 steps disables its hitbox and plays hide
        // once.
        Assert.False(whopper.hitBox.enabled);
        Assert.Equal(1, Heard("hide"));
    }

    [Fact]
    public void Job20_Flyer()
    {
        Level();
        SineMovement flyer = Props.Flyer(-5, 3);
        Play("40");
        Rigidbody2D body = flyer.transform.parent.GetComponent<Rigidbody2D>();
        // Compared as printed strings; 30 steps later the y velocity has turned to -2 and the
        // flyer has moved right past -4.
        Assert.Equal(new Vector2(1, 2).ToString(), body.velocity.ToString());
        Assert.Equal(-1, flyer.transform.parent.localScale.x);
        Play("30");
        Assert.Equal(-2, body.velocity.y);
        Assert.True(At("Flyer").x > -4);
    }

    [Fact]
    public void Job21_FallingSpike()
    {
        Level();
        FallingSpikeBehaviour spike = Props.FallingSpike(0, 5);
        Play("1");
        Animator anim = spike.transform.Find("Collider").GetComponent<Animator>();
        Assert.True(anim.GetBool("Prepping"));
        Play("29");
        // The spike holds at its start height 5 while prepping, then drops below 4.5 once its
        // animator is disabled.
        Assert.Equal(5, spike.transform.Find("Collider").position.y);
        Play("20");
        Assert.False(anim.enabled);
        Assert.True(spike.transform.Find("Collider").position.y < 4.5f);
    }

    [Fact]
    public void Job22_Crusher()
    {
        Level();
        CrusherBehaviour crusher = Props.Make("Crusher").AddComponent<CrusherBehaviour>();
        crusher.anim = crusher.gameObject.AddComponent<Animator>();
        crusher.waitTime = 0.5f;
        Play("1");
        Assert.True(crusher.anim.GetBool("Drop"));
        Play("30");
        Assert.False(crusher.anim.GetBool("Drop"));
        Play("30");
        // Drop is on after one step, off after 30 more and on again after another 30.
        Assert.True(crusher.anim.GetBool("Drop"));
    }

    [Fact]
    public void Job23_RotatingSpike()
    {
        Level();
        GameObject spike = Props.Make("RotatingSpike");
        Animator anim = spike.AddComponent<Animator>();
        RotatingSpike rotating = spike.AddComponent<RotatingSpike>();
        rotating.startDelay = 0.5f;
        rotating.interval = 0.25f;
        Play("29");
        // No Rotate trigger through 29 steps, exactly one after 31, and two after 45 more.
        Assert.Empty(anim.triggers);
        Play("2");
        Assert.Single(anim.triggers, "Rotate");
        Play("45");
        Assert.Equal(2, anim.triggers.Count);
    }

    [Fact]
    public void Job24_RaisingPlatform()
    {
        Level();
        GameObject platform = Props.Make("RaisingPlatform");
        Animator anim = Props.Make("Collider", platform).AddComponent<Animator>();
        platform.AddComponent<RaisingPlatformDelay>().startDelay = 0.5f;
        Play("29");
        Assert.Empty(anim.triggers);
        Play("2");
        Assert.Single(anim.triggers, "Raise");
    }

    [Fact]
    public void Job25_Button()
    {
        Level();
        ButtonBehaviour button = Props.Button(2, 0.15f);
        int pressed = 0;
        button.eventToTrigger.AddListener(() => pressed++);
        Play("60 Horizontal=1");
        Play("60 Horizontal=-1");
        // Walking onto the button and back off must fire eventToTrigger and the Press trigger only
        // once.
        Assert.Equal(1, pressed);
        Assert.Single(Anim(button.gameObject).triggers, "Press");
    }

    static void ReachDoor()
    {
        // Shared setup: from x 36 the hero walks right to the door; the wipe fills and movement
        // and items lock, then 60 steps bring up the end screen.
        Put("Player", 36, 0.5f);
        Play("30 Horizontal=1");
        Assert.Contains("Fill", Get<Animator>("WipeImage").triggers);
        Assert.False(Get<PlayerMovement>("Player").canMove);
        Assert.False(Get<UseItem>("Player").canUseItem);
        Play("60");
    }

    static TMPro.TextMeshProUGUI Stat(string panel) => Find(panel).transform.Find("StatText").GetComponent<TMPro.TextMeshProUGUI>();

    [Fact]
    public void Job26_LevelEnd()
    {
        Level();
        Get<LevelInfo>("LevelInfo").level.averageTime = "0:10";
        ReachDoor();
        // Stat lines start with a colon; the enemy figure is read from StatTextBG, not StatText.
        Assert.Equal(":0/3", Stat("CoinStatPanel").text);
        Assert.Equal(":0/0", Stat("BurgerStatPanel").text);
        Assert.Equal(":0/1", Find("EnemyStatPanel").transform.Find("StatTextBG").GetComponent<TMPro.TextMeshProUGUI>().text);
        Assert.StartsWith(":0:2/0:10", Stat("TimeStatPanel").text);
        Assert.False(Stat("CoinStatPanel").GetComponent<RainbowText>().enabled);
        Assert.True(Stat("BurgerStatPanel").GetComponent<RainbowText>().enabled);
        // With averageTime 0:10 the time line is rainbow, as is the 0/0 burger line, while 0/3
        // coins is not.
        Assert.True(Stat("TimeStatPanel").GetComponent<RainbowText>().enabled);
        Assert.True(Get<LevelEndController>("ContinueController").isActive);
        Assert.True(Get<Animator>("LevelEndBG").GetBool("isActive"));
        Play("15");
        Assert.NotEqual(Color.white, Stat("BurgerStatPanel").color);
    }

    [Fact]
    public void Job26_LevelEnd_SlowTimeNotMet()
    {
        Level();
        Get<LevelInfo>("LevelInfo").level.averageTime = "0:1";
        ReachDoor();
        // With the goal at 0:1 the finish is too slow, so the time line stays white and without
        // rainbow.
        Assert.False(Stat("TimeStatPanel").GetComponent<RainbowText>().enabled);
        Assert.Equal(Color.white, Stat("TimeStatPanel").color);
    }

    [Fact]
    public void Job27_SaveAndContinue()
    {
        // A fresh temporary directory keeps saves from earlier runs out of the check.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Level();
        Play("60 Horizontal=1");
        ReachDoor();
        Play("1 Fire");
        Assert.Equal("Title", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        SavedLevelInfo saved = SaveSystem.LoadLevelInfo("W1L1");
        // Two coins are expected: 60 steps right gather fewer than Job05's 90.
        Assert.Equal(2, saved.coinCount);
        Assert.Equal("Green Hills", saved.levelName);
        Assert.StartsWith("0:", saved.timeCompleted);
    }

    [Fact]
    public void Job39_PlayerSnapshot()
    {
        Level();
        Play("90 Horizontal=1");
        PlayerData data = new PlayerData(Get<Player>("Player"));
        Assert.Equal(3, data.info.coinCount);
        // PlayerData copies the coin count and position into info, with x at index 0 and y at
        // index 1.
        Assert.Equal(Hero.transform.position.x, data.info.position[0]);
        Assert.Equal(0.5f, data.info.position[1], 2);
    }
}
