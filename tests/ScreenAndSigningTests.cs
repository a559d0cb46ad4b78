/*
 * Checks WebCam's request signing and timestamps, and the screen fitting done at start: camera
 * field of view, canvas match and skybox rotation. The field-of-view check calls
 * MainCameraControl.CameraView directly. The other checks read the scene that World builds, and a
 * test that changes Screen restores 1080 by 1920 afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenAndSigningTests
{
    // WebCam's request signing; keys sorted, empty values left out.
    [Fact]
    public void SigningSortsTheKeysAndLeavesEmptyValuesOut()
    {
        using (var world = new World())
        {
            var webCam = world.Get<WebCam>("WebCam");
            var parameters = new Dictionary<string, string> { ["c"] = "3", ["a"] = "1", ["d"] = "", ["b"] = "x" };
            // Both expected strings are fixed outputs for these four parameters and this key; a
            // different key order or signing the empty "d" would change them.
            Assert.Equal("fJnKSOBoUGvUIOERRRBdnwa0LF6=", webCam.HMACSHA1Sign(parameters, "secret"));
            Assert.Equal("dea983e35614d487191388d23d079d58497e97f513447ae8cf6c4ee1045dc994", webCam.Encrypt(parameters, "secret"));
            var now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            // Both timestamps must lie within 5 seconds of now, and the millisecond one is divided
            // by 1000 first.
            Assert.InRange(long.Parse(webCam.GetTimeStampTotalSeconds()), now - 5, now + 5);
            Assert.InRange(long.Parse(webCam.GetTimeStampTotalMilliseconds()) / 1000, now - 5, now + 5);
        }
    }

    // A narrow screen widens the 37° view, a wide one keeps it.
    [Fact]
    public void CameraViewWidensOnlyForNarrowScreens()
    {
        // At 1080/1920 = 0.5625 the 37° view widens to about 61.49°, which agrees with tan(18.5°)
        // ≈ 0.335 ÷ 0.5625 ≈ 0.595 = tan(30.75°); at aspect 2 it stays 37°.
        Assert.Equal(61.4914f, MainCameraControl.CameraView(1080f / 1920, 37), 3);
        Assert.Equal(37f, MainCameraControl.CameraView(2f, 37));
    }

    [Fact]
    public void ScreenFitsAtTheStart()
    {
        using (var world = new World())
        {
            Assert.Equal(61.4914f, world.Get<Camera>("Main Camera").fieldOfView, 3);
            Assert.Equal(1f, world.Get<CanvasScaler>("Canvas").matchWidthOrHeight);
            var sky = world.Get<Skybox>("Main Camera").material;
            var before = sky.GetFloat("_Rotation");
            world.Run("wait 1");
            // The skybox turns by 0.3 per second.
            Assert.Equal(before + 0.3f, sky.GetFloat("_Rotation"), 3);
        }
    }

    [Fact]
    public void AWideScreenMatchesTheCanvasBetweenWidthAndHeight()
    {
        // Screen is shared static state, so the finally block restores the portrait size for the
        // tests that follow.
        Screen.width = 1920;
        Screen.height = 1080;
        try
        {
            // At 1920 × 1080 the match is 0.5625 / 1.778 ≈ 0.316 instead of 1.
            using (var world = new World())
                Assert.Equal(0.5625f / (1920f / 1080), world.Get<CanvasScaler>("Canvas").matchWidthOrHeight, 4);
        }
        finally
        {
            Screen.width = 1080;
            Screen.height = 1920;
        }
    }
}
