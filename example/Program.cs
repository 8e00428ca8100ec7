/*
 * Starts the engine on the menu scene with a save folder, then runs a text loop until end of input
 * or a trimmed "quit" line, and then quits the engine. Each input line is split into words. run
 * dispatches on the first word to a click, a slider set, a SendMessage, a timed run or the show
 * listing. The answer is printed, then one more frame runs. An exception thrown by a command is
 * printed after "? " and the loop goes on.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part for the game. It loads scene menu and reads a player's
/// commands from standard input (see README.md); end of input or quit saves and quits.
/// PERSISTENT_DATA_PATH sets where the saved game lives.
/// </summary>
public static class Program {
    public static void Main() {
        // Scenes are registered before start, which is given KMENU as the scene to load first.
        gameScenes.register();
        // When the variable is unset, saves go to a "wordgame" folder under the local application
        // data folder.
        string dataPath = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "wordgame");
        EngineHost.start(gameScenes.KMENU, dataPath);
        EngineHost.frame();
        string line;
        // A line of only spaces becomes an empty word array; run returns an empty string for it,
        // so an empty line is printed.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
            try {
                Console.WriteLine(run(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries)));
                // One more frame, so a scene loaded by the command has run its Start.
                EngineHost.frame();
            } catch (Exception e) {
                // For example, "click" alone throws IndexOutOfRangeException on aWords[1], and
                // "set s abc" throws FormatException in number.
                Console.WriteLine("? " + e.Message);
            }
        }
        EngineHost.quit();
    }

    private static string run(string[] aWords) {
        if (aWords.Length == 0) {
            return string.Empty;
        }
        switch (aWords[0]) {
            case "click":
                // A point is passed only when both X and Y are given; "click b 10" ignores the 10
                // and passes null.
                Vector2? point = aWords.Length >= 4 ? new Vector2(number(aWords[2]), number(aWords[3])) : (Vector2?)null;
                return EngineHost.click(aWords[1], point) ? "clicked " + aWords[1] : "nothing to click at " + aWords[1];
            case "set":
                return EngineHost.setSlider(aWords[1], number(aWords[2])) ? "set " + aWords[1] : "no slider " + aWords[1];
            case "send":
                GameObject target = GameObject.Find(aWords[1]);
                if (target == null) {
                    return "no object " + aWords[1];
                }
                // The words after the method name are rejoined with single spaces, so "send a m
                // hello   there" passes "hello there", because empty entries were dropped by the
                // split.
                target.SendMessage(aWords[2], aWords.Length > 3 ? string.Join(" ", aWords, 3, aWords.Length - 3) : null);
                return "sent " + aWords[2];
            case "wait":
                EngineHost.runFor(number(aWords[1]));
                return "scene " + EngineHost.sceneName + ", " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " s";
            case "show":
                return show();
            default:
                return "? commands: click NAME [X Y], set NAME VALUE, send NAME METHOD [ARG], wait SECONDS, show, quit";
        }
    }

    private static float number(string aText) {
        // The invariant culture makes "0.5" parse the same under every locale; "0,5" throws.
        return float.Parse(aText, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Each active object with something a player sees: texts, buttons, toggles, sliders, fills.
    /// </summary>
    private static string show() {
        StringBuilder output = new StringBuilder("scene " + EngineHost.sceneName);
        foreach (GameObject go in EngineHost.hierarchy(false)) {
            List<string> seen = new List<string>();
            foreach (Text text in go.GetComponents<Text>()) {
                // Disabled texts and empty strings are left out of the listing.
                if (text.enabled && text.text.Length > 0) {
                    seen.Add("\"" + text.text + "\"");
                }
            }
            Button button = go.GetComponent<Button>();
            if (button != null && button.enabled) {
                seen.Add(button.interactable ? "[button]" : "[button, not interactable]");
            }
            Toggle toggle = go.GetComponent<Toggle>();
            if (toggle != null) {
                seen.Add(toggle.isOn ? "[on]" : "[off]");
            }
            Slider slider = go.GetComponent<Slider>();
            if (slider != null) {
                seen.Add("value " + slider.value.ToString("0.##", CultureInfo.InvariantCulture));
            }
            Image image = go.GetComponent<Image>();
            if (image != null && image.enabled && image.type == Image.Type.Filled) {
                seen.Add("fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
            }
            // Objects with nothing in seen get no line.
            if (seen.Count > 0) {
                output.Append('\n').Append(path(go.transform)).Append(": ").Append(string.Join(" ", seen));
            }
        }
        return output.ToString();
    }

    private static string path(Transform aTransform) {
        // Recursive, from the root down: a "button" under "Canvas" gives "Canvas/button".
        return aTransform.parent == null ? aTransform.name : path(aTransform.parent) + "/" + aTransform.name;
    }
}
