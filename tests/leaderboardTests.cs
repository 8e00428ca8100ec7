/*
 * Checks how the game exchanges scores with the leaderboard server the harness starts. The game's
 * own score and time are posted during boot, ranks are read from the server once a frame runs, and
 * a score that is not all digits is refused. Rows for other players are written directly over
 * HTTP.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using UnityEngine;
using Xunit;

public class leaderboardTests {
    private static readonly HttpClient client = new HttpClient();

    private static string url(string aAction) {
        return Environment.GetEnvironmentVariable("HIGHSCORE_SERVER") + "/restauth/api/v0.1/highscore/" + aAction;
    }

    /// <summary>
    /// Sets another player's row on the stand-in, as other devices would.
    /// </summary>
    private static void post(string aPlayer, string aScore) {
        // The JSON is joined by hand, with score and timeStamp sent as strings.
        string body = "{\"playerId\":\"" + aPlayer + "\",\"score\":\"" + aScore + "\",\"timeStamp\":\"0\"}";
        client.Send(new HttpRequestMessage(HttpMethod.Post, url("set")) { Content = new StringContent(body) }).EnsureSuccessStatusCode();
    }

    /// <summary>
    /// The stand-in's row [n, playerId, score, timeStamp] of aPlayer.
    /// </summary>
    private static JsonElement row(string aPlayer) {
        JsonElement rows = JsonDocument.Parse(client.GetStringAsync(url("get")).Result).RootElement;
        // Single throws when the player has no row or more than one, so a duplicate row also fails
        // the test.
        return rows.EnumerateArray().Single(r => r[1].GetString() == aPlayer);
    }

    [Fact]
    public void highscoreSceneShowsRankAndLevel() {
        using (gameHarness game = new gameHarness()) {
            // A score saved before the restart is posted during boot. The row then holds it, along
            // with a timeStamp in Unix seconds from the last minute.
            PlayerPrefs.SetInt(singlePlayerScore.KPLAYERSCOREKEY, 1900000000);
            game.restart();
            JsonElement mine = row(SystemInfo.deviceUniqueIdentifier);
            Assert.Equal("1900000000", mine[2].GetString());
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            Assert.InRange(long.Parse(mine[3].GetString()), now - 60, now);

            Assert.True(EngineHost.click("button_menu_highscore"));
            EngineHost.runFor(0.1f);
            // Both the own-rank row and the top row show rank 1, since the leaderboard starts
            // empty and holds no higher score.
            foreach (string rowName in new[] { "myRank", "topRank" }) {
                highscorerankplayer shown = gameHarness.find<highscorerankplayer>(rowName);
                Assert.Equal("rank: 1", shown.rank.text);
                Assert.Equal("100000000", shown.level.text);
            }
            Assert.Equal("1900000000", gameHarness.text("playerScore"));
            Assert.Equal("100000000", gameHarness.text("playerLevel"));
            PlayerPrefs.SetInt(singlePlayerScore.KPLAYERSCOREKEY, 0);
        }
    }

    [Fact]
    public void globalRankFollowsScoreOrder() {
        using (gameHarness game = new gameHarness()) {
            // GUID suffixes keep these player ids from matching any other row.
            string high = "rankHigh" + Guid.NewGuid(), low = "rankLow" + Guid.NewGuid();
            post(low, "1234567890");
            post(high, "1234567891");
            EngineHost.quit();
            EngineHost.start(gameScenes.KMENU, game.dataPath);
            // The rank is -1 until a frame has run. Once ranks are in, the same call returns 0 for
            // an id with no row.
            Assert.Equal(-1, highScoreUtils.instance.getMyGlobalRank(high));
            EngineHost.frame();

            int highRank = highScoreUtils.instance.getMyGlobalRank(high);
            Assert.True(highRank > 0);
            Assert.Equal(highRank + 1, highScoreUtils.instance.getMyGlobalRank(low));
            // getScoreByRank takes a zero-based index, so rank r is read at r − 1.
            Assert.Equal("1234567891", highScoreUtils.instance.getScoreByRank(highRank - 1));
            Assert.Equal(0, highScoreUtils.instance.getMyGlobalRank("absent" + Guid.NewGuid()));
        }
    }

    [Fact]
    public void nonDigitScoreIsNotSent() {
        using (gameHarness game = new gameHarness()) {
            string me = SystemInfo.deviceUniqueIdentifier;
            highScoreUtils.instance.sendHighScore("4321");
            // Sent as is, this would set the score to 7 in the hand-built JSON.
            highScoreUtils.instance.sendHighScore("99\",\"score\":\"7");
            // One frame runs the two sends before the row is read.
            EngineHost.frame();
            Assert.Equal("4321", row(me)[2].GetString());
            Assert.Contains("Invalid score to send", game.log.ToString());
        }
    }
}
