using System.Linq;
using RalneNex;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class roundTests {
    internal static singleHandler handler() {
        // singleHandler sits on the main camera.
        return Camera.main.GetComponent<singleHandler>();
    }

    internal static singleHintTimer timer(int aBar) {
        return GameObject.Find("hintBar" + aBar).GetComponentInChildren<singleHintTimer>();
    }

    internal static Text hintText(int aBar) {
        return GameObject.Find("hintBar" + aBar).transform.Find("hintText").GetComponent<Text>();
    }

    internal static float starScale(int aStar) {
        return GameObject.Find("starIcon" + aStar).transform.localScale.x;
    }

    /// <summary>
    /// Opens single, solves the tutorial (score 4, energy 11) and waits until hint 2 of the next word runs.
    /// </summary>
    internal static void solveTutorial(gameHarness aGame) {
        aGame.openSingle();
        gameHarness.type("CAT");
        // Hint 2's timer starts within 1.1 s of a solve, so after 1.2 s it is running.
        EngineHost.runFor(1.2f);
    }

    private static GameObject[] letterButtons() {
        return GameObject.FindGameObjectsWithTag("charButton");
    }

    /// <summary>
    /// With the flag set, letters already placed in slots are left out.
    /// </summary>
    private static string letters(bool aOnlyEnabled = false) {
        return string.Concat(letterButtons().Where(b => !aOnlyEnabled || b.GetComponent<Button>().interactable)
            .Select(b => b.GetComponentInChildren<Text>().text));
    }

    /// <summary>
    /// The values are compared sorted so the checks do not depend on the order in which tagged
    /// objects are found.
    /// </summary>
    private static string sorted(string aText) {
        return string.Concat(aText.OrderBy(c => c));
    }

    private static string slots() {
        return string.Concat(GameObject.FindGameObjectsWithTag("slot").Select(s => s.GetComponentInChildren<Text>().text));
    }

    [Fact]
    public void tutorialSlotsFillAndGiveBack() {
        using (gameHarness game = new gameHarness()) {
            game.openSingle();
            Assert.Equal("CAT", gameHarness.answer());
            // The tutorial shows exactly its three letters, while later questions show 18.
            Assert.Equal("ACT", sorted(letters(true)));
            Assert.Equal(3, GameObject.FindGameObjectsWithTag("slot").Length);
            gameHarness.type("C");
            Assert.Equal("C", slots());
            Assert.Equal("AT", sorted(letters(true)));
            // Clicking a filled slot hands its letter back to the buttons.
            Assert.True(EngineHost.click("slotButton"));
            Assert.Equal("", slots());
            Assert.Equal("ACT", sorted(letters(true)));
            gameHarness.type("CA");
            Assert.True(EngineHost.click("resetSlotsButton"));
            Assert.Equal("", slots());
            Assert.Equal("ACT", sorted(letters(true)));
        }
    }

    [Fact]
    public void correctWordScoresAndShowsNextQuestion() {
        using (gameHarness game = new gameHarness()) {
            game.openSingle();
            gameHarness.type("CAT");
            // The tutorial is solved at hint 2, giving 6 - 2 = 4.
            Assert.Equal(4, PlayerPrefs.GetInt(singlePlayerScore.KPLAYERSCOREKEY));
            Assert.Equal("4", gameHarness.text("pointsText"));
            Assert.Equal(11, energysystem.energy);
            Assert.Equal("11", gameHarness.text("energyText"));
            Assert.Equal(1, PlayerPrefs.GetInt(ralneNexConst.KACHIEVEMENTSTOTALSOLVEDCOUNT));
            Assert.Equal(1, PlayerPrefs.GetInt(ralneNexConst.KACHIEVEMENTSSKIP));
            Assert.Equal(1, PlayerPrefs.GetInt(ralneNexConst.KACHIEVEMENTSHINT));

            string[] saved = PlayerPrefs.GetString(singleHandler.KLASTQUESTION).Split(';');
            // The saved id must resolve to the answer now shown.
            Assert.Equal(questionManager.instance.getQuestion(int.Parse(saved[0])).answer, gameHarness.answer());
            Assert.Equal(saved[1], letters(true));
            Assert.Equal(18, letters(true).Length);
            // There is one empty slot per answer letter.
            Assert.Equal(gameHarness.answer().Length, GameObject.FindGameObjectsWithTag("slot").Length);
            Assert.Equal("", slots());

            // The score sent on the solve is read back through a fresh fetch, which arrives after
            // one frame.
            highScoreUtils.instance.fetchHighScores();
            EngineHost.frame();
            int rank = highScoreUtils.instance.getMyGlobalRank(SystemInfo.deviceUniqueIdentifier);
            Assert.Equal("4", highScoreUtils.instance.getScoreByRank(rank - 1));

            // The next hint 2 does not start at once after a solve.
            Assert.False(timer(2).running);
            EngineHost.runFor(1.1f);
            Assert.True(timer(2).running);
            EngineHost.runFor(2f);
            // 19 points fill a level, so 4 points show as 4/19, about 0.211.
            Assert.Equal(4f / 19f, GameObject.Find("levelFill").GetComponent<Image>().fillAmount, 3);
        }
    }

    [Fact]
    public void wrongFullWordChangesNothing() {
        using (gameHarness game = new gameHarness()) {
            game.openSingle();
            gameHarness.type("ACT");
            EngineHost.runFor(3f);
            // A wrong full word stays in the slots and does not advance the round.
            Assert.Equal("ACT", slots());
            Assert.Equal("CAT", gameHarness.answer());
            Assert.Equal(0, PlayerPrefs.GetInt(singlePlayerScore.KPLAYERSCOREKEY));
            Assert.Equal("0", gameHarness.text("pointsText"));
            // 10 is the starting energy, unchanged.
            Assert.Equal(10, energysystem.energy);
            Assert.Equal(0, PlayerPrefs.GetInt(ralneNexConst.KACHIEVEMENTSTOTALSOLVEDCOUNT));
            Assert.Equal(0f, GameObject.Find("levelFill").GetComponent<Image>().fillAmount);
        }
    }

    [Fact]
    public void skipCostsEnergyAndResetsStreaksButNotAtZero() {
        using (gameHarness game = new gameHarness()) {
            solveTutorial(game);
            // Index 30 is the click sound, audio30.
            AudioSource click = soundHandler.instance.m_audios[30];
            int clicks = click.playCount;
            string word = gameHarness.answer();
            Assert.True(EngineHost.click("skipButton"));
            Assert.Equal(10, energysystem.energy);
            // A skip resets both streaks to 0.
            Assert.Equal(0, PlayerPrefs.GetInt(ralneNexConst.KACHIEVEMENTSSKIP));
            Assert.Equal(0, PlayerPrefs.GetInt(ralneNexConst.KACHIEVEMENTSHINT));
            Assert.NotEqual(word, gameHarness.answer());
            Assert.Equal(clicks + 1, click.playCount);

            // At zero energy a skip keeps the same word and takes nothing, but still plays the
            // click.
            energysystem.energy = 0;
            word = gameHarness.answer();
            Assert.True(EngineHost.click("skipButton"));
            Assert.Equal(0, energysystem.energy);
            Assert.Equal(word, gameHarness.answer());
            Assert.Equal(clicks + 2, click.playCount);
        }
    }

    [Fact]
    public void quitMidRoundResumesSameRound() {
        using (gameHarness game = new gameHarness()) {
            solveTutorial(game);
            // Opening makes hint 3 current, and its timer has run 2 s before the restart.
            Assert.True(EngineHost.click("buttonOpen"));
            EngineHost.runFor(2f);
            string word = gameHarness.answer();
            string shown = letters();
            float fill = timer(3).fill.fillAmount;
            // The restart and reload take a little time, hence the 0.03 allowance below the saved
            // fill.
            game.restart();
            game.openSingle();
            Assert.Equal(word, gameHarness.answer());
            Assert.Equal(shown, letters());
            Assert.Equal(3, handler().currentHintRunning);
            Assert.True(timer(3).running);
            Assert.InRange(timer(3).fill.fillAmount, fill - 0.03f, fill);
            Assert.True(hintText(2).enabled);
            Assert.False(hintText(3).enabled);
            // The resumed round restores the stars too: star 4 is lost and star 3 is kept.
            Assert.Equal(0f, starScale(4));
            Assert.Equal(1f, starScale(3));
        }
    }
}
