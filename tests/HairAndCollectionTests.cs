/*
 * Exercise the left panel's hair list and the collection panel by driving the scene through
 * World's scripted commands. Both lists are built once and kept: a test keeps a reference to an
 * item and checks later whether it is still alive (a destroyed Unity object compares false), which
 * tells a reused list from a rebuilt one. Opening a list needs the network, trying on a new hair
 * needs a member, and saving the hair needs the shop to have been opened.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HairAndCollectionTests
{
    // The hair list, a member's new hair and its save.
    [Fact]
    public void AMemberChangesAndSavesTheHair()
    {
        using (var world = new World(vip: true))
        {
            world.Shop();
            // The wait lets the hair list download before it is read.
            world.Run("tap Canvas/Btn_Menu", "tap Canvas/Panel_Left/Btn_Hair", "wait 0.5");
            Assert.True(world.Shown("Canvas/Panel_Dressing/HairScrollView"));
            Assert.True(world.Shown("Canvas/Btn_SaveModel"));
            var items = world.Find("Canvas/Panel_Dressing/HairScrollView/Content").transform.Cast<Transform>().ToList();
            // The list holds hairs 6, 7 and 8, each named by its id and shown with its picture.
            Assert.Equal(new[] { "6", "7", "8" }, items.Select(t => t.name));
            Assert.NotNull(items[1].GetComponent<Image>().sprite);
            world.Run("tap Canvas/Panel_Dressing/HairScrollView/Content/7", "wait 0.5");
            Assert.Contains("hair7(Clone)", world.Worn);
            // The new hair replaces the old: hair6 is destroyed, and the User's h_id becomes 7.
            Assert.Null(world.Find("rolewoman/human/hair6(Clone)"));
            Assert.Equal(7, world.Get<User>("User").h_id);
            world.Run("tap Canvas/Btn_SaveModel", "wait 0.2");
            Assert.Equal("发型保存成功", world.SaveTooltip);
            // After a successful save, the save button is hidden again.
            Assert.False(world.Shown("Canvas/Btn_SaveModel"));
            // Reopening the shop brings hair 7 back, so the save was stored.
            world.Shop();
            Assert.Contains("hair7(Clone)", world.Worn);
        }
    }

    [Fact]
    public void TheHairListIsLoadedOnceAndTheButtonsToggle()
    {
        using (var world = new World())
        {
            world.Shop();
            world.Run("tap Canvas/Btn_Menu", "tap Canvas/Panel_Left/Btn_Hair", "wait 0.5");
            var first = world.Find("Canvas/Panel_Dressing/HairScrollView/Content/6");
            // Btn_Hair toggles the list: this tap closes it, and Btn_HairView opens it again along
            // with the save button.
            world.Run("tap Canvas/Panel_Left/Btn_Hair");
            Assert.False(world.Shown("Canvas/Panel_Dressing/HairScrollView"));
            world.Run("tap Canvas/Btn_HairView");
            Assert.True(world.Shown("Canvas/Panel_Dressing/HairScrollView"));
            Assert.True(world.Shown("Canvas/Btn_SaveModel"));
            // Closing and reopening still gives three items, and the first is the same live
            // object, so the list was not built again.
            world.Run("tap Canvas/Panel_Left/Btn_Hair", "tap Canvas/Panel_Left/Btn_Hair", "wait 0.5");
            Assert.Equal(3, world.Find("Canvas/Panel_Dressing/HairScrollView/Content").transform.childCount);
            Assert.True(first);
        }
    }

    [Fact]
    public void ANonMemberKeepsTheHairAndNoNetworkKeepsThePanelShut()
    {
        using (var world = new World())
        {
            world.Shop();
            // A non-member's tap gives the pay tooltip and keeps hair 6.
            world.Run("tap Canvas/Btn_Menu", "tap Canvas/Panel_Left/Btn_Hair", "wait 0.5", "tap Canvas/Panel_Dressing/HairScrollView/Content/7", "wait 0.5");
            Assert.Equal("请充值会员使用试发功能！", world.Tooltip);
            Assert.Contains("hair6(Clone)", world.Worn);
            // The first tap closes the list; reopening it with the network off gives the network
            // tooltip and keeps the list shut.
            world.Run("tap Canvas/Panel_Left/Btn_Hair", "network off", "tap Canvas/Panel_Left/Btn_Hair");
            Assert.Equal("网络未连接，请检查网络...", world.Tooltip);
            Assert.False(world.Shown("Canvas/Panel_Dressing/HairScrollView"));
        }
    }

    [Fact]
    public void SavingTheHairBeforeTheShopOpensFails()
    {
        using (var world = new World())
        {
            // The server can't be reached: the list and the save fail, and the next opening loads the list.
            world.ServerUp(false);
            // No Shop runs in this test, so the save has no opened user to save for.
            world.Run("tap Canvas/Btn_Menu", "tap Canvas/Panel_Left/Btn_Hair", "wait 0.5", "tap Canvas/Btn_SaveModel", "wait 0.2");
            Assert.Equal("网络未连接，请检查网络...", world.Tooltip);
            Assert.Equal("发型保存失败", world.SaveTooltip);
            world.ServerUp(true);
            // Two taps, close and then reopen; this opening downloads all three items.
            world.Run("tap Canvas/Panel_Left/Btn_Hair", "tap Canvas/Panel_Left/Btn_Hair", "wait 0.5");
            Assert.Equal(3, world.Find("Canvas/Panel_Dressing/HairScrollView/Content").transform.childCount);
            // Even with the server back and after the wait, the save still fails without an opened
            // shop, and the save button is hidden after the failure too.
            world.Run("wait 2", "tap Canvas/Btn_SaveModel", "wait 0.2");
            Assert.Equal("发型保存失败", world.SaveTooltip);
            Assert.False(world.Shown("Canvas/Btn_SaveModel"));
        }
    }

    // The collection, loaded again only after a new shop message; its items try on as the right panel's do.
    [Fact]
    public void TheCollectionIsLoadedOnceAShopMessage()
    {
        using (var world = new World())
        {
            world.Shop();
            // Without the network the list fails, and the next opening loads it.
            world.Run("network off", "tap Canvas/Btn_Menu", "tap Canvas/Panel_Left/Btn_Collect", "wait 0.5");
            Assert.Equal("网络未连接，请检查网络...", world.Tooltip);
            // Two taps again: close, then reopen with the network on.
            world.Run("network on", "tap Canvas/Panel_Left/Btn_Collect", "tap Canvas/Panel_Left/Btn_Collect", "wait 0.5");
            var items = world.Find("Canvas/Panel_Collect/Content").transform.Cast<Transform>().ToList();
            // The collection holds 382 and 17, each named by commodity id; the first keeps its
            // full id and part number 2 and has its picture.
            Assert.Equal(new[] { "382", "17" }, items.Select(t => t.name));
            var item = items[0].GetComponent<Commodity_Cloth>();
            Assert.Equal(("382101", 2), (item.c_id_g_id, item.c_belongto));
            Assert.NotNull(items[0].GetComponent<Image>().sprite);
            // Closing and reopening keeps the same items: the first is still a live object.
            world.Run("tap Canvas/Panel_Left/Btn_Collect", "tap Canvas/Panel_Left/Btn_Collect", "wait 0.5");
            Assert.True(items[0].gameObject);
            // A new shop message makes the next opening rebuild the list: the old first item is
            // destroyed, and two new items take the old ones' place.
            world.Shop();
            world.Run("tap Canvas/Panel_Left/Btn_Collect", "tap Canvas/Panel_Left/Btn_Collect", "wait 0.5");
            Assert.False(items[0].gameObject);
            Assert.Equal(2, world.Find("Canvas/Panel_Collect/Content").transform.childCount);
        }
    }
}
