/*
 * Drives the title scene through the Game harness: menu navigation and confirmation, the
 * decorative walker, the map player's walking, and the level details panel filled from save data.
 * Menu reaches the GUIController held by the TitleController, and Text reads a named
 * TextMeshProUGUI, so assertions check on-screen strings. Each test starts with Load("Title"), and
 * Job28 reloads partway through to get a fresh menu after quitting.
 */
using System.IO;
using TMPro;
using UnityEngine;
using Xunit;
using static Game;

public class TitleTests
{
    static GUIController Menu => Get<TitleController>("TitleController").guiController;

    static string Text(string name) => Get<TextMeshProUGUI>(name).text;

    [Fact]
    public void Job28_TitleMenu()
    {
        Load("Title");
        // Left from index 0 wraps to index 2, the Quit entry, and moves both the cursor and the
        // highlight color there. Right then wraps back to 0.
        Play("1 Horizontal=-1");
        Assert.Equal(2, Menu.GetCurrentIndex());
        Assert.Equal(1, Heard("prev"));
        Assert.True(Find("Quit").transform.Find("Cursor").gameObject.activeSelf);
        Assert.False(Menu.optionObjects[0].transform.Find("Cursor").gameObject.activeSelf);
        Assert.Equal(Menu.highlightColor, Find("Quit").GetComponentInChildren<TextMeshProUGUI>().color);
        Play("1 Horizontal=1");
        Assert.Equal(0, Menu.GetCurrentIndex());
        Assert.Equal(1, Heard("next"));
        // Holding right for 5 more frames must not move the index. Only after a frame with no
        // input does the next press step to 1.
        Play("5 Horizontal=1");
        Assert.Equal(0, Menu.GetCurrentIndex());
        Play("1");
        Play("1 Horizontal=1");
        // Fire on index 1 must not open MapPanel, while Fire on Quit sets Application.quitting.
        Play("1 Fire");
        Assert.Equal(1, Menu.GetCurrentIndex());
        Assert.Null(Find("MapPanel"));
        Play("1");
        Play("1 Horizontal=1");
        Play("1 Fire");
        Assert.True(Application.quitting);

        Load("Title");
        // Fire on the first entry plays confirm and shows MapPanel. It swaps the OnScreen flags of
        // the Map and Title animators and drops menu focus, so later Horizontal input plays no
        // next sound.
        Play("1 Fire");
        Assert.Equal(1, Heard("confirm"));
        Assert.True(Find("MapPanel").activeSelf);
        Assert.True(Find("Map").GetComponent<Animator>().GetBool("OnScreen"));
        Assert.False(Get<Animator>("Title").GetBool("OnScreen"));
        Assert.Null(Menu.GetCurrentIndex());
        Play("1 Horizontal=1 Fire");
        Assert.Equal(0, Heard("next"));
    }

    [Fact]
    public void Job29_TitleWalker()
    {
        Load("Title");
        RectTransform walker = Get<RectTransform>("TitlePlayer");
        // After 60 frames the walker must be near -605 and walking. By 180 frames it must stop
        // near -300 with Walking false. Placed at 905, one frame must move it to -900.
        Play("60");
        Assert.InRange(walker.anchoredPosition.x, -610, -600);
        Assert.True(Get<Animator>("TitlePlayer").GetBool("Walking"));
        Play("60");
        Play("60");
        Assert.InRange(walker.anchoredPosition.x, -310, -290);
        Assert.False(Get<Animator>("TitlePlayer").GetBool("Walking"));
        walker.anchoredPosition = new Vector2(905, 0);
        Play("1");
        Assert.Equal(-900, walker.anchoredPosition.x, 0);
    }

    [Fact]
    public void Job30_MapWalking()
    {
        Load("Title");
        Play("1 Fire");
        Vector3 start = At("MapPlayer");
        // Ten frames of up-left input must move the map player up and left, set localScale.x to -1
        // and play only step1. Twenty more frames must play only step2, and two idle frames must
        // end isWalking.
        Play("10 Horizontal=-1 Vertical=1");
        Assert.True(At("MapPlayer").x < start.x && At("MapPlayer").y > start.y);
        Assert.Equal(-1, Find("MapPlayer").transform.localScale.x);
        Assert.True(Anim(Find("MapPlayer")).GetBool("Walking"));
        Assert.Equal(new[] { "step1" }, AudioSource.heard);
        Play("20 Horizontal=-1");
        Assert.Equal(new[] { "step2" }, AudioSource.heard);
        Play("2");
        Assert.False(Get<MapPlayerMovement>("MapPlayer").isWalking);

        Play("5 Horizontal=1");
        // With canMove false, the position, compared as strings, must not change, and Walking must
        // stay false.
        Get<MapPlayerMovement>("MapPlayer").canMove = false;
        Play("1 Horizontal=1");
        Vector3 held = At("MapPlayer");
        Play("10 Horizontal=1");
        Assert.Equal(held.ToString(), At("MapPlayer").ToString());
        Assert.False(Anim(Find("MapPlayer")).GetBool("Walking"));
    }

    [Fact]
    public void Job31_LevelDetails()
    {
        // With an empty data path, no save exists, so the level text reads --- at first and the
        // coin text still reads --- after AssignInfo.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Load("Title");
        Play("2 Fire");
        Assert.Equal("---", Text("LevelText"));
        MapInfoDisplay info = Get<MapInfoDisplay>("MapInfoDisplay");
        info.AssignInfo(Scenes.FirstLevel());
        Play("1");
        Assert.Equal("~World 1~", Text("WorldText"));
        Assert.Equal("~Level 1: Green Hills~", Text("LevelText"));
        Assert.Equal("---", Text("CoinText"));

        // Saves W1L1 with 2 coins, 1 enemy and a time of 0:45. The display then shows each value
        // over the level's totals, such as :2/3 coins and :0:45/1:30 time.
        GameManagerScript run = Host.Prefab(new GameObject("Run")).AddComponent<GameManagerScript>();
        run.levelID = "W1L1";
        run.coinAmount = 2;
        run.enemyAmount = 1;
        run.timeAmount = "0:45";
        SaveSystem.SaveLevelInfo(run);
        info.AssignInfo(Scenes.FirstLevel());
        Assert.Equal(":2/3", Text("CoinText"));
        Assert.Equal(":0/0", Text("BurgerText"));
        Assert.Equal(":1/1", Text("EnemyText"));
        Assert.Equal(":0:45/1:30", Text("TimeText"));

        // RemoveInfo must reset the texts to --- and clear savedLevel.
        info.RemoveInfo();
        Assert.Equal("---", Text("LevelText"));
        Assert.Equal("---", Text("TimeText"));
        Assert.Null(info.savedLevel);
    }
}
