using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: does the host's part. It builds the two scenes' objects, loads MainScene, prints the
/// screen, then runs one frame after each typed command.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Start();
        Engine.Show();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null && line != "exit")
        {
            Command(line);
        }
    }

    public static void Start()
    {
        Engine.Reset();
        Engine.AddScene("MainScene", MainScene);
        Engine.AddScene("GameScene", GameScene);
        SceneManager.LoadScene("MainScene");
        Engine.Frame();
    }

    public static void Command(string line)
    {
        string[] words = line.Split(' ');
        string rest = string.Join(" ", words.Skip(1));
        switch (words[0])
        {
            case "click": Engine.Click(rest); break;
            case "touch": Engine.Touch(string.Join(" ", words[1..^2]), Number(words[^2]), Number(words[^1])); break;
            case "drag": Engine.Drag(Number(words[1]), Number(words[2])); break;
            case "lift": Engine.Lift(); break;
            case "key": Engine.Key(Enum.Parse<KeyCode>(words[1])); break;
            case "type": Engine.Type(words[1], string.Join(" ", words.Skip(2))); break;
            case "set": Engine.Set(string.Join(" ", words[1..^1]), words[^1]); break;
            case "wait": for (int i = 1; i < Math.Round(Number(words[1]) * 60); i++) Engine.Frame(); break;
            case "show": Engine.Show(); break;
            default: Console.WriteLine("commands: click NAME, touch NAME X Y, drag X Y, lift, key K, type NAME TEXT, set NAME VALUE, wait SECONDS, show, exit"); break;
        }
        Engine.Frame();
    }

    private static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    private static GameObject Add(string name, Transform parent, float x, float y)
    {
        GameObject obj = new GameObject(name);
        obj.transform.SetParent(parent);
        obj.transform.localPosition = new Vector3(x, y, 0);
        return obj;
    }

    // The menu: its manager gives the round's base player speed.
    private static void MainScene()
    {
        Add("MainManager", null, 0, 0).AddComponent<MainManager>().speed = 150;
    }

    private static void GameScene()
    {
        GameObject manager = Add("GameManager", null, 0, 0);
        manager.AddComponent<GameManager>().nextLevelTime = 20;
        Add("BatManBackPos", manager.transform, 14, 2);
        Add("BatManBackPos2", manager.transform, 14, -2);
        Add("BatManFakePos1", manager.transform, 10, 2);
        Add("BatManFakePos2", manager.transform, 10, -2);
        Add("BatManStandPos", manager.transform, 7, 0);
        Add("ObjectPool", null, 0, 0).AddComponent<ObjectPool>();
        Add("PoolManager", null, 0, 0).AddComponent<PoolManager>();

        GameObject player = Add("Player", null, 0, 0);
        player.tag = "Player";
        player.AddComponent<PlayerMoveMent>().dieTime = 2;
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        player.AddComponent<SpriteRenderer>();
        GameObject catchBox = Add("CatchBox", player.transform, 0, 0);
        catchBox.AddComponent<CatchBox>();
        catchBox.AddComponent<Collider2D>().isTrigger = true;

        BatMan batMan = Add("BatMan", null, 14, 2).AddComponent<BatMan>();
        batMan.goChance = 50;
        batMan.fakeStandToGoChance = 30;
        batMan.goSpeed = 3;
        batMan.standMinTime = 2;
        batMan.standMaxTime = 4;
        batMan.restMinTime = 2;
        batMan.restMaxTime = 5;
        batMan.gameObject.AddComponent<Animator>();
        batMan.gameObject.AddComponent<SpriteRenderer>();

        for (int i = 0; i < 3; i++)
        {
            GameObject spawner = Add("SpawnItem" + i, null, 2 + 2 * i, 2 - 2 * i);
            spawner.AddComponent<SpawnItem>().spawnNextItemTime = 3;
            Add("UpSprite", spawner.transform, 0, 0).AddComponent<SpriteRenderer>();
            Transform spawnPos = Add("SpawnPos", spawner.transform, 0, 0).transform;
            Add("Pos0", spawnPos, -0.5f, 0);
            Add("Pos1", spawnPos, 0.5f, 0);
        }

        GameObject mainCamera = Add("Main Camera", null, 0, 0);
        mainCamera.transform.localPosition = new Vector3(0, 0, -10);
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<CameraFollow>().lerpSpeed = 5;
    }
}
