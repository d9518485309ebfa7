using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelSceneTests : SceneTest
{
    // The farm scene: animal prefabs with a hidden feed, a "Farm" for the animals; Start played.
    FeedController Farm()
    {
        FeedController farm = Host.Scene<FeedController>(7, null, ("animalSprite", 14), ("foodSprite", 14));
        new GameObject("Farm").transform.SetParent(farm.transform);
        foreach (GameObject prefab in farm.animalPrefab)
        {
            GameObject feed = new GameObject("feedGo");
            feed.transform.SetParent(prefab.transform);
            feed.SetActive(false);
            prefab.AddComponent<Animal>().feedGo = feed;
        }
        Host.Run(0.02f);
        return farm;
    }

    static Animal[] Animals(FeedController farm)
    {
        return farm.transform.FindChild("Farm").GetComponentsInChildren<Animal>();
    }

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
        GameObject.Destroy(gold.gameObject);
        DataManager.ChangeGoldCount(1);
        Assert.Equal("12", gold.goldText.text);
    }

    [Fact]
    public void SilverShowsAtStartAndOnChangeAndAddOpensGoldShop()
    {
        DataManager.ChangeSliverCount(40);
        Sliver sliver = Host.Scene<Sliver>(3);
        Host.Run(0.02f);
        Assert.Equal("40", sliver.sliverText.text);
        DataManager.ChangeSliverCount(-15);
        Assert.Equal("25", sliver.sliverText.text);
        sliver.ButtonAdd();
        Assert.Equal("GoldShop", Top());
        GameObject.Destroy(sliver.gameObject);
        DataManager.ChangeSliverCount(1);
        Assert.Equal("25", sliver.sliverText.text);
    }

    [Fact]
    public void MapPageNumbersHidesLocksAndLightsTheHighestOpenLevel()
    {
        Unlock(128);
        MapSliced map = Host.Scene<MapSliced>(3);
        map.index = 2;
        map.buttonCount = 41;
        new GameObject("effect").transform.SetParent(map.light.transform);
        LevelButton[] buttons = new LevelButton[3];
        for (int i = 0; i < 3; i++)
        {
            buttons[i] = Host.Scene<LevelButton>(1);
            buttons[i].transform.SetParent(map.transform);
            buttons[i].transform.localPosition = new Vector3(100 * (i + 1), 0);
        }
        map.gameObject.SetActive(false);
        map.gameObject.SetActive(true);
        Assert.Equal(new[] { "128", "129", "130" }, Array.ConvertAll(buttons, b => b.levelText.text));
        Assert.False(buttons[0].lockGo.activeSelf);
        Assert.True(buttons[1].lockGo.activeSelf);
        Assert.False(buttons[2].gameObject.activeSelf);
        Assert.Same(buttons[0].transform, map.light.transform.parent);
        Host.Run(2);
        Assert.Equal(100, map.light.transform.position.x, 3);
        Assert.True(map.light.transform.GetChild(0).gameObject.activeSelf);
        map.ChangeButton(-1);
        Assert.Equal("87", buttons[2].levelText.text);
        Assert.True(buttons[2].gameObject.activeSelf);
        Assert.False(map.light.activeSelf);
    }

    [Fact]
    public void LevelBoxClosedUntilReachedThenItsPanelGrantsAnimalsAndOpensIt()
    {
        PanelBoxBonus boxPanel = Panel<PanelBoxBonus>("BoxBonus");
        LevelBox box = Host.Scene<LevelBox>(2);
        box.index = 5;
        box.bonus = new[] { 2, 3 };
        Assert.False(box.ShowBox());
        Assert.Same(box.sprite[0], box.image.sprite);
        Unlock(6);
        Assert.True(box.ShowBox());
        Assert.Same(box.sprite[0], box.image.sprite);
        panels.EnterPanel(PanelType.BoxBonus);
        boxPanel.Open();
        Assert.Null(Top());
        Assert.Equal(new[] { 2, 3 }, FeedController.bonus);
        Assert.Same(box.sprite[1], box.image.sprite);
        Assert.False(box.ShowBox());
        Assert.Same(box.sprite[1], box.image.sprite);
        // a box whose scene is gone is left as it was
        Unlock(7);
        box.index = 6;
        box.ShowBox();
        GameObject.Destroy(box.gameObject);
        panels.EnterPanel(PanelType.BoxBonus);
        boxPanel.Open();
        Assert.Same(box.sprite[0], box.image.sprite);
    }

    [Fact]
    public void FarmMenusColourTheTabShowPricesAndLockByLevelsPassed()
    {
        Unlock(20);
        FeedController farm = Farm();
        Assert.True(farm.menuSlot[1].activeSelf);
        Assert.False(farm.menuSlot[0].activeSelf);
        Assert.Equal(0.7f, farm.buttonImage[0].color.r);
        Assert.Equal("55", farm.foodPrice[1].text);
        Assert.Same(farm.foodSprite[5], farm.foodImage[2].sprite);
        Assert.True(farm.foodLock[2].activeSelf);
        Assert.False(farm.foodPriceGo[2].activeSelf);
        farm.AnimalButton();
        Assert.True(farm.menuSlot[0].activeSelf);
        Assert.Equal(1f, farm.buttonText[0].color.r);
        Assert.Equal(0.7f, farm.buttonText[1].color.r);
        Assert.Equal("12", farm.animalPrice[1].text);
        Assert.Same(farm.animalSprite[2], farm.animalImage[1].sprite);
        Assert.True(farm.animalLock[2].activeSelf);
        Assert.False(farm.animalPriceGo[2].activeSelf);
        farm.FoodButton();
        Assert.True(farm.menuSlot[1].activeSelf);
        Assert.Equal(0.7f, farm.buttonText[0].color.r);
    }

    [Fact]
    public void AnimalPanelBuysAndSellsAnimalsForGoldAndABoughtAnimalWanders()
    {
        PanelAnimal panel = Panel<PanelAnimal>("Animal", 7);
        DataManager.ChangeGoldCount(20);
        Unlock(20);
        FeedController farm = Farm();
        farm.ShowAnimalPanel(1);
        panel.Buy();
        Assert.Equal(8, DataManager.GetGoldCount());
        Assert.Equal("x1", panel.animalCountText.text);
        Assert.Single(Animals(farm));
        Vector3 bought = Animals(farm)[0].transform.localPosition;
        Host.Run(1f);
        Assert.NotEqual(bought, Animals(farm)[0].transform.localPosition);
        panel.Buy();
        Assert.Equal("GoldShop", Top());
        Assert.Equal(8, DataManager.GetGoldCount());
        panels.ExitPanel();
        panel.Sell();
        Assert.Equal(12, DataManager.GetGoldCount());
        Assert.Equal("x0", panel.animalCountText.text);
        Assert.Empty(Animals(farm));
        panel.Sell();
        Assert.Equal(12, DataManager.GetGoldCount());
    }

    [Fact]
    public void AnimalPanelShowsImageCountProducingAndPrices()
    {
        PanelAnimal panel = Panel<PanelAnimal>("Animal", 7);
        DataManager.ChangeAniCount(1, 2);
        Unlock(20);
        Farm().ShowAnimalPanel(1);
        Assert.Equal("Animal", Top());
        Assert.Same(panel.animalSprite[1], panel.animalImage.sprite);
        Assert.Equal("x2", panel.animalCountText.text);
        Assert.Equal("175/2.5H", panel.producingText.text);
        Assert.Equal("12", panel.buyPrice.text);
        Assert.Equal("4", panel.sellPrice.text);
    }

    [Fact]
    public void FeedingAHungryAnimalCostsSilverBorrowingGold()
    {
        DataManager.ChangeAniCount(0, 1);
        DataManager.ChangeGoldCount(1);
        FeedController farm = Farm();
        Animal animal = Animals(farm)[0];
        farm.BuyFood(0);
        Assert.Equal(0, DataManager.GetGoldCount());
        Assert.Equal(950, DataManager.GetSliverCount());
        Assert.True(animal.feedGo.activeSelf);
        Host.Run(2);
        Assert.False(animal.feedGo.activeSelf);
        farm.BuyFood(0);
        Assert.Equal(950, DataManager.GetSliverCount());
    }

    [Fact]
    public void CollectButtonShowsWhenAnAnimalIsDoneAndCollectAddsSilver()
    {
        DataManager.ChangeAniCount(2, 1);
        DataManager.SetAnimalHungry(2, 1, false);
        DataManager.ResetAnimalTime(2, DateTime.Now.AddHours(-3));
        FeedController farm = Farm();
        Assert.True(farm.collectButton.activeSelf);
        farm.Collect();
        Assert.Equal(300, DataManager.GetSliverCount());
        Host.Run(1);
        Assert.False(farm.collectButton.activeSelf);
    }

    [Fact]
    public void BonusAnimalsJoinTheFarm()
    {
        FeedController.bonus.AddRange(new[] { 2, 2, 1 });
        FeedController farm = Farm();
        Assert.Equal(2, DataManager.GetAniCount(1));
        Assert.Equal(1, DataManager.GetAniCount(0));
        Assert.Equal(3, Animals(farm).Length);
        Assert.Empty(FeedController.bonus);
        FeedController.bonus.Add(3);
        farm.gameObject.SetActive(false);
        farm.gameObject.SetActive(true);
        Assert.Equal(4, Animals(farm).Length);
    }

    [Fact]
    public void FullFarmOpensFarmCapacityForBonusAndBuy()
    {
        Panel<PanelBase>("FarmCapacity");
        PlayerPrefs.SetInt("FarmCapacity", 1);
        DataManager.ChangeAniCount(0, 1);
        DataManager.ChangeGoldCount(100);
        FeedController.bonus.Add(1);
        FeedController farm = Farm();
        Assert.Equal("FarmCapacity", Top());
        Assert.Equal(1, DataManager.GetAnimalAllCount());
        Assert.Single(FeedController.bonus);
        panels.ExitPanel();
        farm.BuyAnimal(0);
        Assert.Equal("FarmCapacity", Top());
        Assert.Equal(100, DataManager.GetGoldCount());
        Assert.Single(Animals(farm));
    }

    [Fact]
    public void SilverTakesGoldAt1000To1AndFoodWantsEnoughOfBoth()
    {
        DataManager.ChangeGoldCount(5);
        DataManager.ChangeSliverCount(100);
        DataManager.ChangeSliverCount(-2100);
        Assert.Equal(3, DataManager.GetGoldCount());
        Assert.Equal(0, DataManager.GetSliverCount());
        DataManager.ChangeSliverCount(-1);
        Assert.Equal(2, DataManager.GetGoldCount());
        Assert.Equal(999, DataManager.GetSliverCount());
        DataManager.ChangeGoldCount(-2);
        DataManager.ChangeSliverCount(-950);
        DataManager.ChangeAniCount(0, 1);
        Farm().BuyFood(0);
        Assert.Equal("GoldShop", Top());
        Assert.Equal(49, DataManager.GetSliverCount());
    }

    [Fact]
    public void NewVersionFoodPricesAndLockedFoodOrAnimalsDoNothing()
    {
        PlayerPrefs.SetFloat("Version", 1.3f);
        Unlock(20);
        DataManager.ChangeAniCount(1, 1);
        DataManager.ChangeAniCount(2, 1);
        DataManager.ChangeSliverCount(500);
        FeedController farm = Farm();
        Assert.Equal("75", farm.foodPrice[1].text);
        farm.BuyFood(1);
        Assert.Equal(425, DataManager.GetSliverCount());
        farm.BuyFood(2);
        Assert.Equal(425, DataManager.GetSliverCount());
        Assert.Equal(AnimalStatus.Hungry, Animals(farm)[1].GetAnimalStatus());
        farm.ShowAnimalPanel(2);
        Assert.Null(Top());
    }
}
