/*
 * Tests the photo path. The camera and gallery buttons ask the Android side for a picture. The
 * Android side answers with messages to User (ReceivePath), WebCam (MeiZhuang) and ChangeFace
 * (DownLoadTexturesFromHTTP). The test reads back the MeiYan panels, tooltips, the body's face
 * texture and the calls recorded in AndroidJavaObject.calls. Downloads come from the in-process
 * server, so "network off" and World.ServerUp(false) are the two ways to make a step fail. A
 * failing step is preceded by "wait 2", so the earlier tooltip has gone before the new one is
 * read.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PhotoTests
{
    /// <summary>
    /// Path prefix of the make-up panel, which holds the preview, the photo panel and the make-up
    /// panel.
    /// </summary>
    const string MeiYan = "Canvas/Panel_MeiYan/";

    // The camera and gallery buttons ask the Android side for a picture, for members only.
    [Fact]
    public void AMemberTakesAPhotoOrPicksOne()
    {
        using (var world = new World(vip: true))
        {
            world.Shop();
            world.Run("tap Canvas/Btn_Menu", "tap Canvas/Panel_Left/Btn_Camera", "tap Canvas/Panel_Left/Btn_Gallery");
            // The recorded calls show that both the camera and the gallery were requested;
            // TakePhoto is sent with false.
            Assert.Contains("TakePhoto(false)", AndroidJavaObject.calls);
            Assert.Contains("OpenGallery()", AndroidJavaObject.calls);
        }
    }

    [Fact]
    public void ANonMemberOrNoNetworkGetsATooltipInstead()
    {
        using (var world = new World())
        {
            world.Shop();
            world.Run("tap Canvas/Btn_Menu", "tap Canvas/Panel_Left/Btn_Camera");
            // Without membership the camera shows this tooltip. With the network off the gallery
            // shows the network tooltip instead, and neither Android call is made.
            Assert.Equal("请充值会员使用拍照换脸功能！", world.Tooltip);
            world.Run("network off", "tap Canvas/Panel_Left/Btn_Gallery");
            Assert.Equal("网络未连接，请检查网络...", world.Tooltip);
            Assert.DoesNotContain("OpenGallery()", AndroidJavaObject.calls);
            Assert.DoesNotContain("TakePhoto(false)", AndroidJavaObject.calls);
        }
    }

    [Fact]
    public void TheReceivedPictureIsPreviewedAtTheCanvasWidth()
    {
        using (var world = new World())
        {
            world.Shop();
            // The Android side hands back a relative path; the 0.2-second wait lets the download
            // and the preview finish.
            world.Run("android User ReceivePath photos/photo1.png", "wait 0.2");
            Assert.True(world.Shown(MeiYan + "Img_Preview"));
            Assert.True(world.Shown(MeiYan + "Panel_Photo"));
            // The picture is 300 by 400 pixels and is shown at the canvas width of 1080, so its
            // height is 1080 × 400 / 300 = 1440.
            Assert.Equal(new Vector2(1080, 1440), world.Get<Image>(MeiYan + "Img_Preview").rectTransform.sizeDelta);
            Assert.Equal(300, world.Get<Image>(MeiYan + "Img_Preview").sprite.texture.width);
            // The loading panel closes again once the preview is shown.
            Assert.False(world.Shown("Canvas/Panel_Loading"));
        }
    }

    [Fact]
    public void AFailedPhotoRaisesATooltip()
    {
        using (var world = new World())
        {
            world.Shop();
            // An empty path fails at once with the retake tooltip, shown at y 270, and neither the
            // loading panel nor the make-up panel stays open.
            world.Run("android User ReceivePath");
            Assert.Equal("拍照失败,请重新拍照", world.Tooltip);
            Assert.Equal(270, world.Find("Canvas/Panel_ShowMessage").transform.localPosition.y);
            Assert.False(world.Shown("Canvas/Panel_Loading"));
            Assert.False(world.Shown("Canvas/Panel_MeiYan"));
            // The photo can't be downloaded.
            world.Run("wait 2", "network off", "android User ReceivePath photos/photo1.png", "wait 0.2");
            Assert.Equal("拍照失败,请重新拍照", world.Tooltip);
            Assert.False(world.Shown("Canvas/Panel_Loading"));
            Assert.False(world.Shown("Canvas/Panel_MeiYan"));
        }
    }

    // Make-up on the photo, then the kept picture goes to the Android side.
    [Fact]
    public void MakeUpIsAppliedUploadedAndConfirmed()
    {
        using (var world = new World())
        {
            world.Shop();
            // Btn_MeiYan swaps the photo panel for the make-up panel.
            world.Run("android User ReceivePath photos/photo1.png", "wait 0.2", "tap " + MeiYan + "Panel_Photo/Btn_MeiYan");
            Assert.True(world.Shown(MeiYan + "Panel_MeiZhuang"));
            Assert.False(world.Shown(MeiYan + "Panel_Photo"));
            // The original sprite is kept so its middle pixel can be compared with the made-up
            // one.
            var original = world.Get<Image>(MeiYan + "Img_Preview").sprite;
            // The make-up message names the picture's location and a colour, here pure red as 255
            // 0 0.
            world.Run("android WebCam MeiZhuang http://203.0.113.10/photos/photo1.png 255 0 0", "wait 0.2");
            var madeUp = world.Get<Image>(MeiYan + "Img_Preview").sprite;
            // The made-up picture keeps the 400-pixel height of the source.
            Assert.Equal(400, madeUp.texture.height);
            // After red make-up the middle pixel is nearer to red, as FromRed measures it.
            Assert.True(FromRed(madeUp.texture) < FromRed(original.texture));
            world.Run("tap " + MeiYan + "Panel_MeiZhuang/Btn_QueDing1");
            // Confirming uploads the made-up picture under the test user's name and passes its
            // location to Android. It then shows the face-loading panel and closes MeiYan.
            Assert.Contains("unityForAndroid(203.0.113.10/uploads/" + World.TestUser + "_KouHong.png)", AndroidJavaObject.calls);
            Assert.True(world.Shown("Canvas/Panel_ShowLoadingFaceAndroid"));
            Assert.False(world.Shown("Canvas/Panel_MeiYan"));
            world.Run("android WebCam MeiZhuang http://203.0.113.10/uploads/" + World.TestUser + "_KouHong.png 0 0 0", "wait 0.2");
            // A make-up message on the uploaded picture succeeds without any tooltip.
            Assert.Null(world.Tooltip);
        }
    }

    [Fact]
    public void CancellingMakeUpBringsTheOriginalBackAndRetakingShowsTheCamera()
    {
        using (var world = new World())
        {
            world.Shop();
            world.Run("android User ReceivePath photos/photo1.png", "wait 0.2", "tap " + MeiYan + "Panel_Photo/Btn_MeiYan",
                "android WebCam MeiZhuang http://203.0.113.10/photos/photo1.png 255 0 0", "wait 0.2", "tap " + MeiYan + "Panel_MeiZhuang/Btn_QvXiao");
            // Cancelling puts back the original sprite, whose name is the picture's location
            // without the scheme, and shows the photo panel again.
            Assert.Equal("203.0.113.10/photos/photo1.png", world.Get<Image>(MeiYan + "Img_Preview").sprite.name);
            Assert.True(world.Shown(MeiYan + "Panel_Photo"));
            world.Run("tap " + MeiYan + "Panel_Photo/Btn_QueDing");
            // Confirming without make-up passes the original location, scheme included.
            Assert.Contains("unityForAndroid(http://203.0.113.10/photos/photo1.png)", AndroidJavaObject.calls);
            // Btn_ChongPai closes MeiYan and brings back the take-photo panel.
            world.Run("android User ReceivePath photos/photo1.png", "wait 0.2", "tap " + MeiYan + "Panel_Photo/Btn_ChongPai");
            Assert.True(world.Shown("Canvas/Panel_TakePhoto"));
            Assert.False(world.Shown("Canvas/Panel_MeiYan"));
        }
    }

    [Fact]
    public void MakeUpOfAMissingPictureFailsAndConfirmingNeedsTheNetwork()
    {
        using (var world = new World())
        {
            world.Shop();
            // A picture the server doesn't have fails make-up with its tooltip.
            world.Run("android User ReceivePath photos/photo1.png", "wait 0.2", "android WebCam MeiZhuang http://203.0.113.10/photos/none.png 255 0 0", "wait 0.2");
            Assert.Equal("美妆失败，请重新试妆", world.Tooltip);
            // With the server unreachable, even a picture that exists fails in the same way.
            world.ServerUp(false);
            world.Run("wait 2", "android WebCam MeiZhuang http://203.0.113.10/photos/photo1.png 255 0 0", "wait 0.2");
            Assert.Equal("美妆失败，请重新试妆", world.Tooltip);
            // With the network off, confirming shows the network tooltip and sends nothing to
            // Android.
            world.Run("network off", "tap " + MeiYan + "Panel_Photo/Btn_QueDing");
            Assert.Equal("网络未连接，请检查网络...", world.Tooltip);
            Assert.DoesNotContain(AndroidJavaObject.calls, c => c.StartsWith("unityForAndroid"));
        }
    }

    // The face from the 3D reconstruction.
    [Fact]
    public void TheReconstructedFaceGoesOnTheBody()
    {
        using (var world = new World())
        {
            world.Shop();
            // The reconstructed face is downloaded from a relative path and becomes the first
            // material's texture, named after its location.
            world.Run("android ChangeFace DownLoadTexturesFromHTTP faces/face3d.png", "wait 0.2");
            Assert.Equal("203.0.113.10/faces/face3d.png", world.Body.materials[0].mainTexture.name);
            // Without underwear the body texture is the plain dress one. The save button appears,
            // the loading panel closes and User.url keeps the face's location.
            Assert.Equal("bodymalldress", world.BodyTexture);
            Assert.True(world.Shown("Canvas/Btn_SaveFace"));
            Assert.False(world.Shown("Canvas/Panel_ShowLoadingFaceAndroid"));
            Assert.Equal("203.0.113.10/faces/face3d.png", world.Get<User>("User").url);
        }
    }

    [Fact]
    public void TheFaceKeepsTheUnderwearStateAndAnEmptyUrlFails()
    {
        using (var world = new World(vip: true))
        {
            world.Shop();
            // Underwear 67 is tried first, so the face texture carries the UpDown state.
            world.Shop("67", "内衣");
            world.Run("android ChangeFace DownLoadTexturesFromHTTP faces/face3d.png", "wait 0.2");
            Assert.Equal("bodymalldressUpDown", world.BodyTexture);
            // An empty location fails with the reconstruction tooltip and closes the loading
            // panel.
            world.Run("android ChangeFace DownLoadTexturesFromHTTP");
            Assert.Equal("三维重建失败,请重新拍照", world.Tooltip);
            Assert.False(world.Shown("Canvas/Panel_ShowLoadingFaceAndroid"));
            // The face can't be downloaded: the body keeps its face.
            world.Run("wait 2", "network off", "android ChangeFace DownLoadTexturesFromHTTP faces/face2.png", "wait 0.2");
            Assert.Equal("三维重建失败,请重新拍照", world.Tooltip);
            Assert.Equal("203.0.113.10/faces/face3d.png", world.Body.materials[0].mainTexture.name);
            Assert.Equal("203.0.113.10/faces/face3d.png", world.Get<User>("User").url);
        }
    }

    // Saving the face, which the next opening loads.
    [Fact]
    public void TheSavedFaceIsLoadedNextTime()
    {
        using (var world = new World())
        {
            world.Shop();
            // Path where SaveMyFace keeps the face file, taken before the flow so the file's
            // presence can be checked later.
            var kept = world.Get<SaveMyFace>("Canvas/Btn_SaveFace").PathForFile("520.png", "yashe");
            world.Run("android User ReceivePath photos/photo1.png", "wait 0.2", "tap " + MeiYan + "Panel_Photo/Btn_MeiYan",
                "android WebCam MeiZhuang http://203.0.113.10/photos/photo1.png 255 0 0", "wait 0.2", "tap " + MeiYan + "Panel_MeiZhuang/Btn_QueDing1",
                "android ChangeFace DownLoadTexturesFromHTTP faces/face3d.png", "wait 0.2", "tap Canvas/Btn_SaveFace", "wait 0.2");
            // Saving shows the success tooltip and hides the save button.
            Assert.Equal("脸型保存成功", world.SaveTooltip);
            Assert.False(world.Shown("Canvas/Btn_SaveFace"));
            world.Shop();
            // The next opening loads the face from the saved local file.
            Assert.Equal("file://" + kept, world.Body.materials[0].mainTexture.name);
            // A second chain, this time without make-up; after its save the local file no longer
            // exists.
            world.Run("android User ReceivePath photos/photo1.png", "wait 0.2", "tap " + MeiYan + "Panel_Photo/Btn_QueDing",
                "android ChangeFace DownLoadTexturesFromHTTP faces/face3d.png", "wait 0.2", "tap Canvas/Btn_SaveFace", "wait 0.2");
            Assert.False(File.Exists(kept));
            // A new face is loaded, then with the network off, saving shows the network tooltip.
            world.Run("android ChangeFace DownLoadTexturesFromHTTP faces/face2.png", "wait 0.2", "network off", "tap Canvas/Btn_SaveFace");
            Assert.Equal("网络未连接，请检查网络...", world.Tooltip);
            world.ServerUp(false);
            world.Run("network on", "tap Canvas/Btn_SaveFace", "wait 0.2");
            // With the server down the save fails, and the button hides all the same.
            Assert.Equal("脸型保存失败", world.SaveTooltip);
            Assert.False(world.Shown("Canvas/Btn_SaveFace"));
            world.ServerUp(true);
            world.Shop();
            // After the failed save of face2, the next opening shows the face3d face with the
            // plain dress texture.
            Assert.Equal("203.0.113.10/faces/face3d.png", world.Body.materials[0].mainTexture.name);
            Assert.Equal("bodymalldress", world.BodyTexture);
        }
    }

    // How far the picture's middle pixel is from red.
    static int FromRed(Texture2D texture)
    {
        // Decodes the texture's PNG bytes into packed RGB, three bytes per pixel.
        var image = StbImageSharp.ImageResult.FromMemory(texture.EncodeToPNG(), StbImageSharp.ColorComponents.RedGreenBlue);
        // Index of the middle pixel, at row Height/2 and column Width/2, times 3; for 300 × 400
        // that is (200 × 300 + 150) × 3 = 180450.
        var i = (image.Height / 2 * image.Width + image.Width / 2) * 3;
        // Pure red gives 255 − 255 + 0 + 0 = 0 and white gives 510, so the result grows the
        // further the pixel is from red.
        return 255 - image.Data[i] + image.Data[i + 1] + image.Data[i + 2];
    }
}
