/*
 * Checks small reusable behaviours (parallax, following, kept rotation, spinning, shader texture
 * sync and sprite variants) one per test, each starting from Game.Level and stepping the scene
 * with Play. The component under test is added by hand and its fields are set before the first
 * Play. Positions and angles are read back through the Transform stub.
 */
using UnityEngine;
using Xunit;
using static Game;

public class AnywhereTests
{
    [Fact]
    public void Job32_Parallax()
    {
        Level();
        GameObject hills = Props.Make("Hills", null, 0, 2);
        hills.AddComponent<ParallaxSprite>().speedCoefficient = 0.5f;
        Play("1");
        float camera = At("Main Camera").x;
        Play("30 Horizontal=1");
        Play("2");
        // The expected x is half the camera's travel since the first sample: a camera move of 4
        // units gives Hills at 2.
        Assert.Equal((At("Main Camera").x - camera) / 2, At("Hills").x, 2);
        Assert.Equal(2, At("Hills").y, 2);
    }

    [Fact]
    public void Job33_Follow()
    {
        Level();
        FollowObject follower = Props.Make("Follower").AddComponent<FollowObject>();
        follower.target = Hero.transform;
        follower.offset = new Vector3(0, 2, 0);
        follower.speed = 6;
        Play("1");
        Assert.Equal(0.25f, At("Follower").y, 2);
        follower.speed = 60;
        Play("60 Horizontal=1");
        Assert.Equal(Hero.transform.position.x, At("Follower").x, 2);
        Assert.Equal(2.5f, At("Follower").y, 2);
    }

    [Fact]
    public void Job34_KeepRotation()
    {
        Level();
        Get<UseItem>("Player").currentItemIndex = 3;
        GameObject arrow = Hero.transform.Find("ArrowCursorHolder").Find("Arrow").gameObject;
        arrow.AddComponent<MaintainRotation>();
        Play("2");
        Play("2 Vertical=1");
        // In the Transform stub a child's world angle is its parent's plus its own, wrapped, so
        // with the holder at 90 the arrow reads 0 only if its local angle has become 270.
        Assert.Equal(90, Find("ArrowCursorHolder").transform.eulerAngles.z, 3);
        Assert.Equal(0, arrow.transform.eulerAngles.z, 3);
    }

    [Fact]
    public void Job35_Spin()
    {
        Level();
        Props.Make("Saw").AddComponent<RotateOverTime>().speed = -90;
        Play("60");
        // 270 is a turn of -90 degrees after the Transform stub's Wrap, which maps every angle
        // into 0 to 360.
        Assert.Equal(270, Find("Saw").transform.eulerAngles.z, 1);
    }

    [Fact]
    public void Job36_SpriteShader()
    {
        Level();
        SpriteRenderer sprite = Find("Walker").transform.Find("Sprite").GetComponent<SpriteRenderer>();
        sprite.gameObject.AddComponent<SpriteShader>().valName = "_MainTex";
        Play("1");
        Assert.Same(sprite.sprite.texture, sprite.material.GetTexture("_MainTex"));
        sprite.sprite = Props.Art("walker2");
        Play("1");
        Assert.Same(sprite.sprite.texture, sprite.material.GetTexture("_MainTex"));
    }

    [Fact]
    public void Job37_SpriteVariants()
    {
        Level();
        GameObject tile = Props.Make("Tile");
        tile.AddComponent<SpriteRenderer>();
        SpriteVariants variants = tile.AddComponent<SpriteVariants>();
        variants.spriteVariants = new[] { Props.Art("grass"), Props.Art("flowers") };
        // Index 1 is the second entry, flowers; with no Play between, RefreshSprite itself must
        // apply it.
        variants.spriteIndex = 1;
        variants.RefreshSprite();
        Assert.Equal("flowers", tile.GetComponent<SpriteRenderer>().sprite.name);
    }
}
