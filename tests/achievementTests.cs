/*
 * Achievement tests run the game inside a gameHarness, seed progress counters in PlayerPrefs, then
 * either call the achievement check directly for one word or play through the UI with typed
 * answers, clicks and simulated time. Raised achievements are captured by subscribing to the
 * static achievementGain event for the length of one call, so each assertion sees only the texts
 * raised inside it. The tests cover each rule firing once at its threshold, the popup showing
 * gains one after another, reached state and the latest three surviving a restart, and how the
 * achievements screen shows and zooms stars.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ExtensionMethods;
using RalneNex;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class achievementTests {
    /// <summary>
    /// Colour of a star whose achievement is not reached; reached stars are white.
    /// </summary>
    private static readonly Color KDIMMED = new Color(0.4f, 0.4f, 0.4f, 0.4f);

    /// <summary>
    /// The texts of the achievements raised by the game's check after solving aWord.
    /// </summary>
    private static List<string> gained(string aWord) {
        // Calls the check directly, so no round is played and only the stored counters, the energy
        // and aWord's length decide what is raised.
        return gained(() => achievementmanager.instance.checkForAchievents(aWord));
    }

    /// <summary>
    /// The texts of the achievements raised while aPlay runs.
    /// </summary>
    private static List<string> gained(Action aPlay) {
        List<string> texts = new List<string>();
        achievementmanager.achievementGainEvent onGain = (aSender, aArgs) => texts.Add(aArgs.achievementText);
        // The event is static, so the handler is removed in finally even when aPlay throws;
        // otherwise it would keep collecting texts in later calls and tests.
        achievementmanager.achievementGain += onGain;
        try {
            aPlay();
        } finally {
            achievementmanager.achievementGain -= onGain;
        }
        return texts;
    }

    [Fact]
    public void solvedWordShowsEachGainedAchievementInTurn() {
        using (gameHarness game = new gameHarness()) {
            PlayerPrefs.SetInt(singleHandler.KSHOWTUTORIAL, 1);
            // The stored last question is what the round opens on, so the typed ELEPHANT answers
            // it; with 49 words already solved this is the fiftieth, so the 50-word rule fires
            // ahead of the 8-letter rule.
            PlayerPrefs.SetString(singleHandler.KLASTQUESTION, "7;ELEPHANTBCDFGIJKMO");
            PlayerPrefs.SetInt(ralneNexConst.KACHIEVEMENTSTOTALSOLVEDCOUNT, 49);
            game.openSingle();
            Assert.Equal(new[] { "Solve 50 words", "Solve an 8-letter word" }, gained(() => gameHarness.type("ELEPHANT")));
            // Both gains share one popup: the first is shown and closed before the second takes
            // its place.
            GameObject popup = GameObject.Find("achievementPopup");
            assertPopupShows(popup, "Solve 50 words");
            assertPopupShows(popup, "Solve an 8-letter word");
            // One second after the last close, the popup has moved from y 0 to y -500.
            EngineHost.runFor(1f);
            Assert.Equal(-500f, popup.transform.localPosition.y);
        }
    }

    /// <summary>
    /// The popup grows with aText; its close button works only after the clip's startIdle, and is clicked.
    /// </summary>
    private static void assertPopupShows(GameObject aPopup, string aText) {
        Button close = GameObject.Find("achCloseButton").GetComponent<Button>();
        Assert.True(aPopup.GetComponent<Animation>().IsPlaying("achGrow"));
        Assert.Equal(aText, gameHarness.text("achNameText"));
        Assert.Equal(0f, aPopup.transform.localPosition.y);
        // Right after the popup appears, the close button is not interactable, so the click is
        // refused.
        Assert.False(EngineHost.click("achCloseButton"));
        // At 0.75 s the button is still off and by 0.95 s it is on, so the clip's startIdle falls
        // between the two.
        EngineHost.runFor(0.75f);
        Assert.False(close.interactable);
        EngineHost.runFor(0.2f);
        Assert.True(close.interactable);
        Assert.True(EngineHost.click("achCloseButton"));
    }

    [Fact]
    public void eachRuleFiresOnceAtItsThreshold() {
        using (gameHarness game = new gameHarness()) {
            // Each row gives one short of the threshold, the threshold, and a later value; for
            // example a score of 37 raises nothing, 38 raises Reach level 2, and 56 raises nothing
            // because the rule is already reached.
            var counters = new (string key, int below, int at, int later, string text)[] {
                (singlePlayerScore.KPLAYERSCOREKEY, 37, 38, 56, "Reach level 2"),
                (ralneNexConst.KACHIEVEMENTSTOTALSOLVEDCOUNT, 49, 50, 50, "Solve 50 words"),
                (ralneNexConst.KACHIEVEMENTSSKIP, 19, 20, 20, "Solve 20 words without skipping"),
                (ralneNexConst.KACHIEVEMENTSHINT, 1, 2, 2, "Solve 2 words in a row with the first hint"),
                (ralneNexConst.KACHIEVEMENTSVIDEOCOUNT, 0, 1, 1, "Watch a video"),
            };
            foreach (var c in counters) {
                PlayerPrefs.SetInt(c.key, c.below);
                // CAT is too short for any word-length rule, so only the counter under test can
                // fire.
                Assert.Empty(gained("CAT"));
                PlayerPrefs.SetInt(c.key, c.at);
                Assert.Equal(new[] { c.text }, gained("CAT"));
                PlayerPrefs.SetInt(c.key, c.later);
                Assert.Empty(gained("CAT"));
                // Back to 0, so the next row starts with only its own counter set.
                PlayerPrefs.SetInt(c.key, 0);
            }

            // Only the first word of each length from 8 to 11 fires: BICYCLE has 7 letters,
            // UMBRELLA repeats 8 and HELICOPTER repeats 10.
            var words = new (string word, string text)[] {
                ("BICYCLE", null), ("ELEPHANT", "Solve an 8-letter word"), ("UMBRELLA", null),
                ("BUTTERFLY", "Solve a 9-letter word"), ("TELEVISION", "Solve a 10-letter word"),
                ("HELICOPTER", null), ("GRASSHOPPER", "Solve an 11-letter word"),
            };
            foreach (var w in words) {
                Assert.Equal(w.text == null ? new string[0] : new[] { w.text }, gained(w.word));
            }

            // Energy is checked on its own: 999 raises nothing, 1000 raises Own 1000 energy, and
            // 1500 does not raise it again.
            energysystem.energy = 999;
            Assert.Empty(gained("CAT"));
            energysystem.energy = 1000;
            Assert.Equal(new[] { "Own 1000 energy" }, gained("CAT"));
            energysystem.energy = 1500;
            Assert.Empty(gained("CAT"));
        }
    }

    /// <summary>
    /// Counters at the level 2, 50 words and first video thresholds.
    /// </summary>
    private static void reachLevelWordsAndVideoRules() {
        PlayerPrefs.SetInt(singlePlayerScore.KPLAYERSCOREKEY, 38);
        PlayerPrefs.SetInt(ralneNexConst.KACHIEVEMENTSTOTALSOLVEDCOUNT, 50);
        PlayerPrefs.SetInt(ralneNexConst.KACHIEVEMENTSVIDEOCOUNT, 1);
    }

    [Fact]
    public void statusAndLastThreeSurviveRestart() {
        using (gameHarness game = new gameHarness()) {
            reachLevelWordsAndVideoRules();
            // ELEPHANT adds the 8-letter rule to the three seeded thresholds, hence four.
            Assert.Equal(4, gained("ELEPHANT").Count);
            game.restart();

            // Newest first; only three of the four reached ids 1, 5, 16 and 21 are kept, and 1 is
            // left out.
            Assert.Equal(new[] { 21, 16, 5 }, achievementmanager.instance.getLast3Achievements());
            int[] reached = { 1, 5, 16, 21 };
            // Every id from 1 to 24 is checked, so no id beyond the four reached ones may be
            // marked.
            for (int id = 1; id <= 24; id++) {
                Assert.Equal(reached.Contains(id), achievementmanager.instance.isAchievementReached(id));
            }
            // Only the rank is new: the quit sent the score, so the player now stands on the board.
            Assert.Equal(new[] { "Reach the top 100" }, gained("ELEPHANT"));
        }
    }

    /// <summary>
    /// Rank 0 (not on the board fetched at boot) raises nothing; once the menu has fetched the
    /// player at rank 1, the next word raises "Reach the top 100", and only once.
    /// </summary>
    [Fact]
    public void topHundredNeedsARealRankAndComesOnce() {
        using (gameHarness game = new gameHarness()) {
            // Solving the tutorial raises nothing, because the rank is still 0.
            Assert.Empty(gained(() => roundTests.solveTutorial(game)));
            // Two answers follow once the menu has fetched the rank; Assert.Single requires the
            // text to appear exactly once among everything raised, so the second answer must not
            // repeat it.
            List<string> raised = gained(() => {
                Assert.True(EngineHost.click("back"));
                EngineHost.frame();
                game.openSingle();
                gameHarness.type(gameHarness.answer());
                EngineHost.runFor(1.2f);
                gameHarness.type(gameHarness.answer());
            });
            Assert.Single(raised, "Reach the top 100");
        }
    }

    [Fact]
    public void achievementScreenShowsStarsAndZoomsOne() {
        using (gameHarness game = new gameHarness()) {
            reachLevelWordsAndVideoRules();
            // CAT raises the three seeded rules and no length rule.
            Assert.Equal(3, gained("CAT").Count);
            Assert.True(EngineHost.click("button_menu_highscore"));
            EngineHost.runFor(0.1f);
            // The highscore screen opens without the achievements panel, which appears only after
            // showAchievements is clicked.
            Assert.Null(GameObject.Find("achievementsPanel"));
            Assert.True(EngineHost.click("showAchievements"));

            List<string> texts = new List<string>();
            for (int id = 1; id <= 24; id++) {
                GameObject star = GameObject.Find("achStar" + id);
                texts.Add(star.GetComponentInChildren<Text>().text);
                // Only ids 1, 5 and 21, the ones just reached, are white; the rest are dimmed.
                Assert.Equal(id == 1 || id == 5 || id == 21 ? Color.white : KDIMMED, star.GetComponent<Image>().color);
            }
            Assert.Equal("Reach level 2", texts[0]);
            Assert.Equal("Watch 1000 videos", texts[23]);
            Assert.Equal(24, texts.Distinct().Count());
            string[] latest = { "Watch a video", "Solve 50 words", "Reach level 2" };
            // Slots ach1 to ach3 hold the latest gains newest first, with the video rule raised
            // last.
            for (int i = 0; i < 3; i++) {
                Assert.Equal(latest[i], gameHarness.text("ach" + (i + 1)));
                Assert.Equal(Color.white, gameHarness.find<Image>("ach" + (i + 1)).color);
            }

            // Star 3 is not reached yet still zooms: after one second its scale is 2.75 on each
            // axis.
            Transform zoomed = GameObject.Find("achStar3").transform;
            Vector3 home = zoomed.localPosition;
            Assert.True(EngineHost.click("achStar3"));
            EngineHost.runFor(1f);
            Assert.Equal(new Vector3(2.75f, 2.75f, 2.75f), zoomed.localScale);
            // Reset returns the star to scale 1 and to its old position, and then hides the reset
            // button.
            Assert.True(EngineHost.click("resetStarsButton"));
            EngineHost.runFor(1f);
            Assert.Equal(Vector3.one, zoomed.localScale);
            Assert.Equal(home, zoomed.localPosition);
            Assert.Null(GameObject.Find("resetStarsButton"));

            // A second click on showAchievements hides the panel again.
            Assert.True(EngineHost.click("showAchievements"));
            Assert.Null(GameObject.Find("achievementsPanel"));
        }
    }

    [Fact]
    public void helpersOtherCodeCalls() {
        // TruncateLongString keeps the first 3 characters and leaves a shorter string unchanged.
        Assert.Equal("abc", "abcdef".TruncateLongString(3));
        Assert.Equal("ab", "ab".TruncateLongString(3));
        int[] completed = new int[30];
        // Adding 7 twice leaves a single 7, and zeroing completed[7] removes it, so the id sits at
        // its own index; the clone still holds 7, so it is a separate array.
        achievementUtils.AddOrReplace(completed, 7);
        achievementUtils.AddOrReplace(completed, 7);
        int[] copy = achievementUtils.CloneIntArray(completed);
        completed[7] = 0;
        Assert.Equal(new[] { 7 }, copy.Where(v => v != 0));
        Assert.True(achievementUtils.contains(copy, 7));
        Assert.False(achievementUtils.contains(completed, 7));

        using (gameHarness game = new gameHarness()) {
            int before = energysystem.energy;
            // One post adds 5 energy.
            energysystem.instance.addEnergyFromFBPost();
            Assert.Equal(before + 5, energysystem.energy);
        }
    }
}
