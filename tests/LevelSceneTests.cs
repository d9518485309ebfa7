using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelSceneTests : SceneTest
{
    [Fact]
    public void GoldShowsAtStartAndOnChangeAndAddOpensGoldShop()
    {
        DataManager.ChangeGoldCount(7);
        Gold gold = Host.Scene<Gold>(3);
        Host.Run(0.02f);
        Assert.Equal("7", gold.goldText.text);
        DataManager.ChangeGoldCount(5);
        Assert.Equal("12", gold.goldText.text);
        gold.ButtonAdd();
        Assert.Equal("GoldShop", Top());
    }
}
