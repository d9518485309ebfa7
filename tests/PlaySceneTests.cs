using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlaySceneTests : SceneTest
{
    static string On(params GameObject[] all)
    {
        return string.Concat(Array.ConvertAll(all, o => o.activeSelf ? "1" : "0"));
    }

    static string S(params object[] values)
    {
        return string.Join(" ", values);
    }

    [Fact]
    public void ToolsUnlockUseAndBuy()
    {
        var unLock = Panel<PanelToolUnLock>("ToolUnLock");
        var shop = Panel<PanelToolShop2>("ToolShop2");
        SceneManager.instance.nowScene = SceneType.Game;
        var tools = Host.Scene<GameUIManager>(3).toolInPlay;
        foreach (var tool in tools.toolImage) tool.AddComponent<Image>();
        tools.Initialize();
        DataManager.ChangeGoldCount(30);
        DataManager.stage = 6;
        tools.UnLockTool();
        Assert.Equal("ToolUnLock toolSoltImage1", S(Top(), tools.toolSlot[0].sprite.name));
        unLock.Cliam();
        var fly = GameObject.Find("Image(Clone)").GetComponent<Image>();
        Host.Run(1.5f);
        Assert.Equal("toolSprite0 True toolSoltImage0 1", S(fly.sprite.name, fly == null, tools.toolSlot[0].sprite.name, tools.toolCount[0].text));
        tools.UseTool(0);
        tools.UseTool(0);
        shop.buyButton[1].onClick.Invoke();
        DataManager.SetToolStatus(1, false);
        Array.ForEach(new[] { 14, 6, 7, 12 }, stage => { DataManager.stage = stage; tools.UnLockTool(); });
        Assert.Equal("3 8 ToolUnLock 001", S(tools.toolCount[0].text, DataManager.GetGoldCount(), Top(), On(unLock.textGo)));
    }

    [Fact]
    public void UnDoByTokenGoldOrGoldShop()
    {
        var unDo = Host.Scene<UI_UnDoButton>(3);
        DataManager.ChangeUnDoCount(1);
        unDo.Initialize();
        unDo.OpenUnDo();
        unDo.UnDo();
        Assert.Equal("1 1", S(unDo.countText.text, unDo.countText.color.r));
        foreach (float version in new[] { 1.31f, 1.3f })
        {
            PlayerPrefs.SetFloat("Version", version);
            PlayerPrefs.SetInt("Gold", 20);
            unDo.Initialize();
            for (int i = 0; i < 5; i++)
            {
                GameManager.instance.UseTool(2);
                unDo.UnDo();
            }
            Assert.Equal(version > 1.3f ? "01 10 4 0.7" : "01 15 1 0.7", S(On(unDo.count, unDo.price), DataManager.GetGoldCount(), unDo.priceText.text, unDo.priceText.color.r));
        }
        DataManager.ChangeGoldCount(-15);
        unDo.UnDo();
        Assert.Equal("GoldShop", Top());
    }

    [Fact]
    public void ComboDigitsFireCongratulationAndBonus()
    {
        var combo = Host.Scene<UI_Combo>(10);
        var hand = GameManager.instance.handCard = Host.Scene<UI_HandCardCount>(3);
        var digits = combo.numImage;
        combo.ShowCombo(15, true);
        Assert.Equal("111 numSprite5 congratulateSprite1", S(On(combo.comboGo, combo.fireGo[1], digits[1].gameObject), digits[1].sprite.name, combo.congratulateImage.sprite.name));
        Host.Run(1.4f);
        combo.ShowCombo(2, true);
        Assert.Equal("0000 numSprite2", S(On(combo.congratulateImage.gameObject, combo.comboGo, combo.fireGo[0], digits[1].gameObject), digits[0].sprite.name));
        string seen = "";
        foreach (float version in new[] { 1.29f, 1.28f })
        {
            PlayerPrefs.SetFloat("Version", version);
            for (int c = 15; c <= 40; c += 5)
            {
                combo.ShowCombo(c, true);
                Host.Run(2.1f);
                seen += hand.handCount.text + (GameObject.Find("jokerLightPrefab(Clone)") != null ? "J " : " ");
            }
        }
        combo.ShowCombo(20, false);
        Host.Run(0.6f);
        Assert.Equal("1 2 2 2 2 2 3 4J 5 6J 7 8J 8", seen + hand.handCount.text);
    }

    [Fact]
    public void StarsFillTowardsScore()
    {
        var stars = Host.Scene<UI_StarSlider>(3);
        stars.Initialize();
        GameManager.instance.targetScore = 300;
        string seen = "";
        foreach (int score in new[] { 600, 1000, 100 })
        {
            stars.ShowSlider(score);
            Host.Run(0.7f);
            seen += S(Math.Round(stars.slider.fillAmount, 3), GameManager.instance.currentStarCount, On(stars.star), On(stars.sliderLight), "");
        }
        Assert.Equal("0.6 2 110 1 1 3 111 0 0.1 0 000 1 ", seen);
    }

    [Fact]
    public void CardTargetsSlotsMarksAndCombo()
    {
        var target = Host.Scene<UI_CardTarget>(6);
        var cards = target.targetCard;
        foreach (var card in cards) card.AddComponent<Image>();
        var game = GameManager.instance;
        game.targetCombo = 5;
        game.currentCombo = 3;
        game.blueCardCount = 1;
        target.StartCoroutine(target.Initialize(5, 1));
        Host.Run(1.6f);
        Assert.Equal("101100 101111 3/5", S(On(cards), On(target.targetSlot), target.targetComboText.text));
        Assert.Equal("cardSprite1", cards[2].GetComponent<Image>().sprite.name);
        game.currentTargetCombo = 5;
        target.ShowTargetCombo();
        Assert.Equal("5/5 1", S(target.targetComboText.text, On(target.targetMark[0])));
        target.ResetData();
        game.targetCombo = 0;
        target.StartCoroutine(target.Initialize(0, 2));
        Host.Run(1.6f);
        target.ShowBlue(1, true);
        target.ShowMark(1, true);
        Assert.Equal("011100 011111 011000 cardSprite1 mapSprite1", S(On(cards), On(target.targetSlot), On(target.targetMark), cards[1].GetComponent<Image>().sprite.name, target.mapBg.sprite.name));
    }

    [Fact]
    public void ScoreTargetScoreHandAndBossCounts()
    {
        var target = Host.Scene<UI_ScoreTarget>(3);
        var score = Host.Scene<UI_CurrentScore>(3);
        var hand = Host.Scene<UI_HandCardCount>(3);
        var boss = Host.Scene<UI_BossCardCount>(3);
        target.Initialize(300);
        score.ChangeScore(320);
        hand.ShowHandCount(7);
        boss.ShowBossCount(2);
        target.TargetComplete(true);
        Assert.Equal("300 320 7 2 1", S(target.socreText.text, score.scoreNum.text, hand.handCount.text, boss.bossCount.text, On(target.mark)));
    }

    [Fact]
    public void SaveAreaAndIntroSlideIn()
    {
        var save = Host.Scene<UI_SaveArea>(3);
        save.Initialize();
        var intro = Host.Scene<UI_PlaySceneAni>(3);
        Assert.Equal("000", On(save.gameObject, intro.top, intro.bottom));
        save.ani.Play();
        Host.Run(0.2f);
        Assert.Equal("111 -300", S(On(save.gameObject, intro.top, intro.bottom), intro.bottom.transform.localPosition.y));
        Host.Run(1.1f);
        Assert.Equal("270 0", S(save.transform.localPosition.x, intro.bottom.transform.localPosition.y));
    }

    [Fact]
    public void EffectsDestroyThemselves()
    {
        effects.scorePrefab = Host.Scene<Num_ShowScore>(10, "Score").gameObject;
        var blue = Host.Scene<Num_ShowScore>(10, "Blue");
        blue.width = 30;
        effects.scoreBluePrefab = blue.gameObject;
        GameManager.instance.currentBlueCard = 1;
        GameManager.instance.usedPos = new Vector3(1, 2, 0);
        effects.ShowPickCardScoreEffect(25, Vector3.zero, 1, 1);
        effects.ShowHandCardScoreEffect(8, Vector3.zero, 2, 1);
        effects.ShowTool2AniEffect(Vector3.zero, 0.5f);
        effects.ShowToolUnLockEffect(1, new Vector3(5, 5, 0), 1, 0.5f, false);
        effects.ShowJokerLight(0.5f);
        effects.ShowLevelTool1();
        Host.Run(0.7f);
        var shown = Array.ConvertAll("Blue Score tool2AniPrefab Image jokerLightPrefab levelTool1Prefab".Split(), n => GameObject.Find(n + "(Clone)"));
        var digits = Array.ConvertAll(shown[0].GetComponent<Num_ShowScore>().image, i => S(i.sprite.name, i.transform.localPosition.x, On(i.gameObject)));
        Assert.Equal("sprite2 -15 1 sprite5 15 1 sprite 0 0 0.93", S(string.Join(" ", digits, 0, 3), shown[4].transform.position.x));
        Host.Run(0.6f);
        Assert.Equal("000111 -15", S(On(shown), shown[5].transform.position.x));
        Host.Run(1.8f);
        Assert.Equal("000000", On(shown));
    }

    [Fact]
    public void NumberPictures()
    {
        var number = Host.Scene<ShowNumber>(3, null, ("numSprite", 10));
        var image = number.numImage;
        number.numSprite[1].size = new Vector2(40, 100);
        number.interval = 10;
        string seen = "";
        foreach (var a in new[] { NumAlignmnet.Left, NumAlignmnet.Mid, NumAlignmnet.Right })
        {
            number.numAlignmnet = a;
            number.ShowNumberValue(31);
            seen += S(image[0].transform.localPosition.x, image[1].transform.localPosition.x, "");
        }
        Assert.Equal("50 130 -25 55 -100 -20 numSprite3 numSprite1 110", S(seen + image[0].sprite.name, image[1].sprite.name, On(Array.ConvertAll(image, i => i.gameObject))));
    }

    [Fact]
    public void AmbientAnimationsAndLayout()
    {
        var layer = Host.Scene<SetLayer>(3);
        var go = layer.gameObject;
        go.SetActive(false);
        layer.layerName = "Front";
        layer.sortingOrder = 5;
        var image = go.AddComponent<Image>();
        var sprite = go.AddComponent<SpriteRenderer>();
        var eye = go.AddComponent<EyeAni>();
        eye.aniTime = 0.5f;
        eye.interval = 3;
        var frames = new[] { new Sprite("a", 1, 1), new Sprite("b", 1, 1) };
        go.AddComponent<ImageAni>().sprite = go.AddComponent<SpriteAni>().sprite = frames;
        go.GetComponent<ImageAni>().time = go.GetComponent<SpriteAni>().time = 0.5f;
        go.AddComponent<LeafAni>().rotate = new Vector3(0, 0, 20);
        go.AddComponent<CloudAni>();
        go.AddComponent<SetGrassScale>().scale = 2;
        go.SetActive(true);
        Host.Run(1.75f);
        var t = go.transform;
        Assert.Equal("b b 0 5 2.057 Front 5 True", S(image.sprite.name, sprite.sprite.name, image.color.a, Math.Round(t.localEulerAngles.z), Math.Round(t.localScale.x, 3), sprite.sortingLayerName, sprite.sortingOrder, t.localPosition.y != 0));
    }

    [Fact]
    public void LevelFilesEncryptAndDecryptBack()
    {
        string dir = Directory.CreateTempSubdirectory().FullName, home = Directory.GetCurrentDirectory();
        string root = dir + "/E:/android/work20150526/108StoneAgeSolitaire/", xml = "<map>石器{0}</map>";
        Directory.CreateDirectory(root + "Assets/Resources/Map");
        Directory.CreateDirectory(root + "Map");
        for (int i = 1; i <= 129; i++) File.WriteAllText(root + $"Map/Level{i:000}.xml", string.Format(xml, i));
        try
        {
            Directory.SetCurrentDirectory(dir);
            Host.Scene<EncryptData>(3);
            Host.Run(0.02f);
        }
        finally
        {
            Directory.SetCurrentDirectory(home);
        }
        foreach (int i in new[] { 1, 129 }) Assert.Equal(string.Format(xml, i), EncryptData.DecryptString(File.ReadAllText(root + $"Assets/Resources/Map/Level{i:000}.txt"), "YOUR_KEY"));
        Directory.Delete(dir, true);
    }
}
