/*
 * Tests the Android bridge by driving it through Player. The first test calls every UnityCallJava
 * method and compares the log kept in AndroidActivity.Calls. The other tests feed AndroidAdCheck
 * and JavaAdCallBack strings of the form status, '#', ad key, then check the revive counts, the
 * game-over state, the layers and the saved prefs. Each test begins with Player.Start, which
 * resets statics and preferences, so no result carries over from one test to the next.
 */
using System;
using UnityEngine;
using Xunit;

public class AndroidTests
{
    [Fact]
    public void EveryBridgeCallReachesTheActivity()
    {
        Player.Start();
        // Calls is emptied after Start, so the final comparison sees only the calls made below, in
        // their order.
        AndroidActivity.Calls.Clear();
        UnityCallJava java = UnityCallJava.Instance;
        java.isAdReady("a");
        java.openAd("b");
        java.closeAd("c");
        java.useCDKey("k");
        // Here the query methods answer with defaults (0, false and null), as these asserts and
        // the ones below pin down.
        Assert.Equal(0, java.getGiftCtrlFlagUse(3));
        java.openExitGame();
        Assert.False(java.isSupportExit());
        java.openActivity();
        java.openActivityNotice();
        java.openRank();
        java.openUserAgreement();
        java.orderPay(1);
        java.orderPay(2, "u");
        java.orderPay(3, 6, "v");
        Assert.False(java.isMoreGameBtn());
        java.openMoreGame();
        java.TJCustomEvent("e");
        java.TJCustomEvent("e", "l");
        java.ShockPhone();
        java.OnIconClicked(4);
        Assert.Null(java.GetIconURL(5));
        Assert.Equal(0, java.GetIconCount());
        // Each entry is the method name with its arguments inside brackets, joined by ", ". So
        // orderPay(3, 6, "v") logs as "orderPay(3, 6, v)". The list must match the calls above one
        // for one and in order.
        Assert.Equal(new[] { "isAdReady(a)", "openAd(b)", "closeAd(c)", "useCDKey(k)", "getGiftCtrlFlagUse(3)", "openExitGame()", "isSupportExit()",
            "openActivity()", "openActivityNotice()", "openRank()", "openUserAgreement()", "orderPay(1)", "orderPay(2, u)", "orderPay(3, 6, v)",
            "isMoreGameBtn()", "openMoreGame()", "TJCustomEvent(e)", "TJCustomEvent(e, l)", "ShockPhone()", "OnIconClicked(4)", "GetIconURL(5)", "GetIconCount()" },
            AndroidActivity.Calls);
    }

    [Fact]
    public void LevelReviveByVideoGoesOnAndPassingEndsTheRun()
    {
        Player.Start();
        Player.Click("StartBtnLevel");
        // The over state is set by hand so the revive path has something to undo.
        GameData.Instance.m_isGameOver = true;
        // Status 1 before '#' means the video is ready. The bridge opens that ad, ReviveCount in
        // prefs and the controller's count both become 1, the game goes on and ReviveLayer is
        // hidden.
        Player.Java("AndroidAdCheck", "1#level_fail_mfzs");
        Assert.Contains("openAd(level_fail_mfzs)", AndroidActivity.Calls);
        Assert.Equal(1, PlayerPrefs.GetInt("ReviveCount", 0));
        Assert.Equal(1, GameControll.Instance.m_reviveCount);
        Assert.False(GameData.Instance.m_isGameOver);
        Assert.Equal(0, Player.Alpha("ReviveLayer"));

        // Status 0 on the callback ends the run: the game is over again, StartLayer is back at
        // alpha 1 and IconPush is active.
        Player.Java("JavaAdCallBack", "0#level_fail_mfzs");
        Assert.True(GameData.Instance.m_isGameOver);
        Assert.Equal(1, Player.Alpha("StartLayer"));
        Assert.NotNull(Player.Find("IconPush"));
    }

    [Fact]
    public void EndlessReviveByVideoGoesOnAndPassingSavesTheBestStage()
    {
        Player.Start();
        Player.Click("StartBtnEndless");
        // Endless mode keeps its own revive count on EndlessGameCtrl and shows EndlessReviveLayer
        // instead.
        Player.Java("AndroidAdCheck", "1#level_fail_mfzs");
        Assert.Equal(1, EndlessGameCtrl.Instance.m_reviveCount);
        Assert.False(GameData.Instance.m_isGameOver);
        Assert.NotNull(Player.Find("EndlessReviveLayer"));

        // The best stage is set just before the failing callback, so a saved 9 can only come from
        // that callback.
        GameData.Instance.m_maxStage = 9;
        Player.Java("JavaAdCallBack", "0#level_fail_mfzs");
        Assert.Equal(9, PlayerPrefs.GetInt("MaxStage", 0));
        Assert.True(GameData.Instance.m_isShowStartLayer);
        Assert.Equal(1, Player.Alpha("StartLayer"));
    }

    [Fact]
    public void AdsNotReadyOrFailedTakeTheFallbackPath()
    {
        Player.Start();
        Player.Click("StartBtnLevel");
        // A status of 0 on the check (no video ready) ends a level run at once and returns to
        // StartLayer.
        Player.Java("AndroidAdCheck", "0#level_fail_mfzs");
        Assert.True(GameData.Instance.m_isGameOver);
        Assert.Equal(1, Player.Alpha("StartLayer"));

        Player.Click("StartBtnEndless");
        GameData.Instance.m_maxStage = 4;
        // The same not-ready answer in endless mode saves m_maxStage (4) and leaves ReviveCount at
        // 0, since no revive took place.
        Player.Java("AndroidAdCheck", "0#level_fail_mfzs");
        Assert.Equal(4, PlayerPrefs.GetInt("MaxStage", 0));
        Assert.NotNull(Player.Find("StartLayer"));
        Assert.Equal(0, PlayerPrefs.GetInt("ReviveCount", 0));

        Player.Click("SkinBtn");
        Player.Toggle("otherToggle");
        Player.Click("skinImg8/item");
        Player.Click("buyBtn");
        // Skin 8 costs 100 against 50 gold, so buyBtn opened the PopLayer. A not-ready home_mfzs
        // check then hides videoBtn and moves popPlayBtn from (12, 16) to (135, 16).
        Player.Java("AndroidAdCheck", "0#home_mfzs");
        Assert.Null(Player.Find("videoBtn"));
        Assert.Equal(new Vector2(135, 16), Player.Find("popPlayBtn").GetComponent<RectTransform>().anchoredPosition);
        // A failed home_mfzs callback pays nothing, so gold stays at its starting 50.
        Player.Java("JavaAdCallBack", "0#home_mfzs");
        Assert.Equal(50, Player.Gold);

        // Without a '#' the argument splits into a single part, and both handlers throw
        // IndexOutOfRangeException when they read the key.
        Assert.Throws<IndexOutOfRangeException>(() => UnityCallJava.Instance.JavaAdCallBack("1"));
        Assert.Throws<IndexOutOfRangeException>(() => UnityCallJava.Instance.AndroidAdCheck("1"));
    }
}
