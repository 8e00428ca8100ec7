/*
 * Checks the main menu: its button labels, the click sound and scene change on Play, and that
 * returning from a round keeps one copy of each persistent manager, as the same instance.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class menuTests {
    /// <summary>
    /// Collects the text of every Text under the button; each menu button holds two with the same
    /// label.
    /// </summary>
    private static string[] labels(string aButton) {
        return GameObject.Find(aButton).GetComponentsInChildren<Text>().Select(t => t.text).ToArray();
    }

    [Fact]
    public void menuLabelsAndPlayOpensSingle() {
        using (gameHarness game = new gameHarness()) {
            Assert.Equal(new[] { "PLAY", "PLAY" }, labels("button_menu_play"));
            Assert.Equal(new[] { "HIGHSCORE", "HIGHSCORE" }, labels("button_menu_highscore"));
            AudioSource click = GameObject.Find("audio30").GetComponent<AudioSource>();
            game.openSingle();
            Assert.Equal(1, click.playCount);
            Assert.Equal(gameScenes.KSINGLE, EngineHost.sceneName);
        }
    }

    [Fact]
    public void backToMenuKeepsOneOfEachSingleton() {
        using (gameHarness game = new gameHarness()) {
            game.openSingle();
            localizationManager loc = localizationManager.instance;
            questionManager questions = questionManager.instance;
            soundHandler sound = soundHandler.instance;
            Assert.True(EngineHost.click("back"));
            // The menu's copy is gone in its first frame, so a lookup by name finds the kept one.
            Assert.Same(sound, gameHarness.find<soundHandler>("soundManager"));
            EngineHost.frame();
            Assert.Equal(gameScenes.KMENU, EngineHost.sceneName);
            Assert.Same(loc, localizationManager.instance);
            Assert.Same(questions, questionManager.instance);
            Assert.Same(sound, soundHandler.instance);
            foreach (string name in new[] { "soundManager", "localizationManager", "questionManager", "energysystem" }) {
                // Each name must appear exactly once in the scene tree after the switch back.
                Assert.Single(EngineHost.hierarchy(false), g => g.name == name);
            }
            // Source 30 has now played twice, once for Play and once for back.
            Assert.Equal(2, sound.m_audios[30].playCount);
            Assert.Equal(new[] { "PLAY", "PLAY" }, labels("button_menu_play"));
            game.openSingle();
            // The second round still asks the tutorial's CAT, since the first round was left
            // unsolved.
            Assert.Equal("CAT", gameHarness.answer());
        }
    }
}
