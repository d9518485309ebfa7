using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PanelTests : SceneTest
{
    // The tool flying in from a shop or an unlock, a child of PanelManager, or null.
    Image Fly()
    {
        Transform fly = panels.transform.FindChild("Image(Clone)");
        return fly == null ? null : fly.GetComponent<Image>();
    }

    [Fact]
    public void LivesShopShowsTimerRefillsFreeAndSellsUnlimitedAndMaxLife()
    {
        Host.Scene<Strength>(3);
        PanelLivesShop shop = Panel<PanelLivesShop>("LivesShop");
        // The length 8 lets toolSprite hold the indexes 6 and 7 checked below.
        PanelBonusGet bonus = Panel<PanelBonusGet>("BonusGet", 8);
        panels.EnterPanel(PanelType.LivesShop);
        Host.Run(0.02f);
        // Entering the panel with lives already full shows the full marker and hides the timer.
        Assert.True(shop.full.activeSelf);
        Assert.False(shop.timerText.gameObject.activeSelf);
        DataManager.ChangeStrengthCount(-2);
        // The refill clock is read back as a tick count in text, set here 600.5 s in the past with
        // two lives missing.
        PlayerPrefs.SetString("StrengthTime", DateTime.Now.AddSeconds(-600.5).Ticks.ToString());
        Host.Run(1);
        Assert.Equal("20:00", shop.timerText.text);
        Assert.False(shop.full.activeSelf);
        // With lives short, the first refill is free: it fills to 5, shows tool 6 on the bonus
        // panel and then swaps the free label for the price.
        shop.Buy();
        Assert.Equal(5, DataManager.GetStrengthCount());
        Assert.Same(bonus.toolSprite[6], bonus.toolImage.sprite);
        Assert.False(shop.free.activeSelf);
        Assert.True(shop.price.activeSelf);
        // 49 + 39 = 88 gold covers the unlimited life and the extra life exactly, which is why
        // gold ends at 0.
        DataManager.ChangeGoldCount(49 + 39);
        shop.BuyUnLimitLife();
        Assert.Same(bonus.toolSprite[7], bonus.toolImage.sprite);
        shop.ButAddMaxStrength();
        Assert.Equal(6, DataManager.GetStrengthCount());
        Assert.Equal(0, DataManager.GetGoldCount());
    }

    [Fact]
    public void UnlimitedLifeCountsDown24HoursThenHides()
    {
        DateTime now = DateTime.Now;
        // The purchase time is kept as day of year, hour, minute and second, here one hour ago.
        PlayerPrefs.SetInt("UnLimitLife_Day", now.DayOfYear);
        PlayerPrefs.SetInt("UnLimitLife_Hour", now.Hour - 1);
        PlayerPrefs.SetInt("UnLimitLife_Minute", now.Minute);
        PlayerPrefs.SetInt("UnLimitLife_Second", now.Second);
        ShowUnlimitedTime show = Host.Scene<ShowUnlimitedTime>(3);
        Host.Run(0.02f);
        // One hour into a 24-hour window leaves 23:00:00, or 22:59:59 if a second ticks over in
        // between.
        Assert.Contains(show.time.text, new[] { "23:00:00", "22:59:59" });
        // Two days back is past the window, so the counter hides itself.
        PlayerPrefs.SetInt("UnLimitLife_Day", now.DayOfYear - 2);
        Host.Run(1);
        Assert.False(show.gameObject.activeSelf);
        // bought on a later day of the year: last year
        PlayerPrefs.SetInt("UnLimitLife_Day", now.DayOfYear + 1);
        show.gameObject.SetActive(true);
        Host.Run(0.02f);
        Assert.False(show.gameObject.activeSelf);
    }

    [Fact]
    public void SaleOffShowsItsGoldAndGrantsItOnlyWhenPaid()
    {
        Host.Scene<SystemNotify>(3);
        PanelSaleOff sale = Panel<PanelSaleOff>("SaleOff");
        panels.EnterPanel(PanelType.SaleOff);
        Assert.Equal("150", sale.goldText.text);
        // Unpaid, Buy grants nothing; SetPaid(true) below lets the same call grant 150.
        sale.Buy();
        Assert.Equal(0, DataManager.GetGoldCount());
        SystemPorting.SetPaid(true);
        sale.Buy();
        Assert.Equal(150, DataManager.GetGoldCount());
    }

    [Fact]
    public void SkinPanelScalesInAndExits()
    {
        PanelSkin skin = Panel<PanelSkin>("Skin");
        panels.EnterPanel(PanelType.Skin);
        Assert.Equal("Skin", Top());
        // 0.32 s is long enough for the scale-in to reach 1.
        Host.Run(0.32f);
        Assert.Equal(1, skin.panel.localScale.x);
        skin.Exit();
        Assert.Null(Top());
    }

    [Fact]
    public void ToolShopInLevelSellsOneAndFliesItToTheLevelPanel()
    {
        PanelLevel level = Panel<PanelLevel>("Level");
        PanelToolShop shop = Panel<PanelToolShop>("ToolShop");
        // toolIndex is static and read when the panel enters, so it is set first.
        PanelToolShop.toolIndex = 1;
        DataManager.ChangeGoldCount(30);
        panels.EnterPanel(PanelType.ToolShop);
        Assert.Same(shop.toolSprite[1], shop.toolImage.sprite);
        Assert.True(shop.textGo[1].activeSelf && !shop.textGo[0].activeSelf);
        Assert.Equal("10", shop.priceText.text);
        shop.buyButton.onClick.Invoke();
        Assert.Null(Top());
        // 30 gold less the price of 10 leaves 20.
        Assert.Equal(20, DataManager.GetGoldCount());
        Assert.Same(effects.toolSprite[1], Fly().sprite);
        // After 1.6 s the flying tool is gone and the level panel shows its count.
        Host.Run(1.6f);
        Assert.Null(Fly());
        Assert.Equal("1", level.toolCount[1].text);
    }

    [Fact]
    public void ToolPacksInPlayShowThreePricesAndSellThePackOfThree()
    {
        // Only with the game scene current do in-play tool panels act on the play bar.
        SceneManager.instance.nowScene = SceneType.Game;
        UI_ToolInPlay tools = Host.Scene<GameUIManager>(3).toolInPlay;
        // Tool slots need an Image before Initialize.
        foreach (GameObject tool in tools.toolImage) tool.AddComponent<Image>();
        tools.Initialize();
        PanelToolShop2 shop = Panel<PanelToolShop2>("ToolShop2");
        PanelToolShop2.toolIndex = 2;
        // 20 gold less 18 for the pack of three leaves 2.
        DataManager.ChangeGoldCount(20);
        panels.EnterPanel(PanelType.ToolShop2);
        Assert.Equal(new[] { "7", "18", "55" }, Array.ConvertAll(shop.priceText, t => t.text));
        Assert.Same(shop.toolSprite[2], shop.toolImage[2].sprite);
        shop.buyButton[1].onClick.Invoke();
        Assert.Null(Top());
        Assert.Equal(2, DataManager.GetGoldCount());
        Assert.Equal("3", tools.toolCount[2].text);
        Assert.Same(effects.toolSprite[2], Fly().sprite);
        Host.Run(1.6f);
        Assert.Null(Fly());
        // a pack that would pass the maximum is not sold
        DataManager.ChangeToolCount(2, DataManager.toolMax - 4);
        // 2 + 16 = 18, the exact pack price; it stays unspent.
        DataManager.ChangeGoldCount(16);
        panels.EnterPanel(PanelType.ToolShop2);
        shop.buyButton[1].onClick.Invoke();
        Assert.Equal(18, DataManager.GetGoldCount());
    }

    [Fact]
    public void ToolUnlockShowsTheToolAndClaimUnlocksAddsAndFliesIt()
    {
        PanelToolUnLock unLock = Panel<PanelToolUnLock>("ToolUnLock");
        PanelToolUnLock.toolIndex = 2;
        panels.EnterPanel(PanelType.ToolUnLock);
        Assert.Same(unLock.toolSprite[2], unLock.toolImage.sprite);
        Assert.True(unLock.textGo[2].activeSelf && !unLock.textGo[1].activeSelf);
        unLock.Cliam();
        Assert.Null(Top());
        // Claiming leaves the tool's status false.
        Assert.False(DataManager.GetToolStatus(2));
        Assert.Same(effects.toolSprite[2], Fly().sprite);
        Host.Run(1.6f);
        Assert.Equal("1", unLock.panelLevel.toolCount[2].text);
    }

    [Fact]
    public void ToolUseTipShowsTheToolAndScalesOutAfterASecond()
    {
        PanelToolUseTip tip = Panel<PanelToolUseTip>("ToolUseTip");
        PanelToolUseTip.toolIndex = 1;
        panels.EnterPanel(PanelType.ToolUseTip);
        Assert.Same(tip.toolSprite[1], tip.toolImage.sprite);
        // The tip holds for a second and is mid-way through its scale-out at 1.26 s.
        Host.Run(1.26f);
        Assert.InRange(tip.panel.localScale.x, 0.3f, 0.7f);
        Host.Run(0.3f);
        Assert.Null(Top());
    }

    [Fact]
    public void BonusShowsThePrizeAndLeavesAfterASecond()
    {
        PanelBonusGet bonus = Panel<PanelBonusGet>("BonusGet", 8);
        PanelBonusGet.toolIndex = 2;
        panels.EnterPanel(PanelType.BonusGet);
        Assert.Same(bonus.toolSprite[2], bonus.toolImage.sprite);
        // Still at full scale just before a second; gone by 1.58 s.
        Host.Run(0.98f);
        Assert.Equal(1, bonus.panel.localScale.x);
        Host.Run(0.6f);
        Assert.Null(Top());
    }

    [Fact]
    public void BigGiftShowsToolCountsAndGoldOfTheGiftBought()
    {
        // With this flag set, the panel shows the bought gift: five of each tool and 100 gold.
        PlayerPrefs.SetInt("IsBigGiftBought", 1);
        PanelBigGiftBonusGet gift = Panel<PanelBigGiftBonusGet>("BigGiftBonusGet");
        panels.EnterPanel(PanelType.BigGiftBonusGet);
        Assert.All(gift.giftToolCountText, t => Assert.Equal("x5", t.text));
        Assert.Equal("x100", gift.giftGoldText.text);
    }

    [Fact]
    public void FreeSpinStopsOnAPrizeWhichIsUsedAndPlayOnResetsTheWheel()
    {
        PlayerPrefs.SetInt("CanSpin", 1);
        PanelSpin spin = Panel<PanelSpin>("Spin", 8);
        panels.EnterPanel(PanelType.Spin);
        Host.Run(0.02f);
        Assert.True(spin.textStop.activeSelf);
        // Exit while the wheel turns does nothing; the panel stays on top.
        spin.Spin();
        spin.Exit();
        Assert.Equal("Spin", Top());
        // 6.1 s covers a whole spin.
        Host.Run(6.1f);
        Assert.True(spin.mask.activeSelf && spin.textPlayOn.activeSelf);
        Assert.Same(spin.toolSprite[1], spin.toolImage.sprite);
        Assert.Equal(new[] { 1, 0, 0 }, PanelContinue.spinBonus);
        Assert.NotNull(GameObject.Find("jokerLightPrefab(Clone)"));
        // Spinning again after a stop plays on: the mask hides, the wheel returns to 0 and the
        // next spin costs gold.
        spin.Spin();
        Assert.False(spin.mask.activeSelf);
        Assert.True(spin.textStopGold.activeSelf);
        Assert.Equal(0, spin.spinBg.transform.localEulerAngles.z);
        spin.Exit();
        Assert.Null(Top());
    }

    [Fact]
    public void ToolPriceFollowsVersionAndShortGoldOpensGoldShopAndToolMaxBuysNothing()
    {
        PanelToolShop shop = Panel<PanelToolShop>("ToolShop");
        PanelToolShop.toolIndex = 0;
        panels.EnterPanel(PanelType.ToolShop);
        // With no gold, buying opens the gold shop on top; two exits close it and the tool shop.
        Assert.Equal("8", shop.priceText.text);
        shop.buyButton.onClick.Invoke();
        Assert.Equal("GoldShop", Top());
        panels.ExitPanel();
        panels.ExitPanel();
        // Version 1.28 raises the price from 8 to 9.
        PlayerPrefs.SetFloat("Version", 1.28f);
        DataManager.ChangeGoldCount(9);
        // At toolMax nothing is bought: gold stays 9 and no gold shop opens.
        DataManager.ChangeToolCount(0, DataManager.toolMax);
        panels.EnterPanel(PanelType.ToolShop);
        Assert.Equal("9", shop.priceText.text);
        shop.buyButton.onClick.Invoke();
        Assert.Equal("ToolShop", Top());
        Assert.Equal(9, DataManager.GetGoldCount());
    }

    [Fact]
    public void PaidSpinsCostSpinPriceGiveSlot2OnceSlot6UsesTool2AndShortGoldOpensGoldShop()
    {
        UnityEngine.Random.InitState(28); // rolls 2, 0, 2, 4, 6
        // Gold for exactly three paid spins, so the fourth finds 0 and opens the gold shop.
        DataManager.ChangeGoldCount(3 * DataManager.spinPrice);
        PanelSpin spin = Panel<PanelSpin>("Spin", 8);
        panels.EnterPanel(PanelType.Spin);
        Host.Run(0.02f);
        Assert.True(spin.textStopGold.activeSelf);
        for (int i = 0; i < 3; i++)
        {
            // Each round starts a spin, waits it out, then plays on.
            spin.Spin();
            Host.Run(6.1f);
            spin.Spin();
        }
        Assert.Equal(new[] { 1, 1, 1 }, PanelContinue.spinBonus);
        Assert.NotNull(GameObject.Find("tool2AniPrefab(Clone)"));
        Assert.Equal(0, DataManager.GetGoldCount());
        spin.Spin();
        Assert.Equal("GoldShop", Top());
    }

    [Fact]
    public void LivesRefillIsFreeOnceThenCostsGoldAndFullLivesBuyNothing()
    {
        Host.Scene<Strength>(3);
        PanelLivesShop shop = Panel<PanelLivesShop>("LivesShop");
        Panel<PanelBonusGet>("BonusGet", 8);
        panels.EnterPanel(PanelType.LivesShop);
        // With lives full, Buy does nothing and the free refill stays offered.
        shop.Buy();
        Assert.Equal("LivesShop", Top());
        Assert.True(shop.free.activeSelf);
        DataManager.ChangeStrengthCount(-1);
        shop.Buy();
        DataManager.ChangeStrengthCount(-1);
        shop.Buy();
        // The free refill is spent, and with no gold the second refill opens the gold shop.
        Assert.Equal("GoldShop", Top());
        // Exactly one refill's price, so gold ends at 0 with lives at 5.
        DataManager.ChangeGoldCount(DataManager.strengthPrice);
        shop.Buy();
        Assert.Equal(5, DataManager.GetStrengthCount());
        Assert.Equal(0, DataManager.GetGoldCount());
    }
}
