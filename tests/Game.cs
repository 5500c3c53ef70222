using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the example's scenes and drives them as a player would.
/// </summary>
public static class Game
{
    public static void Load(string scene)
    {
        Application.quitting = false;
        Scenes.Register();
        Host.LoadScene(scene);
    }

    /// <summary>
    /// The level, once the title card has let the player move.
    /// </summary>
    public static void Level()
    {
        Load("Level");
        Play("61");
    }

    public static string Play(string line) => Scenes.Play(line);

    public static GameObject Find(string name) => GameObject.Find(name);

    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    public static GameObject Hero => GameObject.Find("Player");

    public static Vector3 At(string name) => GameObject.Find(name).transform.position;

    public static void Put(string name, float x, float y) => GameObject.Find(name).transform.position = new Vector3(x, y, 0);

    public static Animator Anim(GameObject obj, string child = "Sprite") => obj.transform.Find(child).GetComponent<Animator>();

    public static int Heard(string clip) => AudioSource.heard.Count(name => name == clip);
}
