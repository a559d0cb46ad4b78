/*
 * Drives scene-level controls through World and checks the results. It covers the back buttons of
 * the clothes and accessory views, AR mode with its locator and touch-controlled copy, avatar
 * dragging, the menu and sound toggle, tooltip and spinner timing, and the keyboard shortcuts.
 * Most checks read transforms after a scripted input and a short wait, so the expected angles and
 * scales follow from the per-second or per-pixel rates in the asserts. AR init results are set
 * with "arinit" before the AR button is tapped.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;
using Xunit;

public class SceneTests
{
    // Back to the shop from the clothes or from an accessory.
    [Fact]
    public void BackToTheShopResetsAndExits()
    {
        using (var world = new World())
        {
            world.Shop();
            // The drag turns the avatar first, so the 180° y angle shows that Back resets the
            // rotation as well as calling Exit(true) on Android.
            world.Run("drag Canvas/Panel_Dressing 200 0", "tap Canvas/Btn_Back");
            Assert.Contains("Exit(true)", AndroidJavaObject.calls);
            Assert.Equal(new Vector3(0, 180, 0), world.Find("rolewoman/human").transform.localEulerAngles);
            // Back is disabled right after the tap and is enabled again within a second.
            Assert.False(world.Get<Button>("Canvas/Btn_Back").interactable);
            world.Run("wait 1");
            Assert.True(world.Get<Button>("Canvas/Btn_Back").interactable);
        }
    }

    [Fact]
    public void BackFromAnAccessoryRemovesIt()
    {
        using (var world = new World())
        {
            // Opening straight on an accessory puts its model under "other" rather than on the
            // avatar.
            world.Shop("7", "墨镜");
            // The same accessory again keeps its model whole, as often as it comes.
            world.Shop("7", "墨镜");
            // The mesh, asserted as a bool, is still set after repeated tries of the same
            // accessory.
            Assert.True(world.Get<SkinnedMeshRenderer>("other/goods7111(Clone)").sharedMesh);
            world.Shop("7", "墨镜");
            world.Run("tap Canvas_Other/Btn_Back");
            // Back removes the accessory model, drops its entry from User.c_idTocc_id and exits to
            // the shop.
            Assert.Equal(0, world.Find("other").transform.childCount);
            Assert.DoesNotContain(7111L, world.Get<User>("User").c_idTocc_id.Keys);
            Assert.Contains("Exit(true)", AndroidJavaObject.calls);
            Assert.False(world.Get<Button>("Canvas_Other/Btn_Back").interactable);
            // Back in the shop, the same accessory is downloaded again.
            world.Shop("7", "墨镜");
            // A new try after Back downloads the model again, mesh included.
            Assert.True(world.Get<SkinnedMeshRenderer>("other/goods7111(Clone)").sharedMesh);
        }
    }

    // AR shows a copy of the avatar at the locator, which the fingers turn and scale.
    [Fact]
    public void ARPlacesACopyOfTheAvatarAtTheLocator()
    {
        using (var world = new World())
        {
            world.Shop();
            world.Run("tap Canvas/Btn_Menu", "tap Canvas/Panel_Left/Btn_AR");
            // AR hides the main camera and the canvas, enables Vuforia on ARCamera and shows the
            // locator with its place button.
            Assert.False(world.Shown("Main Camera"));
            Assert.False(world.Shown("Canvas"));
            Assert.True(world.Shown("ARCamera/DingWei"));
            Assert.True(world.Shown("Canvas_AR/Panel_AR/DingWei_Btn"));
            Assert.True(world.Get<VuforiaBehaviour>("ARCamera").enabled);
            // The locator's scale follows the tilt, so 30° gives 30/90 = 1/3, while its x rotation
            // stays at 0.
            world.Run("tilt 30", "wait 0.1");
            var locator = world.Find("ARCamera/DingWei").transform;
            Assert.Equal(1 / 3f, locator.localScale.x, 3);
            Assert.Equal(0, locator.eulerAngles.x, 3);
            world.Run("tap Canvas_AR/Panel_AR/DingWei_Btn", "wait 0.1");
            // Placing clones the avatar at the locator. The copy gets TouchCtr instead of
            // RotateModel and keeps the worn hair.
            var copy = world.Find("human(Clone)");
            Assert.Equal(locator.position, copy.transform.position);
            Assert.NotNull(copy.GetComponent<TouchCtr>());
            Assert.Null(copy.GetComponent<RotateModel>());
            Assert.True(copy.transform.Find("hair6(Clone)").gameObject.activeSelf);
            // The place button hides once the copy is placed.
            Assert.False(world.Shown("Canvas_AR/Panel_AR/DingWei_Btn"));
            world.Run("drag Canvas_AR/Panel_AR 100 0");
            // A 100-pixel drag turns the copy to 80° about y.
            Assert.Equal(80, copy.transform.eulerAngles.y, 2);
            world.Run("pinch 100");
            // Pinching out by 100 adds 1 to the scale, taking it from 1/3 to 4/3.
            Assert.Equal(1 / 3f + 1, copy.transform.localScale.x, 3);
            world.Run("pinch -190");
            // At the same rate a pinch of −190 would give 4/3 − 1.9 ≈ −0.57, yet the scale must
            // end between 0.2 and 0.6.
            Assert.InRange(copy.transform.localScale.x, 0.2f, 0.6f);
            world.Run("tap Canvas_AR/Panel_AR/Back_Btn");
            // Back destroys the copy, since a destroyed Unity object compares as false. It also
            // restores the main camera and canvas and turns Vuforia off.
            Assert.False(copy);
            Assert.True(world.Shown("Main Camera"));
            Assert.True(world.Shown("Canvas"));
            Assert.False(world.Get<VuforiaBehaviour>("ARCamera").enabled);
            Assert.False(world.Shown("Canvas_AR"));
        }
    }

    [Fact]
    public void TheLocatorShrinksToNothingWhenTheCameraIsLevel()
    {
        using (var world = new World())
        {
            world.Run("tap Canvas/Btn_Menu", "tap Canvas/Panel_Left/Btn_AR", "tilt 5", "wait 0.1");
            // At 5° the locator has zero size, while −40° gives 40/90, so a downward tilt scales
            // it like an upward one.
            Assert.Equal(Vector3.zero, world.Find("ARCamera/DingWei").transform.localScale);
            world.Run("tilt -40", "wait 0.1");
            Assert.Equal(40 / 90f, world.Find("ARCamera/DingWei").transform.localScale.x, 3);
        }
    }

    [Fact]
    public void ARInitErrorsAreNamedAndAnAccessoryIsCopied()
    {
        using (var world = new World())
        {
            world.Run("arinit INIT_LICENSE_ERROR_NO_CAMERA_ACCESS", "tap Canvas/Btn_Menu", "tap Canvas/Panel_Left/Btn_AR");
            // A license init error is reported in Panel_Left's error text with a readable reason.
            Assert.Contains("User denied Camera access", world.Get<Panel_Left>("Manager").mErrorText);
            world.Run("tap Canvas_AR/Panel_AR/Back_Btn");
            world.Shop("7", "墨镜");
            world.Run("arinit INIT_NO_CAMERA_ACCESS", "tap Canvas_Other/Panel_Other/Btn_AR", "tilt 45", "wait 0.1", "tap Canvas_AR/Panel_AR/DingWei_Btn", "wait 0.1");
            // For the accessory, the raw init error name is shown in red, with underscores turned
            // into spaces.
            Assert.StartsWith("<color=red>INIT NO CAMERA ACCESS</color>", world.Get<Panel_Other>("Canvas_Other/Panel_Other").mErrorText);
            // The AR copy of the accessory is a clone of its clone and gets TouchCtr instead of
            // RotateModelOther.
            var copy = world.Find("goods7111(Clone)(Clone)");
            Assert.NotNull(copy.GetComponent<TouchCtr>());
            Assert.Null(copy.GetComponent<RotateModelOther>());
        }
    }

    // A drag that starts on Panel_Dressing turns the avatar; one that starts on the photo does not.
    [Fact]
    public void DraggingOnTheDressingPanelTurnsTheAvatar()
    {
        using (var world = new World())
        {
            world.Shop();
            var human = world.Find("rolewoman/human").transform;
            world.Run("drag Canvas/Panel_Dressing 150 0");
            // The expected angle works out as 150 × 0.1 × 100 / 30 = 50, so y goes from 180 to
            // 130.
            Assert.Equal(180 - 150 * 0.1f * 100 / 30, human.localEulerAngles.y, 2);
            world.Run("android User ReceivePath photos/photo1.png", "wait 0.2", "drag Canvas/Panel_MeiYan/Img_Preview 150 0");
            // A drag that starts on the photo preview leaves the angle at 130.
            Assert.Equal(180 - 150 * 0.1f * 100 / 30, human.localEulerAngles.y, 2);
        }
    }

    // The menu and the sound.
    [Fact]
    public void TheMenuClosesItsPanelsAndTheSoundToggles()
    {
        using (var world = new World())
        {
            world.Shop();
            world.Run("tap Canvas/Btn_Menu");
            Assert.True(world.Shown("Canvas/Panel_Left"));
            world.Run("tap Canvas/Panel_Left/Btn_Collect", "wait 0.5");
            Assert.True(world.Shown("Canvas/Panel_Collect"));
            world.Run("tap Canvas/Btn_Menu");
            // Btn_Menu toggles, so the second tap hides Panel_Left and also deactivates
            // Panel_Collect.
            Assert.False(world.Shown("Canvas/Panel_Left"));
            Assert.False(world.Find("Canvas/Panel_Collect").activeSelf);
            world.Run("tap Canvas/Btn_Menu", "tap Canvas/Panel_Left/Btn_Audio");
            // Btn_Audio mutes the listener and shows the jingyin sprite; a second tap restores
            // volume 1 and the play sprite.
            Assert.Equal(0, AudioListener.volume);
            Assert.Equal("jingyin", world.Get<Image>("Canvas/Panel_Left/Btn_Audio").sprite.name);
            world.Run("tap Canvas/Panel_Left/Btn_Audio");
            Assert.Equal(1, AudioListener.volume);
            Assert.Equal("play", world.Get<Image>("Canvas/Panel_Left/Btn_Audio").sprite.name);
        }
    }

    // Tooltips, loading panels and spinners.
    [Fact]
    public void TooltipsHideAfterTheirSecondsAndSpinnersTurn()
    {
        using (var world = new World())
        {
            var messages = world.Get<ShowEveryMessage>("Manager");
            // With the network off, the hair button raises the network tooltip at the centre of
            // the screen.
            world.Run("network off", "tap Canvas/Btn_Menu", "tap Canvas/Panel_Left/Btn_Hair");
            Assert.Equal(Vector3.zero, world.Find("Canvas/Panel_ShowMessage").transform.localPosition);
            world.Run("wait 1.9");
            // The tooltip lasts between 1.9 and 2.1 seconds.
            Assert.NotNull(world.Tooltip);
            world.Run("wait 0.2");
            Assert.Null(world.Tooltip);
            // A newer tooltip keeps its own seconds.
            world.Run("tap Canvas/Panel_Left/Btn_Hair", "wait 1");
            // A 4-second tooltip shown 1 second after the first must outlive the first one's
            // 2-second timer: it is still there at 3.5 seconds and gone by 4.1.
            messages.ShowToolTip("稍等", 4);
            world.Run("wait 3.5");
            Assert.Equal("稍等", world.Tooltip);
            world.Run("wait 0.6");
            Assert.Null(world.Tooltip);
            messages.ShowToolTipLoading();
            messages.ShowLoadFaceTip();
            world.Find("Canvas/Panel_Loading").SetActive(true);
            world.Run("wait 1");
            // After 1 second the two loading spinners are at 260°, having turned −100°, and
            // Panel_Loading's spinner has turned −60°, so they spin at 100 and 60 degrees per
            // second.
            Assert.Equal(360 - 100, world.Find("Canvas/Panel_ShowLoadingMessage/Image_Bg").transform.localEulerAngles.z, 1);
            Assert.Equal(360 - 100, world.Find("Canvas/Panel_ShowLoadingFaceAndroid/Image_Bg").transform.localEulerAngles.z, 1);
            Assert.Equal(360 - 60, world.Find("Canvas/Panel_Loading/Image_Loading").transform.localEulerAngles.z, 1);
            messages.HideToolTipLoadingAndLoadingOther();
            // This one call hides the loading message.
            Assert.False(world.Shown("Canvas/Panel_ShowLoadingMessage"));
            world.Run("network on");
            world.Shop("7", "墨镜");
            messages.ShowToolTipLoadingOther();
            world.Run("wait 0.1");
            // The accessory view's loading message sits at z −598.
            Assert.Equal(-598f, ((RectTransform)world.Find("Canvas_Other/Panel_ShowLoadingMessageOther").transform).anchoredPosition3D.z, 2);
        }
    }

    // The test shortcuts open the fitting room and try fixed commodities.
    [Fact]
    public void TestKeysOpenAndTryOn()
    {
        using (var world = new World(vip: true))
        {
            // Space opens the fitting room with the default hair; Keypad0, A and Alpha1 then try
            // fixed items: uppers, boots and the accessory under "other".
            world.Run("key Space", "wait 1");
            Assert.Contains("hair6(Clone)", world.Worn);
            world.Run("key Keypad0", "wait 1");
            Assert.Contains("clothuppers379100(Clone)", world.Worn);
            world.Run("key A", "wait 1");
            Assert.Contains("boots42120(Clone)", world.Worn);
            world.Run("key Alpha1", "wait 1");
            Assert.True(world.Shown("other/goods7111(Clone)"));
        }
    }
}
