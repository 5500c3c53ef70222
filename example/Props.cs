// The host's part: the objects and prefabs of the level, built in code as the Unity scene and its prefabs
// hold them, with every object the scripts look up by name and every field they read set as an inspector
// would. Art and sounds are blank placeholders.
using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// Every builder starts from Make, so tag, layer, parent and local position are set the same way
/// everywhere. Builders that produce a prefab build a scene object, pass it through Host.Prefab and
/// hand back what that returns.
/// </summary>
public static class Props
{
    /// <summary>
    /// The tag and layer names must already exist; the layer number is looked up by name. The
    /// parent is set before localPosition, so x and y are offsets from the parent, or world
    /// coordinates when parent is null. z is always 0.
    /// </summary>
    public static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged", string layer = "Default")
    {
        GameObject obj = new GameObject(name);
        obj.tag = tag;
        obj.layer = LayerMask.NameToLayer(layer);
        obj.transform.SetParent(parent == null ? null : parent.transform);
        obj.transform.localPosition = new Vector3(x, y, 0);
        return obj;
    }

    /// <summary>
    /// A mask with only the named layer's bit, for the checker and pickaxe layer fields.
    /// </summary>
    public static LayerMask Mask(string layer) => LayerMask.GetMask(layer);

    public static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// A one-element array for fields that take several clips.
    /// </summary>
    public static AudioClip[] Clips(string name) => new[] { Clip(name) };

    public static Sprite Art(string name) => new Sprite { name = name };

    public static TextMeshProUGUI Text(string name, GameObject parent, string text = "")
    {
        TextMeshProUGUI tmp = Make(name, parent).AddComponent<TextMeshProUGUI>();
        tmp.text = text;
        return tmp;
    }

    /// <summary>
    /// Adds a child (named "Sprite" by default) whose SpriteRenderer shows a sprite named after the
    /// parent. The returned Animator is on that child, not on the parent.
    /// </summary>
    public static Animator Sprite(GameObject parent, string name = "Sprite")
    {
        GameObject sprite = Make(name, parent);
        sprite.AddComponent<SpriteRenderer>().sprite = Art(parent.name);
        return sprite.AddComponent<Animator>();
    }

    /// <summary>
    /// width and height set the size of a box or capsule. A circle takes radius width / 2 and
    /// ignores height, so Box&lt;CircleCollider2D&gt;(obj, 0.5f, 0.5f) gives radius 0.25. Any other
    /// collider type gets only isTrigger.
    /// </summary>
    public static T Box<T>(GameObject obj, float width, float height, bool trigger = false) where T : Collider2D
    {
        T collider = obj.AddComponent<T>();
        collider.isTrigger = trigger;
        if (collider is BoxCollider2D box)
        {
            box.size = new Vector2(width, height);
        }
        else if (collider is CapsuleCollider2D capsule)
        {
            capsule.size = new Vector2(width, height);
        }
        else if (collider is CircleCollider2D circle)
        {
            circle.radius = width / 2;
        }
        return collider;
    }

    /// <summary>
    /// A trigger area that tells when the player is in it.
    /// </summary>
    public static void PlayerChecker(GameObject obj, float width, float height)
    {
        Box<BoxCollider2D>(obj, width, height, true);
        obj.AddComponent<TagChecker>().tagToCheck = "Player";
    }

    public static Rigidbody2D Body(GameObject obj, bool kinematic = false)
    {
        Rigidbody2D body = obj.AddComponent<Rigidbody2D>();
        body.isKinematic = kinematic;
        return body;
    }

    /// <summary>
    /// Each call builds a new object with its own ParticleSystem, so no two callers share one
    /// particle object.
    /// </summary>
    public static GameObject Particles(string name)
    {
        GameObject particles = Make(name);
        particles.AddComponent<ParticleSystem>();
        return Host.Prefab(particles);
    }

    /// <summary>
    /// Options are added in argument order, so index 0 is the first name, where GUIController.Start
    /// puts the cursor. Each option object gets an OptionText child showing its name and an empty
    /// Cursor child.
    /// </summary>
    public static GUIController Menu(GameObject panel, params string[] options)
    {
        GUIController gui = Make("GUIController", panel).AddComponent<GUIController>();
        gui.optionObjects = new List<GameObject>();
        gui.highlightColor = new Color(1, 0.8f, 0);
        gui.defaultColor = Color.white;
        gui.nextSound = Clip("next");
        gui.prevSound = Clip("prev");
        foreach (string option in options)
        {
            GameObject obj = Make(option, gui.gameObject);
            Text("OptionText", obj, option);
            Make("Cursor", obj);
            gui.optionObjects.Add(obj);
        }
        return gui;
    }

    /// <summary>
    /// The box is centered halfway between left and right and one unit below top, and it is 2 tall,
    /// so its upper edge lands exactly on top. Ground("Ground", -20, 20, 0) is centered at (0, -1)
    /// and spans x -20..20 and y -2..0.
    /// </summary>
    public static GameObject Ground(string name, float left, float right, float top, string layer = "Ground")
    {
        GameObject ground = Make(name, null, (left + right) / 2, top - 1, "Ground", layer);
        Box<BoxCollider2D>(ground, right - left, 2);
        return ground;
    }

    public static GameObject Player(float x, float y)
    {
        GameObject player = Make("Player", null, x, y, "Player", "Player");
        Body(player);
        Box<CapsuleCollider2D>(player, 0.8f, 1);
        // Sprite returns the Animator on SpriteHolder's Sprite child. Going up to its parent puts
        // a second Animator on SpriteHolder itself.
        Sprite(Make("SpriteHolder", player)).transform.parent.gameObject.AddComponent<Animator>();
        // The capsule is 1 tall, so the player's foot is 0.5 below its position, and this checker
        // sits 0.05 above that foot. Its masks name the layers Ground, Platform's collider, Prop,
        // Block and the diggable tilemap use.
        GroundChecker checker = Make("GroundChecker", player, 0, -0.45f, "Player").AddComponent<GroundChecker>();
        checker.distance = 0.1f;
        checker.tagToCheck = Mask("Ground");
        checker.platformLayer = Mask("Platform");
        checker.breakableLayer = Mask("Breakable");
        checker.diggableLayer = Mask("Diggable");
        checker.pushableLayer = Mask("Pushable");
        Make("AttackSpot", player, 0.7f, 0);
        Make("RunParticleSpot", player, -0.3f, -0.5f);
        Make("BoomerangSpot", player, 0.5f, 0.2f);

        GameObject cursor = Make("ArrowCursorHolder", player);
        Make("Arrow", cursor, 0.6f, 0);
        GameObject pickaxeSpot = Make("PickaxeSpot", player, 0.5f, 0);
        Sprite(pickaxeSpot);
        PickaxeBehaviour pickaxe = pickaxeSpot.AddComponent<PickaxeBehaviour>();
        // The pick collider hangs under ArrowCursorHolder, one unit out beside Arrow, not under
        // PickaxeSpot.
        pickaxe.pickColliders = new[] { Make("PickCollider", cursor, 1, 0) };
        pickaxe.layerToDig = Mask("Diggable");
        pickaxe.radius = 0.2f;
        pickaxe.arrowCursorHolder = cursor;
        pickaxe.breakSounds = Clips("break");
        // diggableTilemap is left unset here. BuildLevel assigns it after making the tilemap,
        // reaching this component through the PickaxeSpot child.
        pickaxe.hitParticles = Particles("DigParticles");

        PlayerMovement movement = player.AddComponent<PlayerMovement>();
        movement.canMove = true;
        movement.canJump = true;
        movement.canAttack = true;
        movement.maxJumps = 2;
        movement.moveSpeed = 5;
        movement.jumpHeight = 8;
        movement.attackCooldown = 0.4f;
        movement.jumpSounds = Clips("jump");
        movement.attackSounds = Clips("swing");
        movement.runParticles = Particles("RunParticles");
        // The swing starts as a root object with a 0.8 square trigger and is then stored as
        // playerSwing through Host.Prefab.
        GameObject swing = Make("PlayerSwing");
        Box<BoxCollider2D>(swing, 0.8f, 0.8f, true);
        PlayerAttack attack = swing.AddComponent<PlayerAttack>();
        attack.lifeTime = 0.2f;
        attack.damage = 1;
        movement.playerSwing = Host.Prefab(swing);

        PlayerHealth health = player.AddComponent<PlayerHealth>();
        health.maxHealth = 3;
        // Health starts full: currentHealth equals maxHealth, 3.
        health.currentHealth = 3;
        health.invulTime = 1;
        health.colorToFlash = Color.red;
        health.flashDuration = 0.1f;
        health.hurtSounds = Clips("hurt");

        UseItem item = player.AddComponent<UseItem>();
        item.canUseItem = true;
        item.pickCooldown = 0.5f;
        item.boomerangCooldown = 0.5f;
        item.boomerangSounds = Clips("throw");
        item.pickaxeSounds = Clips("pick");
        // The four sprites follow the order of the CurrentItem values: Boomerang, Bomb, Bat,
        // Pickaxe.
        item.itemSprites = new[] { Art("boomerang"), Art("bomb"), Art("bat"), Art("pickaxe") };
        // A kinematic body with a trigger circle of radius 0.25.
        GameObject boomerang = Make("Boomerang");
        Body(boomerang, true);
        Box<CircleCollider2D>(boomerang, 0.5f, 0.5f, true);
        BoomerangBehaviour flight = boomerang.AddComponent<BoomerangBehaviour>();
        flight.speed = 8;
        flight.duration = 0.4f;
        BoomerangDamageEnemy damage = boomerang.AddComponent<BoomerangDamageEnemy>();
        damage.damage = 1;
        damage.hitSounds = Clips("hit");
        item.boomerangPrefab = Host.Prefab(boomerang);

        player.AddComponent<Player>();
        // Matches the Pushable layer that Block puts its objects on.
        player.AddComponent<PushableBlockChecker>().pushableLayer = Mask("Pushable");
        return player;
    }

    /// <summary>
    /// Used both for placed coins and for the coin prefabs of Health and Prop, each of which first
    /// builds a fresh Coin at (0, 0). The coin has a kinematic body and a trigger circle of radius
    /// 0.3.
    /// </summary>
    public static GameObject Coin(float x, float y)
    {
        GameObject coin = Make("Coin", null, x, y);
        Body(coin, true);
        Box<CircleCollider2D>(coin, 0.6f, 0.6f, true);
        coin.AddComponent<CoinPickup>().coinSounds = Clips("coin");
        return coin;
    }

    public static GameObject Walker(float x, float y)
    {
        GameObject walker = Make("Walker", null, x, y, "Enemy", "Enemy");
        Body(walker);
        Box<BoxCollider2D>(walker, 0.8f, 0.8f);
        Sprite(walker);
        // The 0.8 box reaches 0.4 either side, so this checker at (0.5, -0.35) sits 0.1 past the
        // right edge and 0.05 above the bottom.
        GroundChecker ledge = Make("GroundChecker", walker, 0.5f, -0.35f).AddComponent<GroundChecker>();
        ledge.distance = 0.2f;
        ledge.tagToCheck = Mask("Ground");
        walker.AddComponent<BackAndForthMovement>().moveSpeed = 1;
        Health(walker.AddComponent<EnemyHealth>(), 2);
        DamagePlayer damage = walker.AddComponent<DamagePlayer>();
        damage.damageAmount = 1;
        damage.knockbackForce = 300;
        return walker;
    }

    /// <summary>
    /// Each call builds its own death particles, coin prefab and damage canvas, so no two enemies
    /// share them.
    /// </summary>
    public static EnemyHealth Health(EnemyHealth health, int maxHealth)
    {
        health.maxHealth = maxHealth;
        health.invulTime = 0.5f;
        health.flashTime = 0.1f;
        health.defaultColor = Color.white;
        health.colorToFlash = Color.red;
        health.deathParticles = Particles("DeathParticles");
        health.deathSounds = Clips("die");
        health.dropsCoins = true;
        health.minCoins = 1;
        health.maxCoins = 3;
        health.coinObject = Host.Prefab(Coin(0, 0));
        // The canvas gets an empty Text child because DamageCanvas.PopulateCanvas writes the
        // amount into the first TextMeshProUGUI found among its children.
        GameObject canvas = Make("DamageCanvas");
        canvas.AddComponent<DamageCanvas>();
        Text("Text", canvas);
        health.dmgCanvas = Host.Prefab(canvas);
        return health;
    }

    /// <summary>
    /// The door is 2 tall and centered at y 1, so it stands from 0 to 2, on top of ground whose top
    /// is 0.
    /// </summary>
    public static GameObject Door(float x)
    {
        GameObject door = Make("ExitDoor", null, x, 1);
        Box<BoxCollider2D>(door, 1, 2, true);
        door.AddComponent<ExitDoor>();
        return door;
    }

    /// <summary>
    /// A projectile that breaks on its first collision.
    /// </summary>
    public static GameObject Projectile()
    {
        // A dynamic body with a circle of radius 0.15. Chub and Cannon each call Projectile, so
        // each gets its own prefab.
        GameObject rock = Make("Rock");
        Body(rock);
        Box<CircleCollider2D>(rock, 0.3f, 0.3f);
        rock.AddComponent<EnemyProjectile>().breakParticles = Particles("RockParticles");
        return Host.Prefab(rock);
    }

    public static GameObject Spring(float x, float y)
    {
        GameObject spring = Make("Spring", null, x, y);
        Sprite(spring);
        // The pad sits two levels down, as Spring/Holder/Pad. The Animator goes on Holder, while
        // the collider and SpringBehaviour go on Pad.
        GameObject pad = Make("Pad", Make("Holder", spring));
        pad.transform.parent.gameObject.AddComponent<Animator>();
        Box<BoxCollider2D>(pad, 1, 0.5f);
        SpringBehaviour behaviour = pad.AddComponent<SpringBehaviour>();
        behaviour.cooldown = 0.5f;
        behaviour.forceToAdd = 600;
        behaviour.springSound = Clip("spring");
        return spring;
    }

    public static FloatingPlatform Platform(float x, float y, Direction direction, float distance)
    {
        GameObject platform = Make("FloatingPlatform", null, x, y);
        // Only this child carries the box, tagged Ground on the Platform layer that the player's
        // ground checker masks. The FloatingPlatform on the root is given it as movingCollider.
        GameObject moving = Make("Collider", platform, 0, 0, "Ground", "Platform");
        Box<BoxCollider2D>(moving, 2, 0.5f);
        FloatingPlatform behaviour = platform.AddComponent<FloatingPlatform>();
        behaviour.movingCollider = moving;
        behaviour.directionToMove = direction;
        behaviour.distanceToMove = distance;
        behaviour.speed = 2;
        return behaviour;
    }

    public static GameObject Block(float x, float y)
    {
        // Tagged Ground but on the Pushable layer, which the player's GroundChecker and
        // PushableBlockChecker both mask.
        GameObject block = Make("Block", null, x, y, "Ground", "Pushable");
        Body(block);
        Box<BoxCollider2D>(block, 1, 1);
        return block;
    }

    public static ChubBehaviour Chub(float x, float y)
    {
        // Gets no Rigidbody2D. Its sight is a 12 by 4 trigger box centered on it that checks the
        // Player tag, and its Hand child sits 0.8 above.
        GameObject chub = Make("Chub", null, x, y, "Enemy", "Enemy");
        Box<BoxCollider2D>(chub, 0.8f, 0.8f);
        Sprite(chub);
        Make("Hand", chub, 0, 0.8f);
        PlayerChecker(Make("PlayerChecker", chub), 12, 4);
        ChubBehaviour behaviour = chub.AddComponent<ChubBehaviour>();
        behaviour.projectile = Projectile();
        behaviour.timeBetweenThrows = 1;
        behaviour.throwWait = 0.2f;
        behaviour.throwHeight = 3;
        behaviour.throwMultiplier = 1;
        return behaviour;
    }

    public static RockSpitterBehaviour Cannon(float x, float y)
    {
        // Unlike Chub, the cannon gets no collider or Enemy tag. Its sight is a narrower 8 by 4
        // trigger.
        GameObject cannon = Make("RockSpitter", null, x, y);
        Sprite(cannon);
        PlayerChecker(Make("PlayerChecker", cannon), 8, 4);
        RockSpitterBehaviour behaviour = cannon.AddComponent<RockSpitterBehaviour>();
        behaviour.projectile = Projectile();
        behaviour.shootDelay = 0.5f;
        behaviour.cooldownTime = 1;
        behaviour.cannonSounds = Clips("cannon");
        return behaviour;
    }

    public static WhopperBehaviour Whopper(float x, float y)
    {
        GameObject whopper = Make("Whopper", null, x, y, "Enemy", "Enemy");
        Box<CircleCollider2D>(whopper, 0.8f, 0.8f);
        Sprite(whopper);
        // This checker is radial rather than a box: radius 3 with the Player layer, the layer
        // Player() gives the player.
        RadialTagChecker checker = Make("PlayerChecker", whopper).AddComponent<RadialTagChecker>();
        checker.maskToCheck = Mask("Player");
        checker.radius = 3;
        WhopperBehaviour behaviour = whopper.AddComponent<WhopperBehaviour>();
        behaviour.revealSound = Clip("reveal");
        behaviour.hideSound = Clip("hide");
        return behaviour;
    }

    public static SineMovement Flyer(float x, float y)
    {
        // The kinematic body sits on the root and the SineMovement on a child Mover. No collider
        // is added.
        GameObject flyer = Make("Flyer", null, x, y, "Enemy", "Enemy");
        Body(flyer, true);
        Sprite(flyer);
        SineMovement movement = Make("Mover", flyer).AddComponent<SineMovement>();
        movement.xSpeed = 1;
        movement.ySpeed = 2;
        movement.changeRate = 0.5f;
        movement.slackAmount = 0.5f;
        return movement;
    }

    public static FallingSpikeBehaviour FallingSpike(float x, float y)
    {
        GameObject spike = Make("FallingSpike", null, x, y);
        // A 1 by 5 trigger centered 3 below the spike, so it covers from 0.5 to 5.5 below it.
        PlayerChecker(Make("TagChecker", spike, 0, -3), 1, 5);
        GameObject body = Make("Collider", spike);
        Body(body, true);
        body.AddComponent<Animator>();
        Box<BoxCollider2D>(body, 0.8f, 0.8f);
        FallingSpikeBehaviour behaviour = spike.AddComponent<FallingSpikeBehaviour>();
        behaviour.wiggleTime = 0.5f;
        return behaviour;
    }

    public static ButtonBehaviour Button(float x, float y)
    {
        GameObject button = Make("Button", null, x, y);
        Sprite(button);
        Box<BoxCollider2D>(button, 1, 0.3f, true);
        ButtonBehaviour behaviour = button.AddComponent<ButtonBehaviour>();
        behaviour.tagToCheck = "Player";
        // A fresh UnityEvent with no listeners; any response has to be added to eventToTrigger
        // after this returns.
        behaviour.eventToTrigger = new UnityEngine.Events.UnityEvent();
        return behaviour;
    }

    /// <summary>
    /// A breakable prop that drops coins.
    /// </summary>
    public static PropHealth Prop(float x, float y)
    {
        // Tag and layer are both Breakable, the layer the player's GroundChecker holds as
        // breakableLayer.
        GameObject prop = Make("Pot", null, x, y, "Breakable", "Breakable");
        Box<BoxCollider2D>(prop, 0.8f, 0.8f);
        Sprite(prop);
        PropHealth health = prop.AddComponent<PropHealth>();
        health.maxHealth = 2;
        health.hitParticles = Particles("PotParticles");
        health.flashTime = 0.1f;
        health.defaultColor = Color.white;
        health.colorToFlash = Color.red;
        health.dropsCoins = true;
        health.minCoins = 1;
        health.maxCoins = 3;
        health.coinObject = Host.Prefab(Coin(0, 0));
        return health;
    }

    /// <summary>
    /// A crate that falls and breaks on what carries one of tags.
    /// </summary>
    public static GameObject Crate(float x, float y, params string[] tags)
    {
        GameObject crate = Make("Crate", null, x, y);
        // The body, collider and DestroyOnHit sit on the Body child, not the Crate root. When no
        // tags are passed, tagToHit is an empty array.
        GameObject body = Make("Body", crate);
        Body(body);
        Box<BoxCollider2D>(body, 0.8f, 0.8f);
        DestroyOnHit breaking = body.AddComponent<DestroyOnHit>();
        breaking.tagToHit = tags;
        breaking.breakParticles = Particles("CrateParticles");
        breaking.breakSounds = Clips("crash");
        return crate;
    }

    public static GameObject StoneBlock(float x, float y)
    {
        GameObject stone = Make("StoneBlock", null, x, y);
        Body(stone);
        Box<BoxCollider2D>(stone, 1, 1);
        stone.AddComponent<StoneBlockCrushBehaviour>();
        return stone;
    }
}
