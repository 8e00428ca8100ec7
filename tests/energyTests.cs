/*
 * Covers the energy count: its labels in the round and the shop, the shop pausing the hint timer,
 * opening hints at any energy, and the count a watched video leaves after a restart. Most tests
 * first solve the tutorial, so a scored round with bar 2's timer is running.
 */
using RalneNex;
using UnityEngine;
using Xunit;

public class energyTests {
    [Fact]
    public void labelsShowEnergyAndShopPausesTimer() {
        using (gameHarness game = new gameHarness()) {
            roundTests.solveTutorial(game);
            Assert.Equal("11", gameHarness.text("energyText"));
            Assert.True(EngineHost.click("shopButton"));
            Assert.NotNull(GameObject.Find("moneyCanvas"));
            Assert.Equal("11", gameHarness.text("moneyEnergyText"));
            Assert.Equal("Energy", gameHarness.text("energyLabel"));
            Assert.Equal("Watch a video for energy", gameHarness.text("watchVideoLabel"));
            Assert.Equal("Share for energy", gameHarness.text("shareFBLabel"));
            Assert.Equal("Free", gameHarness.text("freeLabel"));
            // Bar 2's fill is sampled while the shop is open. An unchanged fill a second later
            // means the shop holds the timer, and a lower fill after closing means it has resumed.
            float fill = roundTests.timer(2).fill.fillAmount;
            EngineHost.runFor(1f);
            Assert.Equal(fill, roundTests.timer(2).fill.fillAmount);
            Assert.True(EngineHost.click("closeShopButton"));
            Assert.Null(GameObject.Find("moneyCanvas"));
            EngineHost.runFor(1f);
            Assert.True(roundTests.timer(2).fill.fillAmount < fill);
        }
    }

    [Fact]
    public void shopWorksWithEveryHintOpen() {
        using (gameHarness game = new gameHarness()) {
            roundTests.solveTutorial(game);
            for (int i = 0; i < 3; i++) {
                Assert.True(EngineHost.click("buttonOpen"));
            }
            // Three opens move the round from bar 2 to bar 5, so every hint is open before the
            // shop is used.
            Assert.Equal(5, roundTests.handler().currentHintRunning);
            Assert.True(EngineHost.click("shopButton"));
            Assert.True(EngineHost.click("watchVideoButton"));
            // Three one-energy opens take the 11 seen after the tutorial down to 8, so the
            // expected 9 is one above that.
            Assert.Equal(9, energysystem.energy);
            Assert.True(EngineHost.click("closeShopButton"));
            Assert.Null(GameObject.Find("moneyCanvas"));
            Assert.DoesNotContain("Exception", game.log.ToString());
        }
    }

    [Fact]
    public void watchedVideoGivesEnergyThatSurvivesRestart() {
        using (gameHarness game = new gameHarness()) {
            game.openSingle();
            Assert.True(EngineHost.click("shopButton"));
            Assert.True(EngineHost.click("watchVideoButton"));
            Assert.Equal(11, energysystem.energy);
            Assert.Equal("11", gameHarness.text("energyText"));
            Assert.Equal("11", gameHarness.text("moneyEnergyText"));
            Assert.Equal(1, PlayerPrefs.GetInt(ralneNexConst.KACHIEVEMENTSVIDEOCOUNT));
            EngineHost.quit();
            // A new process starts with the static at its default.
            energysystem.energy = energysystem.KMAXENERGY;
            // Booting again must reload energy from the files in dataPath. Reading 11 rather than
            // the reset default shows that the video's reward was saved.
            game.boot();
            Assert.Equal(11, energysystem.energy);
        }
    }

    [Fact]
    public void openingHintAtZeroEnergyKeepsZero() {
        using (gameHarness game = new gameHarness()) {
            roundTests.solveTutorial(game);
            energysystem.energy = 0;
            // With no energy, the open still advances to bar 3, and the count stays at 0 rather
            // than going negative.
            Assert.True(EngineHost.click("buttonOpen"));
            Assert.Equal(3, roundTests.handler().currentHintRunning);
            Assert.Equal(0, energysystem.energy);
        }
    }
}
