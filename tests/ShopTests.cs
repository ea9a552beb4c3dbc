/*
 * Walks the skin shop: the tab lists and their marks, the unlock layer for buying, using and
 * playing, the progress text for each unlock type, the red dot on SkinBtn, and the PopLayer that
 * opens when gold runs short. OpenSkin reaches a skin by opening the shop, switching tab and
 * clicking its item. ShowUnlockLayer instead sets the id and opens the layer directly, so the item
 * need not be on the tab that is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    private static void OpenSkin(string tab, int skinID)
    {
        Player.Click("SkinBtn");
        Player.Toggle(tab);
        Player.Click("skinImg" + skinID + "/item");
    }

    /// <summary>Opens the unlock layer on a skin, as a click on its item does, and checks its progress text.</summary>
    private static void ShowUnlockLayer(int skinID, string task)
    {
        // Only the id is set here. The caller must already have set m_curSkin, as the progress
        // test does with skinImg0.
        SkinManger.Instance.m_curSkinID = skinID;
        SkinManger.Instance.SetUnlockLayerActive(true);
        Player.Frame();
        Assert.Equal(task, Player.Text("skinTask"));
    }

    /// <summary>
    /// GameObject.Find returns only active objects, so this is true only when the object exists and
    /// is active.
    /// </summary>
    private static bool Active(string path) { return Player.Find(path) != null; }

    [Fact]
    public void SkinShopListsEachTabWithItsMarks()
    {
        Player.Start();
        // Skin 2 is opened through its pref before the shop is drawn, so it shows without a lock.
        PlayerPrefs.SetString("UnlockStatus2", "open");
        Player.Click("SkinBtn");
        Assert.Equal(1, Player.Alpha("SkinLayer"));
        Assert.Equal("skin1", Player.Find("levelContent/skinImg1/item").GetComponent<Image>().sprite.name);
        // Skin 0 has no lock and a fully opaque mark. Skin 1 is locked, with its mark and new
        // badge both transparent.
        Assert.False(Active("skinImg0/item/lock"));
        Assert.True(Active("skinImg1/item/lock"));
        Assert.False(Active("skinImg2/item/lock"));
        Assert.Equal(255f, Player.Find("skinImg0/item/mark").GetComponent<Image>().color.a);
        Assert.Equal(0f, Player.Find("skinImg1/item/mark").GetComponent<Image>().color.a);
        Assert.Equal(0f, Player.Find("skinImg1/item/new").GetComponent<Image>().color.a);

        Player.Toggle("achievementToggle");
        Assert.False(Active("levelContent"));
        // Switching tab hides the previous content and points the scroll view at the new one.
        Assert.Equal(Player.Find("achievementContent").transform, Player.Find("SkinScrollView").GetComponent<ScrollRect>().content);
        Assert.Equal(4, Player.Find("achievementContent").transform.childCount);
        Player.Toggle("otherToggle");
        Assert.False(Active("achievementContent"));
        Assert.True(Active("otherContent/skinImg7") && Active("otherContent/skinImg8"));

        Player.Click("skinCloseBtn");
        Assert.Equal(0, Player.Alpha("SkinLayer"));
    }

    [Fact]
    public void UnlockLayerBuysUsesAndPlays()
    {
        Player.Start();
        OpenSkin("passLevelToggle", 1);
        // The name, the condition text and the 0/5 progress all come from skin 1's row, whose
        // condition is 5.
        Assert.Equal("火焰球", Player.Text("skinName"));
        Assert.Equal("通过5关解锁", Player.Text("skinText"));
        Assert.Equal("0/5", Player.Text("skinTask"));
        // A copy of the skin's image is placed under the layer as a preview.
        Assert.NotNull(Player.Find("UnlockLayer/skinImgParent/skinImg1"));
        // Play closes both the unlock layer and the shop.
        Player.Click("playBtn");
        Assert.Equal(0, Player.Alpha("SkinLayer"));
        Assert.Null(Player.Find("UnlockLayer"));

        OpenSkin("otherToggle", 7);
        Assert.Equal("30", Player.Text("buyBtn/sprite/price"));
        // Skin 7 costs 30, so 50 - 30 = 20 is left, the skin opens and it is flagged new.
        Player.Click("buyBtn");
        Assert.Equal(20, Player.Gold);
        Assert.Equal("open", PlayerPrefs.GetString("UnlockStatus7", ""));
        Assert.Equal("true", PlayerPrefs.GetString("NewItem7", ""));
        Assert.Equal(255f, Player.Find("skinImg7/item/new").GetComponent<Image>().color.a);
        Assert.Equal("已拥有", Player.Text("skinTask"));
        Assert.Null(Player.Find("buyBtn"));
        // Using the skin saves it as current, clears its new flag, swaps the ball and returns to
        // StartLayer.
        Player.Click("useBtn");
        Assert.Equal(7, PlayerPrefs.GetInt("CurSkinID", 0));
        Assert.Equal("false", PlayerPrefs.GetString("NewItem7", ""));
        Assert.NotNull(Player.Find("ball7(Clone)/Egg"));
        Assert.Null(Player.Find("UnlockLayer"));
        Assert.Equal(1, Player.Alpha("StartLayer"));
    }

    [Fact]
    public void BuyingWithoutEnoughGoldOpensThePopLayerAndTheSkinStaysLocked()
    {
        Player.Start();
        OpenSkin("otherToggle", 8);
        // Skin 8 costs 100 against 50 gold, so nothing is spent and the PopLayer opens instead.
        Player.Click("buyBtn");
        Assert.NotNull(Player.Find("PopLayer"));
        Assert.Equal(50, Player.Gold);
        Assert.Equal("close", PlayerPrefs.GetString("UnlockStatus8", "close"));
        Assert.NotNull(Player.Find("buyBtn"));
    }

    [Fact]
    public void UnlockLayerShowsTheProgressOfEachUnlockType()
    {
        Player.Start();
        PlayerPrefs.SetInt("GameLevel", 3);
        PlayerPrefs.SetInt("GameCount", 4);
        PlayerPrefs.SetInt("MaxStage", 2);
        PlayerPrefs.SetInt("HightestScoreEndless", 50);
        PlayerPrefs.SetInt("GetSatrCount", 6);
        // These are the expected texts per skin id with the prefs above. Skins 1 and 2 show
        // GameLevel minus one (3 gives 2/5 and 2/10), skin 3 shows GameCount, skin 4 MaxStage,
        // skin 5 HightestScoreEndless and skin 6 GetSatrCount. Skin 0 shows the owned text and
        // skin 7 the not-owned text.
        string[] expected = { "已拥有", "2/5", "2/10", "4/10", "2/5", "50/100", "6/20", "未拥有" };
        Player.Click("SkinBtn");
        // Gives the layer a current item, since ShowUnlockLayer never clicks one.
        SkinManger.Instance.m_curSkin = Player.Find("skinImg0");
        for (int id = 0; id < expected.Length; id++)
        {
            ShowUnlockLayer(id, expected[id]);
            // playBtn shows only for ids 1 to 6, the skins with a progress goal.
            Assert.Equal(id > 0 && id < 7, Active("playBtn"));
            Player.Click("unlockCloseBtn");
        }
        PlayerPrefs.SetInt("GameLevel", 6);
        // GameLevel 6 gives 5 of 5, so the goal is met: the text turns green and the task mark
        // shows.
        ShowUnlockLayer(1, "5/5");
        Assert.Equal(Color.green, Player.Find("skinTask").GetComponent<Text>().color);
        Assert.True(Active("taskMark"));

        // Left the way the play buttons leave it, the layer shows the next skin's unmet progress plainly.
        SkinManger.Instance.SetUnlockLayerActive(false);
        // Skin 2 reads the same GameLevel as skin 1, so 6 gives 5 of 10, which is below its goal.
        ShowUnlockLayer(2, "5/10");
        Assert.Equal(Color.black, Player.Find("skinTask").GetComponent<Text>().color);
        Assert.False(Active("taskMark"));
    }

    [Fact]
    public void ProgressUnlocksASkinMarksItNewOnceAndTheRedDotShowsUntilItIsUsed()
    {
        Player.Start();
        Assert.False(Active("SkinBtn/tips"));
        // Nine games is one short of skin 3's goal of 10, so the skin stays closed and no red dot
        // shows.
        GameData.Instance.AddGameCount(9);
        Player.Frame();
        Assert.Equal("close", PlayerPrefs.GetString("UnlockStatus3", "close"));
        Assert.False(Active("SkinBtn/tips"));

        GameData.Instance.AddGameCount(1);
        // The tenth game opens skin 3 and flags it new, and the red dot is checked after two
        // frames.
        Player.Frame(2);
        Assert.Equal("open", PlayerPrefs.GetString("UnlockStatus3", ""));
        Assert.Equal("true", PlayerPrefs.GetString("NewItem3", ""));
        Assert.True(Active("SkinBtn/tips"));

        OpenSkin("achievementToggle", 3);
        // Using the new skin clears its flag. With no other new item, the red dot goes away.
        Player.Click("useBtn");
        Player.Frame(2);
        Assert.Equal("false", PlayerPrefs.GetString("NewItem3", ""));
        Assert.False(Active("SkinBtn/tips"));
        Assert.NotNull(Player.Find("ball3(Clone)"));
    }

    [Fact]
    public void PopLayerVideoGivesGoldAndCloseAndPlayLeave()
    {
        Player.Start();
        OpenSkin("otherToggle", 8);
        Player.Click("buyBtn");
        Assert.True(Active("videoBtn"));
        // With a video ready, videoBtn shows and popPlayBtn sits at (12, 16).
        Assert.Equal(new Vector2(12, 16), Player.Find("popPlayBtn").GetComponent<RectTransform>().anchoredPosition);
        // The video adds 20 gold (50 to 70) and closes the PopLayer.
        Player.Click("videoBtn");
        Assert.Null(Player.Find("PopLayer"));
        Assert.Equal(70, Player.Gold);

        // At 70 gold the player is still short of 100, so buyBtn opens the PopLayer again.
        Player.Click("buyBtn");
        Player.Click("bg/closeBtn");
        Assert.Null(Player.Find("PopLayer"));

        Player.Click("buyBtn");
        // Play from the PopLayer leaves the whole shop: the pop, unlock and skin layers all close.
        Player.Click("popPlayBtn");
        Assert.Null(Player.Find("PopLayer"));
        Assert.Null(Player.Find("UnlockLayer"));
        Assert.Equal(0, Player.Alpha("SkinLayer"));
    }
}
