// The host example: starts the game on the stand-in for Unity (stubs/) and plays it from typed commands,
// one a line: show, click PATH, press KEY, hold KEY, release KEY, wait SECONDS.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

Scenes.Register();
SceneManager.LoadScene(args.Length > 0 ? args[0] : "GameStart");
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Trim().Split(' ', 2);
    string argument = words.Length > 1 ? words[1].Trim() : "";
    bool isKey = Enum.TryParse(argument, out KeyCode key);
    switch (words[0])
    {
        case "":
            break;
        case "show":
            Console.Write(Scenes.Show());
            break;
        case "click":
            if (!Scenes.Click(argument)) Console.WriteLine("no active button at " + argument);
            break;
        case "press" when isKey:
            Input.Press(key);
            break;
        case "hold" when isKey:
            Input.Hold(key);
            break;
        case "release" when isKey:
            Input.Release(key);
            break;
        case "press" or "hold" or "release":
            Console.WriteLine("no key named " + argument + ": K, LeftShift, LeftArrow or RightArrow");
            break;
        case "wait" when float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
            Engine.Run(seconds);
            break;
        default:
            Console.WriteLine("unknown command: " + line);
            break;
    }
}
