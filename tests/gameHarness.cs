using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as example/ does: the scenes on the engine stand-in, a fresh persistent-data
/// folder and an empty leaderboard stand-in (on one free loopback port for the whole run) per test.
/// </summary>
public sealed class gameHarness : IDisposable {
    private static readonly int m_port;
    private readonly highscoreServer m_server = new highscoreServer(m_port);
    public readonly string dataPath = Path.Combine(Path.GetTempPath(), "wordgame-test-" + Guid.NewGuid().ToString("N"));
    public readonly StringWriter log = new StringWriter();

    static gameHarness() {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        m_port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Environment.SetEnvironmentVariable("HIGHSCORE_SERVER", "http://127.0.0.1:" + m_port);
        gameScenes.register();
    }

    public gameHarness() {
        m_server.start();
        Debug.output = log;
        boot();
    }

    public void boot() {
        EngineHost.start(gameScenes.KMENU, dataPath);
        EngineHost.frame();
    }

    public void restart() {
        EngineHost.quit();
        boot();
    }

    public void openSingle() {
        Assert.True(EngineHost.click("button_menu_play"));
        EngineHost.runFor(0.5f);
    }

    public static T find<T>(string aName) {
        return GameObject.Find(aName).GetComponent<T>();
    }

    public static string text(string aName) {
        return GameObject.Find(aName).GetComponentInChildren<Text>().text;
    }

    public static string answer() {
        object q = typeof(singleHandler).GetField("m_currentQuestion", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Camera.main.GetComponent<singleHandler>());
        return ((question)q).answer;
    }

    /// <summary>
    /// Clicks, for each letter, the first letter button that shows it and can still be clicked.
    /// </summary>
    public static void type(string aWord) {
        foreach (char c in aWord) {
            GameObject hit = Array.Find(GameObject.FindGameObjectsWithTag("charButton"),
                b => b.GetComponent<Button>().interactable && b.GetComponentInChildren<Text>().text == c.ToString());
            Assert.NotNull(hit);
            Assert.True(EngineHost.click(hit.name));
        }
    }

    public void Dispose() {
        EngineHost.quit();
        m_server.stop();
        Debug.output = Console.Error;
        Directory.Delete(dataPath, true);
    }
}
