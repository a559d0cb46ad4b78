/*
 * Each test builds a World as a member and opens the fitting room with the bare shop message. It
 * then tries commodities, either by further shop messages or by taps and slider moves on the
 * lists, collection and figure panels. Results are read back from the active children of
 * rolewoman/human, from blend-shape weights and from the texture of the body's second material.
 * Every check relies on the one-second wait that World.Shop adds after each message, and on the
 * half-second waits after taps.
 */
using UnityEngine;
using Xunit;

// The clothes matching by category, in GetUserFace (from the shop) and in Commodity_Cloth (from the lists).
public class MatchingTests
{
    [Fact]
    public void FromTheShopBottomsJoinUppersAndASuitReplacesBoth()
    {
        using (var world = new World(vip: true))
        {
            // With no arguments the message carries "null" for commodity and name, which opens the
            // fitting room with its default outfit before any try-on.
            world.Shop();
            world.Shop("379", "上衣");
            world.Shop("382", "裤子");
            // Both stay active, so trying the bottoms leaves the uppers worn.
            Assert.Contains("clothuppers379100(Clone)", world.Worn);
            Assert.Contains("clothbottoms382101(Clone)", world.Worn);
            world.Shop("64", "套装");
            Assert.Contains("clothsuit64102(Clone)", world.Worn);
            // Find returns null here, so the suit removes the uppers and bottoms from the avatar
            // instead of only deactivating them.
            Assert.Null(world.Find("rolewoman/human/clothuppers379100(Clone)"));
            Assert.Null(world.Find("rolewoman/human/clothbottoms382101(Clone)"));
        }
    }

    [Fact]
    public void FromTheShopShoesSetTheFootAndUnderwearTheBodyByItsState()
    {
        using (var world = new World(vip: true))
        {
            world.Shop();
            world.Shop("77", "中筒鞋");
            // The foot blend shape follows the shoes: 50 for commodity 77, 100 for 78 and 0 for 2.
            Assert.Equal(50, world.Shape(world.Body, "foot"));
            world.Shop("78", "高筒鞋");
            Assert.Equal(100, world.Shape(world.Body, "foot"));
            // Switching shoes removes the previous shoe model.
            Assert.Null(world.Find("rolewoman/human/shoesmiddle77106(Clone)"));
            world.Shop("2", "拖鞋");
            Assert.Equal(0, world.Shape(world.Body, "foot"));
            world.Shop("65", "内衣");
            // Underwear sets the body's second material texture by its state: 65 gives the Up
            // texture, and 67 after it gives UpDown.
            Assert.Equal("bodymallUp", world.BodyTexture);
            world.Shop("67", "内衣");
            Assert.Equal("bodymallUpDown", world.BodyTexture);
        }
    }

    [Fact]
    public void FromTheShopABagShowsTheBaseClothes()
    {
        using (var world = new World(vip: true))
        {
            world.Shop();
            world.Shop("379", "上衣");
            world.Shop("79", "包");
            Assert.Contains("bag79108(Clone)", world.Worn);
            // The plain "cloth" child is active again and the tried uppers are not, so the bag
            // puts the base clothes back on.
            Assert.Contains("cloth", world.Worn);
            Assert.DoesNotContain("clothuppers379100(Clone)", world.Worn);
        }
    }

    [Fact]
    public void FromTheCollectionAHatHidesTheHair()
    {
        using (var world = new World(vip: true))
        {
            world.Shop();
            // Opens the collection from the menu and taps item 17; the half-second waits let the
            // panel open and the hat load.
            world.Run("tap Canvas/Btn_Menu", "tap Canvas/Panel_Left/Btn_Collect", "wait 0.5", "tap Canvas/Panel_Collect/Content/17", "wait 0.5");
            Assert.Contains("hat17110(Clone)", world.Worn);
            Assert.DoesNotContain("hair6(Clone)", world.Worn);
        }
    }

    [Fact]
    public void FromTheListsShoesSetTheFootAndASuitReplacesUppers()
    {
        using (var world = new World(vip: true))
        {
            world.Shop();
            world.Run("tap Canvas/Panel_Right/Content/66", "wait 0.5");
            Assert.Contains("shoeslow66105(Clone)", world.Worn);
            // No child named exactly "shoes" stays active, so the low shoes replace the base
            // shoes, and the foot shape stays 0 for them.
            Assert.DoesNotContain("shoes", world.Worn);
            Assert.Equal(0, world.Shape(world.Body, "foot"));
            world.Run("tap Canvas/Panel_Right/Content/379", "wait 0.5");
            var uppers = world.Find("rolewoman/human/clothuppers379100(Clone)");
            // The worn uppers carry their own hips.plus blend shape, which follows the figure;
            // precision 2 compares to two decimals.
            Assert.Equal(15.38f, world.Shape(uppers.GetComponent<SkinnedMeshRenderer>(), "hips.plus"), 2);
            world.Run("tap Canvas/Panel_Right/Content/379", "wait 0.5");
            // Tapping the same list item again keeps the very same GameObject instead of loading a
            // new one.
            Assert.Same(uppers, world.Find("rolewoman/human/clothuppers379100(Clone)"));
            world.Run("tap Canvas/Btn_Menu", "tap Canvas/Panel_Left/Btn_Figure", "slider Canvas/Panel_Figure/Slider_Bottock 100");
            // Moving the bottock slider to 100 reshapes the uppers already worn, raising hips.plus
            // from 15.38 to 53.85.
            Assert.Equal(53.85f, world.Shape(uppers.GetComponent<SkinnedMeshRenderer>(), "hips.plus"), 2);
        }
    }

    [Fact]
    public void UnderwearFromTheListsSetsTheBodyByItsState()
    {
        using (var world = new World(vip: true))
        {
            world.Shop();
            // The list item's fields are overwritten before the tap, so the item in slot 382 loads
            // an underwear model with belongto 4 and state 2.
            var item = world.Get<Commodity_Cloth>("Canvas/Panel_Right/Content/382");
            item.c_model = "http://203.0.113.10/ClothModelRENDANO/clothunderwear19117/clothunderwear19117.cloth";
            item.c_id_g_id = "19117";
            item.c_belongto = 4;
            item.state = 2;
            world.Run("tap Canvas/Panel_Right/Content/382", "wait 0.5");
            Assert.Contains("clothunderwear19117(Clone)", world.Worn);
            // State 2 alone gives the Down body texture, next to the Up and UpDown of the shop
            // test.
            Assert.Equal("bodymallDown", world.BodyTexture);
        }
    }
}
