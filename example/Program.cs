// Stand-in for the Unity player: starts the title screen, runs frames from typed lines and prints
// the screen as text after each line. "N KEY…" holds the keys for N frames, "N" waits N frames,
// "click NAME" clicks that button.
using System;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Console.OutputEncoding = System.Text.Encoding.UTF8;
Engine.Begin(Scenes.Build, "EntryScene");
PrintScreen();
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // A click needs exactly two words, "click" and a name; if no object of that name has a Button,
    // the line falls through to the frame count, where "click" fails to parse and the error is
    // printed.
    Button button = words.Length == 2 && words[0] == "click" ? GameObject.Find(words[1])?.GetComponent<Button>() : null;
    // A word that is not a key name is dropped here, and Enum.IsDefined also drops numbers such as
    // "9", which TryParse accepts; the length check below then rejects the whole line.
    KeyCode[] keys = words.Skip(1).Select(w => Enum.TryParse(w, true, out KeyCode key) && Enum.IsDefined(key) ? key : (KeyCode?)null)
        .Where(k => k != null).Select(k => k.Value).ToArray();
    if (button != null)
    {
        button.onClick.Invoke();
    }
    else if (words.Length > 0 && int.TryParse(words[0], out int frames) && frames >= 0 && keys.Length == words.Length - 1)
    {
        // Zero frames is allowed and only prints the screen. Every frame of the run gets the same
        // keys, so GetKeyDown sees a key only in the first frame, and only if the last frame of
        // the previous line did not hold it.
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame(keys);
        }
    }
    else
    {
        Console.WriteLine($"cannot read \"{line}\": type N KEY… (keys A D S L I F E Space), N, or click NAME");
        continue;
    }
    PrintScreen();
}

static void PrintScreen()
{
    Console.WriteLine($"== {SceneManager.GetActiveScene().name} ==");
    foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
    {
        Color32 c = text.color;
        Console.WriteLine($"{text.gameObject.name} ({c.r},{c.g},{c.b},{c.a}): {text.text.Replace("\n", "\\n")}");
    }
    AudioSource music = UnityEngine.Object.FindObjectsOfType<AudioSource>().FirstOrDefault();
    Console.WriteLine($"music: {music?.clip?.name ?? "none"}, {(music?.isPlaying == true ? "playing" : "stopped")}");
    GameObject player = GameObject.Find("player");
    if (player != null)
    {
        // The position is taken relative to mainPanel, which scrolls as the player walks, so the
        // printed x is the player's place along the level.
        Vector3 at = player.transform.position - GameObject.Find("mainPanel").transform.position;
        // A player turned by the left or down key has y = 180.
        string facing = player.transform.eulerAngles.y == 180 ? "left" : "right";
        string animation = player.GetComponent<SkeletonGraphic>().AnimationState.GetCurrent(0)?.Animation.Name ?? "none";
        // The game scene has one Animator, on tipsPanel, so the first one found is the tip
        // panel's.
        bool tips = UnityEngine.Object.FindObjectsOfType<Animator>()[0].GetBool("isShow");
        Console.WriteLine($"tip panel: {(tips ? "shown" : "hidden")}");
        Console.WriteLine($"player: ({at.x:0.##}, {at.y:0.##}) in the panel, facing {facing}, {animation}");
        Console.WriteLine($"itemBox: {GameObject.Find("itemBox").GetComponent<Image>().sprite?.name ?? "empty"}");
    }
}
