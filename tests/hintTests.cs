/*
 * Drives the hint bars of a single-player round with the engine clock and clicks. Timeouts and the
 * open button advance currentHintRunning, charge energy and start the next bar's timer. Hint
 * buttons, an achievement popup and the number of opened hints shape what is shown and scored.
 */
using RalneNex;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class hintTests {
    /// <summary>
    /// A bar is found by the name hintBar plus its number, and its button by the child name within
    /// that bar.
    /// </summary>
    private static Button hintButton(int aBar) {
        return GameObject.Find("hintBar" + aBar).transform.Find("hintButton").GetComponent<Button>();
    }

    [Fact]
    public void timeoutOpensHintCostsEnergyAndStar() {
        using (gameHarness game = new gameHarness()) {
            roundTests.solveTutorial(game);
            // At 18.5 s hint 2 is still hidden, and by 19.5 s it shows. Energy stays 11 until the
            // round moves on to bar 3 a second later, when it drops to 10.
            EngineHost.runFor(18.5f);
            Assert.False(roundTests.hintText(2).enabled);
            EngineHost.runFor(1f);
            Assert.True(roundTests.hintText(2).enabled);
            Assert.Equal(2, roundTests.handler().currentHintRunning);
            Assert.Equal(11, energysystem.energy);
            EngineHost.runFor(1f);
            Assert.Equal(3, roundTests.handler().currentHintRunning);
            Assert.Equal(10, energysystem.energy);
            Assert.True(roundTests.timer(3).running);
            EngineHost.runFor(1f);
            // After 21.5 s, star 4 has shrunk to zero while star 3 is still full.
            Assert.Equal(0f, roundTests.starScale(4));
            Assert.Equal(1f, roundTests.starScale(3));
        }
    }

    [Fact]
    public void openButtonOpensRunningHintAtOnce() {
        using (gameHarness game = new gameHarness()) {
            roundTests.solveTutorial(game);
            Assert.True(EngineHost.click("buttonOpen"));
            Assert.True(roundTests.hintText(2).enabled);
            Assert.False(roundTests.timer(2).running);
            Assert.Equal(3, roundTests.handler().currentHintRunning);
            Assert.Equal(10, energysystem.energy);
            Assert.True(roundTests.timer(3).running);
        }
    }

    [Fact]
    public void hintButtonsHideThemselvesAndReadyTheNextBar() {
        using (gameHarness game = new gameHarness()) {
            game.openSingle();
            Assert.False(hintButton(3).interactable);
            // The click by bare name reaches bar 2's button here, as the asserts after it show.
            // That button hides itself by disabling and zeroing its alpha, and readies bar 3.
            Assert.True(EngineHost.click("hintButton"));
            Assert.False(hintButton(2).enabled);
            Assert.Equal(0f, hintButton(2).GetComponent<CanvasRenderer>().alpha);
            Assert.True(hintButton(3).interactable);
            Assert.Equal(hintButtonHandler.buttonTextDefault, hintButton(3).GetComponentInChildren<Text>().text);
            Assert.False(hintButton(4).interactable);
            Assert.True(EngineHost.click("hintButton"));
            Assert.False(hintButton(3).enabled);
            Assert.True(hintButton(4).interactable);
            Assert.Equal("", GameObject.Find("hintBar4").transform.Find("buttonOpen").GetComponentInChildren<Text>().text);
        }
    }

    [Fact]
    public void timersFreezeWhileAchievementPopupShows() {
        using (gameHarness game = new gameHarness()) {
            // A stored first-hint streak of 1 before the tutorial makes the round show the
            // achievement popup.
            PlayerPrefs.SetInt(ralneNexConst.KACHIEVEMENTSHINT, 1);
            roundTests.solveTutorial(game);
            Assert.True(roundTests.handler().achPopupOnlyOnce);
            EngineHost.runFor(2f);
            Assert.True(roundTests.timer(2).running);
            // Bar 2's timer counts as running, but its fill stays at 1 for the two seconds the
            // popup is up.
            Assert.Equal(1f, roundTests.timer(2).fill.fillAmount);
            Assert.True(EngineHost.click("achCloseButton"));
            EngineHost.runFor(1f);
            Assert.InRange(roundTests.timer(2).fill.fillAmount, 0.9f, 0.96f);
        }
    }

    /// <summary>
    /// Solving at hint 2, 3, 4 or after all timed out (5) scores 6 - hint; only a 4 extends the first-hint streak.
    /// </summary>
    [Fact]
    public void scoreFallsWithOpenedHintsAndStreakNeedsFirstHint() {
        using (gameHarness game = new gameHarness()) {
            roundTests.solveTutorial(game);
            int[] opened = { 1, 2, 3, 0, 0 };
            int[] points = { 3, 2, 1, 4, 4 };
            int[] streak = { 0, 0, 0, 1, 2 };
            // 4 is the score the test expects after the tutorial round, and each pass adds its
            // points to it.
            int score = 4;
            for (int i = 0; i < opened.Length; i++) {
                for (int n = 0; n < opened[i]; n++) {
                    Assert.True(EngineHost.click("buttonOpen"));
                }
                // Each click moves one bar on from 2, so opened[i] clicks leave the round at bar 2
                // + opened[i]. For example, one click ends at bar 3 and scores 6 − 3 = 3.
                Assert.Equal(2 + opened[i], roundTests.handler().currentHintRunning);
                gameHarness.type(gameHarness.answer());
                score += points[i];
                Assert.Equal(score, PlayerPrefs.GetInt(singlePlayerScore.KPLAYERSCOREKEY));
                Assert.Equal(streak[i], PlayerPrefs.GetInt(ralneNexConst.KACHIEVEMENTSHINT));
                // The pause lets the solved round move to its next question before the next pass
                // clicks and reads answer().
                EngineHost.runFor(1.2f);
            }
        }
    }
}
