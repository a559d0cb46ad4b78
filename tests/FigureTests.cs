/*
 * Exercise the figure panel and the scale panel by driving the scene through World's scripted
 * commands ("tap", "slider", "key", "wait", "network") and reading back its objects, blend-shape
 * weights, slider values and tooltips. Each test builds its own World and disposes it at the end.
 * Shop opens the fitting room for the test user with the saved figure, which is how the first test
 * proves that a saved figure comes back. The expected numbers are what the scene must produce for
 * the given slider values, keys and taps.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FigureTests
{
    const string Figure = "Canvas/Panel_Figure/";

    // The figure panel, its sliders on the body and the clothes, its resets and its save.
    [Fact]
    public void TheFigurePanelShapesTheBodyAndSavesIt()
    {
        using (var world = new World())
        {
            // Shop runs first, so the save below has an opened user; the next test shows that a
            // save without it fails.
            world.Shop();
            world.Run("tap Canvas/Btn_Menu", "tap Canvas/Panel_Left/Btn_Figure");
            Assert.True(world.Shown("Canvas/Panel_Figure"));
            // Opening the panel alone must not dress the avatar: nothing named cloth is worn yet.
            Assert.DoesNotContain("cloth", world.Worn);
            var human = world.Find("rolewoman/human").transform;
            // Opening the panel shifts the avatar aside and turns it; after the save its position
            // is back to zero.
            Assert.Equal(new Vector3(-0.3f, 0, 0), human.localPosition);
            Assert.Equal(new Vector3(0, 172, 1), human.localEulerAngles);
            world.Run("slider " + Figure + "Slider_Height 176");
            Assert.Equal("176cm", world.Get<Text>(Figure + "Slider_Height/Text").text);
            // At 176 the body's height.plus weight is 50, to three places, and its opposite,
            // height.less, stays at 0.
            Assert.Equal(50, world.Shape(world.Body, "height.plus"), 3);
            Assert.Equal(0, world.Shape(world.Body, "height.less"));
            // The hair follows the height, so its local y changes with the slider.
            Assert.Equal(0.0512f, world.Find("rolewoman/human/hair6(Clone)").transform.localPosition.y, 4);
            // The short wait gives the save time to finish before its tooltip is read.
            world.Run("tap " + Figure + "Btn_Save", "wait 0.2");
            Assert.Equal("身材保存成功", world.SaveTooltip);
            Assert.False(world.Shown("Canvas/Panel_Figure"));
            Assert.Equal(Vector3.zero, human.localPosition);
            // A second Shop reloads the figure; the slider reading 176 shows that the value was
            // stored.
            world.Shop();
            Assert.Equal(176, world.Get<Slider>(Figure + "Slider_Height").value);
        }
    }

    [Fact]
    public void SavingTheFigureNeedsTheNetworkAndAnOpenedUser()
    {
        using (var world = new World())
        {
            // No Shop has run, so the save fails even though the network is up.
            world.Run("tap Canvas/Btn_Menu", "tap Canvas/Panel_Left/Btn_Figure", "tap " + Figure + "Btn_Save", "wait 0.2");
            Assert.Equal("身材保存失败", world.SaveTooltip);
            world.Run("tap Canvas/Panel_Left/Btn_Figure", "network off", "tap " + Figure + "Btn_Save");
            // With the network off, the save is refused at once with the network tooltip, and the
            // panel stays open.
            Assert.Equal("网络未连接，请检查网络...", world.Tooltip);
            Assert.True(world.Shown("Canvas/Panel_Figure"));
            // The server can't be reached.
            world.ServerUp(false);
            // With the network reported on but the server down, the save ends in the failure
            // tooltip rather than the network one.
            world.Run("network on", "wait 2", "tap " + Figure + "Btn_Save", "wait 0.2");
            Assert.Equal("身材保存失败", world.SaveTooltip);
        }
    }

    [Fact]
    public void TheResetButtonsAndTheTestKeysSetTheSliders()
    {
        using (var world = new World())
        {
            world.Run("tap Canvas/Btn_Menu", "tap Canvas/Panel_Left/Btn_Figure");
            // The sliders, in the order the expected arrays list their values; Bottock is the
            // slider's name as the scene has it.
            string[] names = { "Height", "Weight", "Cup", "Shoulder", "Waist", "LegWidth", "Bottock", "LegHeight" };
            float[] Values()
            {
                var v = new float[names.Length];
                for (int i = 0; i < names.Length; i++) v[i] = world.Get<Slider>(Figure + "Slider_" + names[i]).value;
                return v;
            }
            // Btn_Reset and Btn_Recover each set their own fixed values, e.g. Height 165 after the
            // reset and 170 after the recover.
            world.Run("tap " + Figure + "Btn_Reset");
            Assert.Equal(new float[] { 165, 67, 60, 42, 76, 45, 93, 90 }, Values());
            world.Run("tap " + Figure + "Btn_Recover");
            Assert.Equal(new float[] { 170, 60, 40, 34, 63, 47, 93, 96 }, Values());
            // After the recover, the waist value of 63 leaves waist.plus at 0.
            Assert.Equal(0, world.Shape(world.Body, "waist.plus"));
            // Each row holds the inclusive bounds for one slider's value, in the order of names.
            int[,] ranges = { { 150, 182 }, { 45, 90 }, { 0, 100 }, { 31, 47 }, { 60, 88 }, { 39, 63 }, { 90, 106 }, { 82, 98 } };
            // M, N and B each set the sliders; here the values are checked only against the
            // bounds, not for exact numbers.
            foreach (var key in new[] { "M", "N", "B" })
            {
                world.Run("key " + key);
                var v = Values();
                for (int i = 0; i < names.Length; i++) Assert.InRange(v[i], ranges[i, 0], ranges[i, 1]);
            }
        }
    }

    [Theory]
    [InlineData(10, "A")]
    [InlineData(30, "B")]
    [InlineData(50, "C")]
    [InlineData(70, "D")]
    [InlineData(90, "E")]
    public void TheCupSliderNamesTheCup(float value, string letter)
    {
        using (var world = new World())
        {
            // The text under the cup slider names a letter for each value; the cases step by 20,
            // from 10 (A) to 90 (E).
            world.Run("slider " + Figure + "Slider_Cup " + value);
            Assert.Equal(letter, world.Get<Text>(Figure + "Slider_Cup/Text").text);
        }
    }

    // The body's pairs: a positive value sets ".plus" and clears ".less", a negative one the reverse; worn clothes follow.
    [Fact]
    public void BlendShapePairsMoveTogetherAndTheClothesFollow()
    {
        using (var world = new World())
        {
            var body = world.Get<CharacterCustomization>("Manager");
            var cloth = world.Get<SkinnedMeshRenderer>("rolewoman/human/cloth");
            // 30 on waist gives waist.plus 30 and clears waist.less, and the worn cloth gets the
            // same 30.
            body.ChangeBlendShapeValue("waist", 30);
            Assert.Equal((30f, 0f), (world.Shape(world.Body, "waist.plus"), world.Shape(world.Body, "waist.less")));
            Assert.Equal(30, world.Shape(cloth, "waist.plus"));
            // -250 lies past the range: waist.less stops at 100 and waist.plus is cleared, on the
            // body and the cloth alike.
            body.ChangeBlendShapeValue("waist", -250);
            Assert.Equal((0f, 100f), (world.Shape(world.Body, "waist.plus"), world.Shape(world.Body, "waist.less")));
            Assert.Equal((0f, 100f), (world.Shape(cloth, "waist.plus"), world.Shape(cloth, "waist.less")));
            // foot has no plus/less pair, so the value goes straight to the foot weight.
            body.ChangeBlendShapeValue("foot", 50);
            Assert.Equal(50, world.Shape(world.Body, "foot"));
            // Nothing is asserted for nose; the test only needs this call not to throw.
            body.ChangeBlendShapeValue("nose", 50);
        }
    }

    // ChangeHeight, ChangeWeight and ScaleManager's counters.
    [Fact]
    public void TheScaleControlsScaleTheAvatarWithinTheirBounds()
    {
        using (var world = new World())
        {
            var avatar = world.Find("rolewoman").transform;
            // 175 cm gives a vertical scale of 1.05 and sets head.plus to 100.
            world.Run("slider Canvas/Panel_Scale/Slider_ChangeHeight 175");
            Assert.Equal("175cm", world.Get<Text>("Canvas/Panel_Scale/Slider_ChangeHeight/Text").text);
            Assert.Equal(1.05f, avatar.localScale.y, 4);
            Assert.Equal(100, world.Shape(world.Body, "head.plus"));
            // 60 kg gives a horizontal scale of 1.0344, to four places.
            world.Run("slider Canvas/Panel_Scale/Slider_ChangeWeight 60");
            Assert.Equal("60kg", world.Get<Text>("Canvas/Panel_Scale/Slider_ChangeWeight/Text").text);
            Assert.Equal(1.0344f, avatar.localScale.x, 4);
            // One tap shows 99 on the weight counter and sets the x scale to 0.9.
            world.Run("tap Canvas/Panel_Scale/Btn_SubtractXZ");
            Assert.Equal("99", world.Get<Text>("Canvas/Panel_Scale/Text_Weight").text);
            Assert.Equal(0.9f, avatar.localScale.x);
            // Twenty taps would overshoot: the height counter stops at 175 and the y scale at 1.1.
            for (int i = 0; i < 20; i++) world.Run("tap Canvas/Panel_Scale/Btn_AddY");
            world.Run("wait 0.1");
            Assert.Equal("175", world.Get<Text>("Canvas/Panel_Scale/Text_Height").text);
            Assert.Equal(1.1f, avatar.localScale.y);
            // The weight slider at 70 leaves x at 1.1, the same bound the taps reached on y.
            world.Run("slider Canvas/Panel_Scale/Slider_ChangeWeight 70", "wait 0.1");
            Assert.Equal(1.1f, avatar.localScale.x);
        }
    }
}
