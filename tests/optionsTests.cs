/*
 * Checks small components in the menu and round: the muted icon on the volume slider, the options
 * text, sound playback and fades, the orbiting star, the click mask on transparent pixels, and the
 * round's countdown text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class optionsTests {
    [Fact]
    public void volumeSliderShowsMutedAtZero() {
        using (gameHarness game = new gameHarness()) {
            Image muted = gameHarness.find<Image>("muted");
            Assert.True(EngineHost.setSlider("volumeSlider", 0f));
            Assert.True(muted.enabled);
            EngineHost.setSlider("volumeSlider", 0.5f);
            Assert.False(muted.enabled);
            gameHarness.find<optionsText>("optionsText").setText("Sound");
            Assert.Equal("Sound", gameHarness.text("optionsText"));
        }
    }

    [Fact]
    public void soundHandlerPlaysAndFadesItsSource() {
        using (gameHarness game = new gameHarness()) {
            AudioSource source = gameHarness.find<AudioSource>("audio5");
            soundHandler.instance.play(5);
            // play(5) starts only audio5; its neighbour audio4 stays silent.
            Assert.Equal(1, source.playCount);
            Assert.Equal(0, gameHarness.find<AudioSource>("audio4").playCount);
            soundHandler.instance.volumeTo(5, 0.2f, 1f);
            EngineHost.runFor(0.5f);
            // Halfway through the one-second fade to 0.2, the value 0.6 matches a straight-line
            // fade from full volume: 1 − 0.5 × (1 − 0.2) = 0.6.
            Assert.Equal(0.6f, source.volume, 3);
            EngineHost.runFor(0.5f);
            Assert.Equal(0.2f, source.volume);
        }
    }

    [Fact]
    public void rotatorOrbitsTheCenter() {
        using (gameHarness game = new gameHarness()) {
            Vector3 center = GameObject.FindWithTag("centerRotation").transform.position;
            Transform star = GameObject.Find("rotatingStar").transform;
            Vector3 from = star.position - center;
            EngineHost.runFor(1f);
            Vector3 to = star.position - center;
            // The star stays 2 units from the center. The angle between the two offsets, taken
            // from x and y only, comes to about 80 degrees for one second.
            Assert.Equal(2f, from.magnitude, 3);
            Assert.Equal(2f, to.magnitude, 3);
            double degrees = Math.Acos((from.x * to.x + from.y * to.y) / (from.magnitude * to.magnitude)) * 180 / Math.PI;
            Assert.Equal(80, degrees, 0);
        }
    }

    [Fact]
    public void raycastMaskLetsClicksThroughTransparentPixels() {
        // On the 200x80 image at (0,100) these points hit the 64x64 sprite's pixels (3,16) and (60,48).
        Vector2 clear = new Vector2(-90f, 80f), opaque = new Vector2(90f, 120f);
        using (gameHarness game = new gameHarness()) {
            // Clearing the pixel under the first point makes that click fall through, while the
            // opaque point still hits.
            gameHarness.find<Image>("button_menu_play").sprite.texture.SetPixel(3, 16, Color.clear);
            Assert.False(EngineHost.click("button_menu_play", clear));
            Assert.True(EngineHost.click("button_menu_play", opaque));
            // The hit opened the single scene, so back returns to the menu for the second half.
            Assert.True(EngineHost.click("back"));
            EngineHost.runFor(0.1f);

            // With the texture unreadable, the first click fails, the RaycastMask component is
            // gone and a "not readable" message is logged. The next click then passes as on a
            // plain image.
            gameHarness.find<Image>("button_menu_play").sprite.texture.isReadable = false;
            Assert.False(EngineHost.click("button_menu_play", opaque));
            Assert.Null(gameHarness.find<RaycastMask>("button_menu_play"));
            Assert.Contains("not readable", game.log.ToString());
            Assert.True(EngineHost.click("button_menu_play", opaque));
        }
    }

    [Fact]
    public void timeTextCountsDownOnlyWhileTiming() {
        using (gameHarness game = new gameHarness()) {
            game.openSingle();
            Assert.Equal("15", gameHarness.text("timeText"));
            GameObject.Find("timeText").SendMessage("pauseTimerInverse", true);
            EngineHost.runFor(1.5f);
            // 15 − 1.5 = 13.5 shows as 13, so the display drops the fraction. Sending false stops
            // the count, as the unchanged 13 a second later shows.
            Assert.Equal("13", gameHarness.text("timeText"));
            GameObject.Find("timeText").SendMessage("pauseTimerInverse", false);
            EngineHost.runFor(1f);
            Assert.Equal("13", gameHarness.text("timeText"));
        }
    }
}
