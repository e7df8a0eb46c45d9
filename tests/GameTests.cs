/*
 * Drives whole rounds of the game through the typed commands that Play sends. xUnit builds a new
 * instance for each test, so each one starts from a fresh run with the random seed fixed at 1, and
 * spawns and enemy rolls repeat from run to run. Most tests click btn_Start first, then move time
 * on with wait, fake a finger with touch, drag and lift, and check either the printed scene tree
 * or the game's own objects. Those objects are reached through the Player, Enemy and ItemsOut
 * shortcuts.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : Play
{
    private static PlayerMoveMent Player => GameManager.GetInstance().player;
    private static BatMan Enemy => GameManager.GetInstance().batMan;

    /// <summary>
    /// Counts only the items that are out: each test in this class expects six here while the pool
    /// holds 6 × 30 children.
    /// </summary>
    private static Item[] ItemsOut => ObjectPool.GetInstance().GetComponentsInChildren<Item>();

    [Fact]
    public void StartReachesTheRound()
    {
        // Before any click, the menu panel with its start button is what is shown.
        Assert.Contains("MainPanel(Clone)\n      btn_Start", Show());
        string round = Run("click btn_Start", "show");
        Assert.Contains("JoyPanel(Clone)\n      Variable Joystick", round);
        Assert.Contains("GamePanel(Clone)\n      btn_Pause\n      txt_Fortune \"0\"", round);
        Assert.Contains("\nPlayer (0.00, 0.00, 0.00)", round);
        Assert.Contains("\nBatMan (14.00, 2.00, 0.00)", round);
        Assert.Contains("BKMusic (0.00, 0.00, 0.00) plays 月の轮回", round);
        Assert.Equal(6, ItemsOut.Length);
    }

    [Fact]
    public void DraggingTheJoystickMovesThePlayer()
    {
        // A drag from 200 to 100 on x pushes the stick fully left, and a second of that is
        // expected to carry the player about 3 units left.
        Run("click btn_Start", "touch Background 200 200", "drag 100 200", "wait 1");
        Assert.InRange(Player.transform.position.x, -3.1f, -2.9f);
        Assert.True(Player.GetComponent<SpriteRenderer>().flipX);
        Assert.Contains("Player (-3.00, 0.00, 0.00) [walk]", Show());
        // The camera is expected to lag behind the player, near -1.15 while the player is at -3.
        Assert.InRange(Object.FindObjectOfType<CameraFollow>().transform.position.x, -1.21f, -1.1f);
        Run("drag 300 200", "lift", "wait 1");
        Assert.False(Player.GetComponent<SpriteRenderer>().flipX);
        Assert.Contains("[Idle]", Show());
    }

    [Fact]
    public void ItemsFillEverySpawnPointAndAllSixCanAppear()
    {
        Run("click btn_Start");
        Assert.Equal(6, ObjectPool.GetInstance().transform.childCount);
        Assert.All(Enumerable.Range(0, 6), i => Assert.Equal(30, ObjectPool.GetInstance().transform.GetChild(i).childCount));
        // One item is expected at each of the six spawn points, 1.5 to 6.5 on x.
        Assert.Equal(new[] { "1.50", "2.50", "3.50", "4.50", "5.50", "6.50" }, ItemsOut.Select(item => item.transform.position.x.ToString("F2")).OrderBy(x => x));
        SpawnItem spawner = Object.FindObjectOfType<SpawnItem>();
        // Thirty more spawns with the seed fixed at 1 are enough for all six item types to turn
        // up, so this check repeats on every run.
        for (int i = 0; i < 30; i++)
        {
            spawner.SpawnOneItem(spawner.transform.position);
        }
        Assert.Equal(6, ItemsOut.Select(item => item.itemType).Distinct().Count());
    }

    [Fact]
    public void ANewWaveComesSpawnNextItemTimeAfterTheLastCatch()
    {
        Run("click btn_Start");
        SpawnItem spawner = Object.FindObjectOfType<SpawnItem>();
        Item[] wave = ItemsOut.Where(item => item.father == spawner.transform).ToArray();
        wave[0].ReturnSelf();
        // Four seconds after the first catch, a single item is expected to be back.
        Run("wait 4");
        Assert.Equal(1, spawner.itemCurrentNum);
        wave[1].ReturnSelf();
        // The wave comes back only once the last item is caught: it is still empty at 2.9 s and
        // holds two items at 3.1 s, so the delay lies between those times.
        Run("wait 2.9");
        Assert.Equal(0, spawner.itemCurrentNum);
        Run("wait 0.2");
        Assert.Equal(2, spawner.itemCurrentNum);
    }

    [Fact]
    public void TouchingAnItemCatchesIt()
    {
        Run("click btn_Start");
        Item item = ItemsOut[0];
        // Putting the player on the item and running 0.1 s of frames lets the touch be handled.
        Player.transform.position = item.transform.position;
        string screen = Run("wait 0.1", "show");
        Assert.False(item.gameObject.activeSelf);
        Assert.Equal(item.score, Player.score);
        Assert.Contains("txt_Fortune \"" + item.score + "\"", screen);
        // The catch button sits at 1100, 200, away from the joystick.
        Run("touch btn_Catch 1100 200");
        Assert.True(Player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("catch"));
        // Moving the stick is expected to end the catch animation, which the K key then starts
        // again.
        Run("touch Background 200 200", "drag 300 200", "lift", "wait 0.1");
        Assert.False(Player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("catch"));
        Run("key K");
        Assert.True(Player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("catch"));
    }

    [Fact]
    public void CaughtMovingTheRoundEndsWithTheScore()
    {
        Run("click btn_Start");
        // The enemy is set to Go from its stand point, and the player keeps moving up for 6 s
        // while it does, which is expected to end the round.
        Enemy.transform.position = GameManager.GetInstance().transform.Find("BatManStandPos").position;
        Enemy.state = BatManState.Go;
        string over = Run("touch Background 200 200", "drag 200 300", "wait 6", "show");
        Assert.Equal(BatManState.None, Enemy.state);
        Assert.Equal(0, Time.timeScale);
        // The over panel shows the score and the round time cut to whole numbers.
        Assert.Contains("OverPanel(Clone)\n      txt_Score \"" + (int)GameManager.GetInstance().CountScore() + "\"\n      txt_Time \"" + (int)GameManager.GetInstance().gameTime + "\"", over);
        Assert.Contains("plays 拳击音效", over);
    }

    [Fact]
    public void TheEnemyFollowsItsRolls()
    {
        Run("click btn_Start");
        // A goChance of 100 is expected to send Rest to Go, and one of -1 to send it to FakeGo;
        // fakeStandToGoChance works the same way for FakeStand.
        Enemy.goChance = 100;
        Assert.Equal(BatManState.Go, After(BatManState.Rest));
        Enemy.goChance = -1;
        Assert.Equal(BatManState.FakeGo, After(BatManState.Rest));
        Enemy.fakeStandToGoChance = -1;
        Assert.Equal(BatManState.Back, After(BatManState.FakeStand));
        Enemy.fakeStandToGoChance = 100;
        Assert.Equal(BatManState.Go, After(BatManState.FakeStand));
        Assert.Equal(BatManState.Back, After(BatManState.StandAndWatch));
    }

    // The state the enemy goes to from the given one.
    private static BatManState After(BatManState state)
    {
        Enemy.state = state;
        // 600 frames at 60 a second gives each state up to 10 s of game time to change.
        for (int frame = 0; frame < 600 && Enemy.state == state; frame++)
        {
            Engine.Frame();
        }
        return Enemy.state;
    }

    [Fact]
    public void EveryNextLevelTimeTheEnemyGetsHarder()
    {
        Run("click btn_Start");
        // The enemy is unchanged at 19.9 s and harder at 20.1 s, so the level step falls at 20 s.
        Run("wait 19.9");
        Assert.Equal(0.2f, Enemy.reactionTime);
        Run("wait 0.2");
        Assert.Equal(0.1f, Enemy.reactionTime, 3);
        Assert.Equal(4.5f, Enemy.restMaxTime, 3);
        Assert.Equal(1.5f, Enemy.restMinTime, 3);
    }

    [Fact]
    public void TheScoreIsSavedUnderATypedName()
    {
        // A 2.5 s round is saved as gameTime 2 and score 2.
        Run("click btn_Start", "wait 2.5");
        GameOver();
        // Opening the save panel and closing it writes nothing, which is why a single record is
        // expected later on.
        Assert.DoesNotContain("SavePanel", Run("click btn_Save", "click btn_Close", "show"));
        Run("click btn_Save", "type InputField Kim", "click btn_Save");
        Assert.Contains("\"name\":\"Kim\",\"gameTime\":2,\"score\":2", File.ReadAllText(SaveFile));
        Assert.DoesNotContain("SavePanel", Show());
        Assert.Single(SaveManager.GetInstance().Datas);
    }

    [Fact]
    public void PauseResumesRestartsAndQuits()
    {
        Run("click btn_Start", "click btn_Pause");
        Assert.Equal(0, Time.timeScale);
        Run("click btn_Close");
        Assert.Equal(1, Time.timeScale);
        PlayerMoveMent first = Player;
        // The round is restarted twice, once from the pause panel and once from the over panel,
        // and each time it must begin afresh.
        Run("touch Background 200 200", "drag 300 200", "wait 1", "lift", "click btn_Pause", "click btn_ReStart");
        AssertAFreshRound(first);
        first = Player;
        GameOver();
        Run("click btn_ReStart");
        AssertAFreshRound(first);
        // Quit from pause and quit from the over panel both have to return to the menu with time
        // running again.
        Assert.Contains("MainPanel", Run("click btn_Pause", "click btn_Quit", "show"));
        Run("click btn_Start");
        GameOver();
        string menu = Run("click btn_Quit", "show");
        Assert.Contains("MainPanel", menu);
        Assert.DoesNotContain("OverPanel", menu);
        Assert.DoesNotContain("GamePanel", menu);
        Assert.Equal(1, Time.timeScale);
    }

    // Ends the round as the enemy's attack does, inside a frame.
    private static void GameOver()
    {
        GameManager.GetInstance().GameOver();
        // One frame lets the game-over handling run before the next command.
        Engine.Frame();
    }

    private static void AssertAFreshRound(PlayerMoveMent before)
    {
        // The old player converts to false, as a destroyed Unity object does.
        Assert.False(before);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, Player.transform.position.x);
        Assert.Equal(6, ItemsOut.Length);
        // Dragging right for a second is expected to carry the new player about 3 units right, the
        // mirror of the leftward drag.
        Run("touch Background 200 200", "drag 300 200", "wait 1", "lift");
        Assert.InRange(Player.transform.position.x, 2.9f, 3.1f);
    }
}
