/*
 * Exercise opening the fitting room and trying commodities on, by driving the scene through
 * World's scripted commands and inspecting Worn, the names of the avatar's worn parts. Shop opens
 * the fitting room; Shop with an id and a name asks for one commodity. The "android" command hands
 * a message with the user and a commodity straight to the scene, so a test can drop the network or
 * tap a button at a chosen moment of the loading. A member, made with vip, can try clothes on
 * while others get the pay tooltip, and an accessory opens its own canvas for any user.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FittingTests
{
    // The shop opens the fitting room with the user's saved hair, figure, face and the default clothes.
    [Fact]
    public void OpeningLoadsTheSavedAvatarAndTheDefaultClothes()
    {
        using (var world = new World())
        {
            world.Shop();
            // The stub's AndroidJavaObject records every call, so this shows that the shop asked
            // the Android side to hide its splash.
            Assert.Contains("OnHideSplash()", AndroidJavaObject.calls);
            Assert.True(world.Shown("rolewoman/human/hair6(Clone)"));
            // The saved hair6 takes the place of the scene's own hair object, which is hidden.
            Assert.False(world.Shown("rolewoman/human/hair"));
            // The saved figure sets the height slider to 165, which puts height.less at 25 on the
            // body.
            Assert.Equal(165, world.Get<Slider>("Canvas/Panel_Figure/Slider_Height").value);
            Assert.Equal(25, world.Shape(world.Body, "height.less"), 3);
            // The upper garment tried on in a later test carries this same hips value of 15.38.
            Assert.Equal(15.38f, world.Shape(world.Body, "hips.plus"), 2);
            // The texture's name carries the face picture's address, so it tells which face was
            // chosen; bodymall is the body texture used without a saved picture.
            Assert.Equal("203.0.113.10/facemall.png", world.Body.materials[0].mainTexture.name);
            Assert.Equal("bodymall", world.BodyTexture);
            var items = world.Find("Canvas/Panel_Right/Content").transform.Cast<Transform>().ToList();
            // The right panel lists the default clothes in this order, each named by its commodity
            // id.
            Assert.Equal(new[] { "379", "382", "66", "79" }, items.Select(t => t.name));
            var first = items[0].GetComponent<Commodity_Cloth>();
            // The first item keeps its full id, its part number and the address of its model.
            Assert.Equal(("379100", 1, "http://203.0.113.10/ClothModelRENDANO/clothuppers379100/clothuppers379100.cloth"), (first.c_id_g_id, first.c_belongto, first.c_model));
            // Its picture must already be downloaded, and the loading panel must be hidden once
            // everything is loaded.
            Assert.NotNull(items[0].GetComponent<RawImage>().texture);
            Assert.False(world.Shown("Canvas/Panel_ShowLoadingMessage"));
        }
    }

    [Fact]
    public void ASavedPictureGivesTheFaceAndTheDressBody()
    {
        using (var world = new World())
        {
            // Another user, whose saved picture gives another face, the dress body texture and
            // hair 7.
            world.Shop(user: "fedcba9876543210fedcba9876543210");
            Assert.Equal("203.0.113.10/faces/face2.png", world.Body.materials[0].mainTexture.name);
            Assert.Equal("bodymalldress", world.BodyTexture);
            Assert.True(world.Shown("rolewoman/human/hair7(Clone)"));
        }
    }

    [Fact]
    public void OpeningWithoutNetworkSaysSo()
    {
        using (var world = new World())
        {
            // The network is off before the shop opens, so nothing loads: the tooltip shows and no
            // saved hair is put on.
            world.Run("network off");
            world.Shop();
            Assert.Equal("网络未连接，请检查网络...", world.Tooltip);
            Assert.False(world.Shown("rolewoman/human/hair6(Clone)"));
        }
    }

    // The network drops at a step of loading the avatar (its information, hair, figure, the default clothes and their
    // models) or a commodity: the user is told, and the next opening loads it all.
    [Theory]
    [InlineData("null&null", "0")]
    [InlineData("null&null", "0.04")]
    [InlineData("null&null", "0.07")]
    [InlineData("null&null", "0.1")]
    [InlineData("null&null", "0.14")]
    [InlineData("7&墨镜", "0")]
    public void TheNetworkDroppingWhileTheAvatarLoadsSaysSo(string commodity, string seconds)
    {
        using (var world = new World())
        {
            // Each case waits a different time before the network drops, so the drop lands on a
            // different step; "null&null" is a message with no commodity, and 7 is the accessory
            // used further below.
            world.Run("android GetUserFace GetDressupUrlByCommodityID " + World.TestUser + "&" + commodity, "wait " + seconds, "network off", "wait 1");
            Assert.Equal("网络未连接，请检查网络...", world.Tooltip);
            // After the failure the loading panel is hidden, and the reopening brings back the
            // hair and all four default items.
            Assert.False(world.Shown("Canvas/Panel_ShowLoadingMessage"));
            world.Run("network on");
            world.Shop();
            Assert.True(world.Shown("rolewoman/human/hair6(Clone)"));
            Assert.Equal(4, world.Find("Canvas/Panel_Right/Content").transform.childCount);
        }
    }

    // A member tries a commodity from the shop; a non-member is told to pay.
    [Fact]
    public void AMemberTriesOnACommodityFromTheShop()
    {
        using (var world = new World(vip: true))
        {
            world.Shop();
            world.Shop("379", "裙子");
            // Commodity 379 puts on the upper garment, which takes the place of the cloth object.
            Assert.Contains("clothuppers379100(Clone)", world.Worn);
            Assert.DoesNotContain("cloth", world.Worn);
            var uppers = world.Get<SkinnedMeshRenderer>("rolewoman/human/clothuppers379100(Clone)");
            // The garment takes on the body's shapes: weight.less is 33.33 and hips.plus 15.38,
            // the same as the body's.
            Assert.Equal(-33.33f, -world.Shape(uppers, "weight.less"), 2);
            Assert.Equal(15.38f, world.Shape(uppers, "hips.plus"), 2);
            Assert.False(world.Shown("Canvas/Panel_ShowLoadingMessage"));
            // A tap on the right panel a frame after the shop's download began: each download keeps its own request.
            world.Run("android GetUserFace GetDressupUrlByCommodityID " + World.TestUser + "&382&裤子", "wait 0.066", "tap Canvas/Panel_Right/Content/66", "wait 1");
            // Both the message's item, 382, and the tapped item, 66, must end up worn.
            Assert.Contains("clothbottoms382101(Clone)", world.Worn);
            Assert.Contains("shoeslow66105(Clone)", world.Worn);
            // The network drops as the model downloads: the loading is hidden, and the next message downloads it.
            world.Run("android GetUserFace GetDressupUrlByCommodityID " + World.TestUser + "&78&高筒鞋", "wait 0.033", "network off", "wait 0.5");
            Assert.Equal("网络未连接，请检查网络...", world.Tooltip);
            Assert.False(world.Shown("Canvas/Panel_ShowLoadingMessage"));
            world.Run("network on");
            // With the network back, Shop asks for the same commodity again and it is worn.
            world.Shop("78", "高筒鞋");
            Assert.Contains("shoeshigh78107(Clone)", world.Worn);
        }
    }

    [Fact]
    public void ANonMemberCannotTryOn()
    {
        using (var world = new World())
        {
            world.Shop();
            world.Shop("379", "裙子");
            // The non-member gets the pay tooltip, and no upper garment is put on.
            Assert.Equal("请充值会员使用试衣功能！", world.Tooltip);
            Assert.DoesNotContain(world.Worn, n => n.StartsWith("clothuppers"));
        }
    }

    // An accessory is shown on its own canvas, whoever the user is.
    [Fact]
    public void AnAccessoryIsShownOnItsOwnAndTurns()
    {
        using (var world = new World())
        {
            world.Shop("7", "终极战神终极战神终极战神终极战神终极战神");
            Assert.True(world.Shown("Canvas_Other"));
            Assert.False(world.Shown("Canvas"));
            Assert.False(world.Shown("rolewoman"));
            // The 20-character name is cut to its first 17 characters, followed by "...".
            Assert.Equal("终极战神终极战神终极战神终极战神终...", world.Get<Text>("Canvas_Other/Panel_Other/Text_Name").text);
            var goods = world.Find("other/goods7111(Clone)");
            Assert.NotNull(goods.GetComponent<RotateModelOther>());
            world.Run("wait 0.5");
            // Half a second in, the accessory has not turned yet; two seconds later it has turned
            // between 4 and 16 degrees.
            Assert.Equal(0, goods.transform.localEulerAngles.y, 3);
            world.Run("wait 2");
            Assert.InRange(goods.transform.localEulerAngles.y, 4, 16);
            var turned = goods.transform.localEulerAngles;
            // A drag on the background turns it further, so its angle changes.
            world.Run("drag Canvas_Other/Image_BackGround 100 0");
            Assert.NotEqual(turned.y, goods.transform.localEulerAngles.y);
        }
    }

    [Fact]
    public void AShortAccessoryNameIsShownWhole()
    {
        using (var world = new World())
        {
            world.Shop("7", "墨镜");
            // Two characters are short enough to be shown unchanged.
            Assert.Equal("墨镜", world.Get<Text>("Canvas_Other/Panel_Other/Text_Name").text);
        }
    }

    // Trying on from the right panel.
    [Fact]
    public void AMemberTriesOnFromTheRightPanel()
    {
        using (var world = new World(vip: true))
        {
            world.Shop();
            // A member's tap on a right-panel item downloads and wears it, and the loading panel
            // hides afterwards.
            world.Run("tap Canvas/Panel_Right/Content/382", "wait 0.5");
            Assert.Contains("clothbottoms382101(Clone)", world.Worn);
            Assert.False(world.Shown("Canvas/Panel_ShowLoadingMessage"));
            // Two items tapped a frame apart: each download keeps its own request.
            world.Run("tap Canvas/Panel_Right/Content/379", "tap Canvas/Panel_Right/Content/66", "wait 0.5");
            Assert.Contains("clothuppers379100(Clone)", world.Worn);
            Assert.Contains("shoeslow66105(Clone)", world.Worn);
            // The server can't be reached: the loading is hidden, and the next tap downloads the item.
            world.ServerUp(false);
            world.Run("tap Canvas/Panel_Right/Content/79", "wait 0.5");
            // Though the network stays on, the failed download gives the network tooltip.
            Assert.Equal("网络未连接，请检查网络...", world.Tooltip);
            Assert.False(world.Shown("Canvas/Panel_ShowLoadingMessage"));
            world.ServerUp(true);
            // With the server back, the same tap succeeds, so the failure left nothing stuck.
            world.Run("tap Canvas/Panel_Right/Content/79", "wait 0.5");
            Assert.Contains("bag79108(Clone)", world.Worn);
        }
    }

    [Fact]
    public void ANonMemberCannotTryOnFromTheRightPanel()
    {
        using (var world = new World())
        {
            world.Shop();
            world.Run("tap Canvas/Panel_Right/Content/382", "wait 0.5");
            // A non-member's tap gives the pay tooltip, and no lower garment is worn.
            Assert.Equal("请充值会员使用试衣功能！", world.Tooltip);
            Assert.DoesNotContain(world.Worn, n => n.StartsWith("clothbottoms"));
        }
    }

    // Undressing keeps only the base parts.
    [Fact]
    public void UndressingKeepsTheBaseParts()
    {
        using (var world = new World(vip: true))
        {
            world.Shop();
            world.Shop("379", "上衣");
            world.Run("tap Canvas/Panel_Right/Btn_Undress");
            // Hair is left out of the comparison; the upper garment just tried on is gone, and the
            // base parts remain in this order.
            Assert.Equal(new[] { "humanbody", "shoes", "bra", "XQ" }, world.Worn.Where(n => !n.StartsWith("hair")));
            // The User's c_idTocc_id is emptied as well.
            Assert.Empty(world.Get<User>("User").c_idTocc_id);
        }
    }
}
