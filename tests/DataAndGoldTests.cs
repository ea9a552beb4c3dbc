/*
 * Checks GameData's four tables, GoldManager's balance rules and the saved stats. Each test starts
 * from Player.Start, so preferences begin empty and gold reads as its default of 50.
 */
using UnityEngine;
using Xunit;

public class DataAndGoldTests
{
    [Fact]
    public void GameDataReadsTheFourTablesWhenItWakes()
    {
        Player.Start();
        GameData data = GameData.Instance;
        Assert.Equal(3, data.m_dataLD.Length);
        Assert.Equal(2, data.m_dataID.Length);
        Assert.Equal(3, data.m_dataED.Length);
        Assert.Equal(9, data.m_dataSD.Length);
        // Index 8 holds SkinID 8, so ids line up with positions in the table. This skin is bought
        // for 100 and has an unlock condition of 0.
        XmlReader.SkinData skin = data.m_dataSD[8];
        Assert.Equal(8, skin.SkinID);
        Assert.Equal("黄金球", skin.SkinName);
        Assert.Equal("花费100金币购买", skin.Description);
        Assert.Equal("Other", skin.SkinType);
        Assert.Equal("Diamond", skin.UnlockType);
        Assert.Equal(0, skin.UnlockConditions);
        Assert.Equal(100, skin.Price);
        // Skin 1 needs 5, the figure the unlock layer shows as 0/5.
        Assert.Equal(5, data.m_dataSD[1].UnlockConditions);
    }

    [Fact]
    public void GoldStartsAt50AndSpendingNeedsEnough()
    {
        Player.Start();
        GoldManager gold = GoldManager.Instance;
        Assert.Equal(50, gold.GetGold());
        gold.DecreaseGold(20);
        Assert.Equal(30, gold.GetGold());
        // Spending more than the balance (31 against 30) is refused and leaves it unchanged.
        // Spending exactly the balance brings it to 0.
        gold.DecreaseGold(31);
        Assert.Equal(30, gold.GetGold());
        gold.DecreaseGold(30);
        Assert.Equal(0, gold.GetGold());
        gold.AddGold(7);
        // 0 + 7 = 7, then SetGold writes 7 + 1 = 8.
        gold.SetGold(gold.GetGold() + 1);
        Assert.Equal(8, gold.GetGold());
    }

    [Fact]
    public void StatsCountGamesStarsAndTheBestStageAndTheBallWearsTheEquippedSkin()
    {
        Player.Start();
        GameData data = GameData.Instance;
        data.AddGameCount(2);
        data.AddGameCount(2);
        data.AddGetStarCount(3);
        // The counts add up across calls: 2 + 2 = 4 games.
        Assert.Equal(4, PlayerPrefs.GetInt("GameCount", 0));
        Assert.Equal(3, PlayerPrefs.GetInt("GetSatrCount", 0));

        data.m_maxStage = 5;
        data.SaveMaxStage();
        data.m_maxStage = 3;
        // Saving a lower stage does not overwrite the stored 5, and each save resets m_maxStage to
        // 0.
        data.SaveMaxStage();
        Assert.Equal(5, PlayerPrefs.GetInt("MaxStage", 0));
        Assert.Equal(0, data.m_maxStage);

        Assert.NotNull(Player.Find("ball0(Clone)/Egg"));
        PlayerPrefs.SetInt("CurSkinID", 2);
        // Reloading MainScene with CurSkinID set to 2 swaps the spawned ball from ball0 to ball2.
        UnityEngine.SceneManagement.SceneManager.LoadScene("MainScene");
        Player.Frame();
        Assert.NotNull(Player.Find("ball2(Clone)/Egg"));
        Assert.Null(Player.Find("ball0(Clone)"));
    }
}
