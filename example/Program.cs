// The start: does the Unity player's part, building each scene in code and playing typed lines.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    static void Main()
    {
        // The menu is built before any input is read, so the first typed line acts on it; the loop
        // ends when input ends and ReadLine gives null.
        Play("load MainMenu");
        string line;
        while ((line = Console.ReadLine()) != null)
            Play(line);
    }

    public static void Play(string line)
    {
        // A blank line leaves words empty, FirstOrDefault gives null, no case matches, and only
        // the active list is printed.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "wait":
                // Seconds become 60 frames each, so "wait 0.5" runs 30 frames of one sixtieth of a
                // second.
                for (int i = 0; i < float.Parse(words[1]) * 60; i++)
                    Player.Frame(1f / 60);
                break;
            case "key":
                // The key is held for one frame only, and its name is matched ignoring case, so
                // "key c" works.
                Player.Frame(1f / 60, Enum.Parse<KeyCode>(words[1], true));
                break;
            case "load":
                Build(words[1]);
                break;
            case "pause":
                Player.Pause(true);
                break;
            case "resume":
                Player.Pause(false);
                break;
        }
        Console.WriteLine("Active: " + string.Join(", ", Player.objects.Where(o => o.activeSelf).Select(o => o.name)));
    }

    static void Build(string scene)
    {
        Application.LoadLevel(scene);
        new GameObject("AppChair").AddComponent<AppChair>();
        // Every load, the menu's included, adds an AppChair, but only the menu goes on to build
        // its effects.
        if (scene != "MainMenu")
            return;
        GameObject credits = new GameObject("CreditsScreen");
        credits.SetActive(false);
        MainMenuEffects menu = new GameObject("MainMenu").AddComponent<MainMenuEffects>();
        menu.CFObject = credits;
        menu.m_effects = new[] { Effect("Title", 2), Effect("Credits", 1), Effect("CreditsFendator", -1) };
    }

    static MainMenuEffectData Effect(string name, float y)
    {
        GameObject effect = new GameObject(name);
        effect.SetActive(false);
        return new MainMenuEffectData { m_name = name, m_effect_sync = effect.AddComponent<EffectManager>(), m_position_offset = new Vector3 { y = y } };
    }
}
