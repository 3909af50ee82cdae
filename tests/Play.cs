using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example's scenes through the stand-in's frames and keys, as a player would.</summary>
static class Play
{
    public static readonly KeyCode[] Life = { KeyCode.L, KeyCode.I, KeyCode.F, KeyCode.E };

    /// <summary>A new session: GameData as at launch, a seeded dice, and the scene built anew.</summary>
    public static void Begin(string scene, int seed = 1)
    {
        GameData.finishEnd1Count = GameData.finishEnd2Count = GameData.finishEnd3Count = GameData.finishEnd4Count = 0;
        GameData.currentEnd = 1;
        GameData.isGetFinalItem = GameData.isFinishNormal = false;
        GameData.initSkill();
        UnityEngine.Random.InitState(seed);
        Load(scene);
    }

    /// <summary>The scene built anew; GameData stays.</summary>
    public static void Load(string scene) => Engine.Begin(Scenes.Build, scene);

    public static void Frames(int count, params KeyCode[] keys)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame(keys);
        }
    }

    public static string Scene => SceneManager.GetActiveScene().name;
    public static T Get<T>(string name) where T : class => GameObject.Find(name).GetComponent<T>();
    public static string Text(string name) => Get<Text>(name).text;
    public static string Tips => Text("txtTips");
    public static AudioSource Music => Get<AudioSource>("bgm");
    public static string Animation => Get<Spine.Unity.SkeletonGraphic>("player").AnimationState.GetCurrent(0)?.Animation.Name;
    public static Vector3 InPanel(Component part) => part.transform.position - GameObject.Find("mainPanel").transform.position;
    public static Vector3 Player => InPanel(GameObject.Find("player").transform);
    public static Item[] Items(string holder) => GameObject.Find(holder).GetComponentsInChildren<Item>();

    /// <summary>Walks with D or A until the player reaches x in the panel, or the scene changes.</summary>
    public static void WalkTo(float x)
    {
        KeyCode key = x > Player.x ? KeyCode.D : KeyCode.A;
        for (int i = 0; i < 1000 && Scene == "GameScene" && (key == KeyCode.D ? Player.x < x : Player.x > x); i++)
        {
            Engine.Frame(key);
        }
    }

    /// <summary>Holds Space for the frames given, waits for the landing, and gives the height reached.</summary>
    public static float Jump(int frames)
    {
        float ground = Player.y, top = ground;
        for (int i = 0; i < frames + 60; i++)
        {
            Engine.Frame(i < frames ? new[] { KeyCode.Space } : new KeyCode[0]);
            top = Math.Max(top, Player.y);
        }
        Assert.Equal(ground, Player.y);
        return top - ground;
    }
}
