/*
 * Boots the game once and checks that each source it loads at start is in place: localized menu
 * text, the tutorial question, the initial score preference, a global rank, achievement text, and
 * a log free of failures.
 */
using RalneNex;
using UnityEngine;
using Xunit;

public class bootTests {
    [Fact]
    public void bootLoadsEverySource() {
        using (gameHarness game = new gameHarness()) {
            Assert.Equal("PLAY", gameHarness.text("button_menu_play"));
            Assert.Equal("CAT", questionManager.instance.getTutorialQuestion().answer);
            Assert.True(PlayerPrefs.HasKey(singlePlayerScore.KINITIALSCORE));
            Assert.NotEqual(-1, highScoreUtils.instance.getMyGlobalRank(SystemInfo.deviceUniqueIdentifier));
            achievementmanager.instance.getTextAndImageForId(ralneNexConst.KACHEVEMENT1, out string text, out Sprite image);
            Assert.Equal("Reach level 2", text);
            Assert.DoesNotContain("ailed", game.log.ToString());
        }
    }
}
