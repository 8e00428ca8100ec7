/*
 * Checks language choice end to end. Flag toggles relabel the menu and switch the question table.
 * The current language falls back from a saved choice to the device culture and then to English.
 * The question manager hands out every question before repeating any, even across a restart.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class languageTests {
    /// <summary>
    /// Size of the English question table, whose ids run from 1 to 12.
    /// </summary>
    private const int KENGLISHQUESTIONS = 12;
    private static readonly string[] KCHINESEANSWERS = { "熊猫", "苹果", "长城", "自行车" };

    [Fact]
    public void chineseFlagRelabelsMenuAndQuestions() {
        using (gameHarness game = new gameHarness()) {
            Assert.True(EngineHost.click("Toggle_cn"));
            Assert.Equal("开始游戏", gameHarness.text("button_menu_play"));
            Assert.Equal("排行榜", gameHarness.text("button_menu_highscore"));
            question next = questionManager.instance.getQuestion();
            Assert.Contains(next.answer, KCHINESEANSWERS);
            // A Chinese question carries 18 letter choices, none of them in the ASCII range below
            // 128.
            Assert.Equal(18, next.rngLetters.Length);
            Assert.DoesNotContain(next.rngLetters, c => c < 128);
        }
    }

    /// <summary>
    /// After a round in one language, a flag switch starts the next round on a question of the new
    /// table, at hint 2, that can be solved.
    /// </summary>
    [Fact]
    public void roundAfterLanguageSwitchIsInNewLanguage() {
        using (gameHarness game = new gameHarness()) {
            roundTests.solveTutorial(game);
            foreach (string flag in new[] { "Toggle_cn", "Toggle_en" }) {
                Assert.True(EngineHost.click("back"));
                Assert.True(EngineHost.click(flag));
                game.openSingle();
                string word = gameHarness.answer();
                Assert.Equal(flag == "Toggle_cn", KCHINESEANSWERS.Contains(word));
                // The saved last question holds its letters in the second ';'-separated field.
                string letters = PlayerPrefs.GetString(singleHandler.KLASTQUESTION).Split(';')[1];
                Assert.Equal(18, letters.Length);
                Assert.Equal(flag == "Toggle_cn", letters.All(c => c >= 128));
                Assert.Equal(2, roundTests.handler().currentHintRunning);
                Assert.True(roundTests.timer(2).running);
                int score = PlayerPrefs.GetInt(singlePlayerScore.KPLAYERSCOREKEY);
                gameHarness.type(word);
                // A round that opens at hint 2 and is solved at once adds 4 points.
                Assert.Equal(score + 4, PlayerPrefs.GetInt(singlePlayerScore.KPLAYERSCOREKEY));
            }
            Assert.DoesNotContain("Exception", game.log.ToString());
        }
    }

    [Fact]
    public void languageFallsBackFromSavedToDeviceToEnglish() {
        // The UI culture is shared with the tests that run later, so the device value is kept here
        // and restored in finally.
        CultureInfo device = CultureInfo.CurrentUICulture;
        try {
            using (gameHarness game = new gameHarness()) {
                CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
                // Nothing is saved yet, so the language follows the device culture: de-DE gives
                // English and zh-CN gives Chinese.
                Assert.Equal("English", localizationManager.getCurrentLanguage());
                CultureInfo.CurrentUICulture = new CultureInfo("zh-CN");
                Assert.Equal("Chinese", localizationManager.getCurrentLanguage());

                Assert.Equal(0, localizationManager.instance.setNewLanguage("English"));
                Assert.Equal("English", localizationManager.getCurrentLanguage());
                Assert.Equal(0, localizationManager.instance.setNewLanguage("English"));

                // An unknown name returns -1. Afterwards the language follows the zh-CN device
                // culture again, so the English choice no longer applies, and strings and
                // questions follow suit.
                Assert.Equal(-1, localizationManager.instance.setNewLanguage("German"));
                Assert.Equal("Chinese", localizationManager.getCurrentLanguage());
                Assert.Equal("排行榜", localizationManager.instance.getString("MENU_HIGHSCORE"));
                Assert.Contains(questionManager.instance.getQuestion().answer, KCHINESEANSWERS);
                CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
                // With de-DE the result is English again, so no Chinese choice was stored either.
                Assert.Equal("English", localizationManager.getCurrentLanguage());
            }
        } finally {
            CultureInfo.CurrentUICulture = device;
        }
    }

    [Fact]
    public void questionsRepeatOnlyAfterAllWereHandedOut() {
        using (gameHarness game = new gameHarness()) {
            List<int> ids = draw(5);
            // Five ids are drawn before the restart and seven after. Together they must be 1 to 12
            // with no repeat, so the record of handed-out questions survives the restart.
            game.restart();
            ids.AddRange(draw(KENGLISHQUESTIONS - 5));
            Assert.Equal(Enumerable.Range(1, KENGLISHQUESTIONS), ids.OrderBy(i => i));
            // Once the table is used up, a fresh run of 12 draws is again a full set.
            Assert.Equal(Enumerable.Range(1, KENGLISHQUESTIONS), draw(KENGLISHQUESTIONS).OrderBy(i => i));
        }
    }

    private static List<int> draw(int aCount) {
        return Enumerable.Range(0, aCount).Select(i => questionManager.instance.getQuestion().id).ToList();
    }
}
