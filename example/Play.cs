// Does Unity's part for the scripts in src/: builds the level, runs the player loop on input read
// from standard input, and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Play
{
    public static bool quit;
    private static Movement player;
    private static Health bar;
    private static Tongue tongue;
    private static HashSet<MonoBehaviour> started = new();
    private static HashSet<(Collider2D, Collider2D)> touching = new();

    static Play()
    {
        // Frames of 0.1 s, the level as build index 0, and quitting ends the game.
        Time.deltaTime = 0.1f;
        SceneManager.scenes.Add(Level);
        Application.quitting += () => quit = true;
    }

    public static void Main()
    {
        SceneManager.LoadScene(0);
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() != "")
            {
                Hold(line);
                Console.WriteLine(Screen());
            }
        }
    }

    // The level as the Unity editor holds it, with the fields that the inspector sets.
    private static void Level()
    {
        player = Make("Player", "Untagged", 0, 0).AddComponent<Movement>();
        player.gameObject.AddComponent<Rigidbody2D>();
        player.speed = 1;
        player.timerText = new GameObject("timer").AddComponent<TextMeshProUGUI>();
        player.starsText = new GameObject("stars").AddComponent<TextMeshProUGUI>();
        player.healthText = new GameObject("health").AddComponent<TextMeshProUGUI>();
        player.winTextObject = new GameObject("You win!");
        player.loseTextObject = new GameObject("You lose!");
        player.introTextObject = new GameObject("Collect three stars!");
        player.hurtSound = new GameObject("hurt").AddComponent<AudioSource>();
        player.pickupSound = new GameObject("pickup").AddComponent<AudioSource>();
        player.backgroundSound = new GameObject("background").AddComponent<AudioSource>();
        player.winChime = new GameObject("win chime").AddComponent<AudioSource>();
        player.loseChime = new GameObject("lose chime").AddComponent<AudioSource>();

        Make("Star", "Pickup", 2, 0).AddComponent<Pickup>();
        Make("Star", "Pickup", 4, 0).AddComponent<Pickup>();
        Make("Star", "Pickup", 4, 2).AddComponent<Pickup>();
        Make("Rock", "collider", 0, -2);
        tongue = Make("Tongue", "collider", -4, 3).AddComponent<Tongue>();
        tongue.end = new Vector2(4, 3);
        tongue.speed = 1;
        Make("Start", "start", -4, 3);
        Make("End", "end", 4, 3);

        bar = new GameObject("Health bar").AddComponent<Health>();
        bar.mask = new GameObject("mask").AddComponent<Image>();
        bar.mask.rectTransform.rect.width = 120;
        player.healthBar = bar;
    }

    private static GameObject Make(string name, string tag, float x, float y)
    {
        GameObject made = new GameObject(name);
        made.tag = tag;
        made.transform.position = new Vector2(x, y);
        made.AddComponent<Collider2D>();
        return made;
    }

    // Holds the axes of a line `<horizontal> <vertical> <frames> [key]` for that many frames, the key
    // going down on the first.
    public static void Hold(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        Input.horizontal = float.Parse(words[0]);
        Input.vertical = float.Parse(words[1]);
        for (int i = 0; i < int.Parse(words[2]); i++)
        {
            Input.keyDown = i == 0 && words.Length > 3 ? words[3] : null;
            Frame();
        }
    }

    // One frame of the player loop, as Unity runs it.
    public static void Frame()
    {
        List<MonoBehaviour> behaviours = Start();
        foreach (string message in new[] { "Update", "FixedUpdate" })
        {
            foreach (MonoBehaviour behaviour in behaviours)
            {
                Send(behaviour, message);
            }
        }
        List<Collider2D> colliders = GameObject.all.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<Collider2D>()).ToList();
        HashSet<(Collider2D, Collider2D)> now = new();
        foreach (Collider2D a in colliders)
        {
            foreach (Collider2D b in colliders)
            {
                float x = a.transform.position.x - b.transform.position.x;
                float y = a.transform.position.y - b.transform.position.y;
                if (a != b && Math.Sqrt(x * x + y * y) < a.radius + b.radius && now.Add((a, b)) && !touching.Contains((a, b)))
                {
                    foreach (MonoBehaviour behaviour in a.gameObject.components.OfType<MonoBehaviour>())
                    {
                        Send(behaviour, "OnTriggerEnter2D", b);
                    }
                }
            }
        }
        touching = now;
        // A level loaded during the frame has started before the screen shows it.
        Start();
    }

    // Start, once, for each MonoBehaviour of an active object; returns them all.
    private static List<MonoBehaviour> Start()
    {
        List<MonoBehaviour> behaviours = GameObject.all.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        foreach (MonoBehaviour behaviour in behaviours)
        {
            if (started.Add(behaviour))
            {
                Send(behaviour, "Start");
            }
        }
        return behaviours;
    }

    // Unity finds its messages by name, private ones too.
    private static void Send(MonoBehaviour behaviour, string message, params object[] args)
    {
        behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, args);
    }

    // What the screen shows.
    public static string Screen()
    {
        string shown = player.timerText.text + " | " + player.starsText.text + " | " + player.healthText.text;
        foreach (GameObject message in new[] { player.introTextObject, player.winTextObject, player.loseTextObject }.Where(m => m.activeSelf))
        {
            shown += " | " + message.name;
        }
        Vector3 at = player.transform.position;
        Vector3 tongueAt = tongue.transform.position;
        return shown + $" | bar {bar.mask.rectTransform.rect.width} | Player ({at.x:0.00}, {at.y:0.00}) | Tongue ({tongueAt.x:0.00}, {tongueAt.y:0.00})";
    }
}
