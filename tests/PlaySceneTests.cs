/*
 * Drives the play scene's widgets through the scripted host and asserts on sprite names, texts,
 * positions and which objects are active. Each test builds components with Host.Scene, advances
 * time with Host.Run, and reads the results. Setup comes from SceneTest: Panel registers a closed
 * panel under PanelManager, and Top reports the last one open. Gold, tool counts and versions
 * persist in DataManager and PlayerPrefs across the steps of a test, so the order of steps inside
 * each test matters.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlaySceneTests : SceneTest
{
    // "1" for each active object, "0" for each inactive one
    static string On(params GameObject[] all)
    {
        // Characters follow argument order, so "10" means the first object is active and the
        // second is not; activeSelf ignores the parents' state.
        return string.Concat(Array.ConvertAll(all, o => o.activeSelf ? "1" : "0"));
    }

    [Fact]
    public void ToolsUnlockUseAndBuy()
    {
        // Both panels must be registered before UnLockTool and UseTool so that those calls have a
        // panel to open and Top can report it.
        PanelToolUnLock unLock = Panel<PanelToolUnLock>("ToolUnLock");
        PanelToolShop2 shop = Panel<PanelToolShop2>("ToolShop2");
        SceneManager.instance.nowScene = SceneType.Game;
        UI_ToolInPlay tools = Host.Scene<GameUIManager>(3).toolInPlay;
        // Each tool image object gets an Image component before Initialize runs.
        foreach (GameObject tool in tools.toolImage) tool.AddComponent<Image>();
        tools.Initialize();
        Assert.Equal("toolSoltImage1", tools.toolSlot[0].sprite.name);
        // With 30 gold at stage 6, UnLockTool opens ToolUnLock.
        DataManager.ChangeGoldCount(30);
        DataManager.stage = 6;
        tools.UnLockTool();
        Assert.Equal("ToolUnLock", Top());
        unLock.Cliam();
        // effects.toolUnLockPrefab is the Image object from SceneTest, so the flying copy is found
        // as "Image(Clone)".
        Image fly = GameObject.Find("Image(Clone)").GetComponent<Image>();
        Assert.Equal("toolSprite0", fly.sprite.name);
        Host.Run(1.5f);
        // Unity's overloaded == treats a destroyed object as null, which Assert.Null would not
        // see, so the flying image must be gone after 1.5 s.
        Assert.True(fly == null);
        Assert.Equal("toolSoltImage0", tools.toolSlot[0].sprite.name);
        Assert.Equal("1", tools.toolCount[0].text);
        tools.UseTool(0);
        // The first use spends the single tool, and the second, with none left, opens ToolShop2.
        tools.UseTool(0);
        Assert.Equal("ToolShop2", Top());
        shop.buyButton[1].onClick.Invoke();
        Assert.Equal("3", tools.toolCount[0].text);
        // The count goes from 0 to 3 and gold from 30 to 8, so buyButton[1] costs 22.
        Assert.Equal(8, DataManager.GetGoldCount());
        // only stages 6, 12 and 14 unlock, and only a tool still locked
        foreach (int stage in new[] { 6, 7, 13 })
        {
            DataManager.stage = stage;
            tools.UnLockTool();
        }
        // Stage 6 no longer opens the panel because tool 0 is already unlocked.
        Assert.Null(Top());
        DataManager.stage = 12;
        tools.UnLockTool();
        // Stage 12 shows only the middle of the panel's three texts.
        Assert.Equal("010", On(unLock.textGo));
        GameObject.Destroy(tools.gameObject);
        DataManager.ChangeToolCount(0, 1);
        // Once the tool bar is destroyed, later tool-count changes leave its text at "3".
        Assert.Equal("3", tools.toolCount[0].text);
    }

    [Fact]
    public void UnDoByTokenGoldOrGoldShop()
    {
        UI_UnDoButton unDo = Host.Scene<UI_UnDoButton>(3);
        DataManager.ChangeUnDoCount(1);
        unDo.Initialize();
        // Without a preceding GameManager.UseTool(2), this UnDo leaves the token count at 1. After
        // that call the token is spent, the count badge hides and the price badge shows 1 gold.
        unDo.UnDo();
        Assert.Equal("1", unDo.countText.text);
        GameManager.instance.UseTool(2);
        unDo.UnDo();
        Assert.Equal("01", On(unDo.count, unDo.price));
        Assert.Equal("1", unDo.priceText.text);
        unDo.OpenUnDo();
        Assert.Equal(1, unDo.priceText.color.r);
        unDo.CloseUnDo();
        // OpenUnDo sets the price text's red channel to full, and CloseUnDo dims it to 0.7.
        Assert.Equal(0.7f, unDo.priceText.color.r);
        foreach (float version in new[] { 1.31f, 1.3f })
        {
            // Each round starts from 20 gold. Version 1.3 itself takes the old path because the
            // check is strictly greater than 1.3.
            PlayerPrefs.SetFloat("Version", version);
            PlayerPrefs.SetInt("Gold", 20);
            unDo.Initialize();
            for (int i = 0; i < 5; i++)
            {
                GameManager.instance.UseTool(2);
                unDo.UnDo();
            }
            // new versions: 1 + 2 + 3 + 4 + 4; old: 1 each time
            Assert.Equal(version > 1.3f ? 6 : 15, DataManager.GetGoldCount());
            Assert.Equal(version > 1.3f ? "4" : "1", unDo.priceText.text);
        }
        // After the old-version round gold is 15, so this leaves 0 and the next paid undo opens
        // GoldShop instead.
        DataManager.ChangeGoldCount(-15);
        GameManager.instance.UseTool(2);
        unDo.UnDo();
        Assert.Equal("GoldShop", Top());
    }

    [Fact]
    public void ComboDigitsFireCongratulationAndBonus()
    {
        UI_Combo combo = Host.Scene<UI_Combo>(10);
        UI_HandCardCount hand = GameManager.instance.handCard = Host.Scene<UI_HandCardCount>(3);
        combo.ShowCombo(15, true);
        // Combo 15 uses two digits, with the units digit 5 in numImage[1], along with fireGo[1]
        // and congratulateSprite1.
        Assert.Equal("111", On(combo.comboGo, combo.fireGo[1], combo.numImage[1].gameObject));
        Assert.Equal("numSprite5", combo.numImage[1].sprite.name);
        Assert.Equal("congratulateSprite1", combo.congratulateImage.sprite.name);
        Host.Run(1.4f);
        combo.ShowCombo(2, true);
        // By 1.4 s the congratulation has closed. A combo of 2 leaves comboGo and fireGo[0]
        // inactive and puts its single digit in numImage[0].
        Assert.Equal("0000", On(combo.congratulateImage.gameObject, combo.comboGo, combo.fireGo[0], combo.numImage[1].gameObject));
        Assert.Equal("numSprite2", combo.numImage[0].sprite.name);
        // hand cards after each combo of 15 to 40; J: the joker lights up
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
        // Trace: under 1.29 the combos 15 to 40 give counts 1, 2, 2, 2, 2, 2. Under 1.28 they give
        // 3 to 8, with the joker lit after combos 20, 30 and 40. A combo passed with false leaves
        // the count at 8.
        Assert.Equal("1 2 2 2 2 2 3 4J 5 6J 7 8J 8", seen + hand.handCount.text);
    }

    [Fact]
    public void StarsFillTowardsScore()
    {
        UI_StarSlider stars = Host.Scene<UI_StarSlider>(3);
        stars.Initialize();
        GameManager.instance.targetScore = 300;
        // With target 300, a score of 600 fills to 0.6 and earns two stars, and one slider light
        // stays on. 0.7 s lets the fill animation finish.
        stars.ShowSlider(600);
        Host.Run(0.7f);
        Assert.Equal(0.6f, stars.slider.fillAmount, 3);
        Assert.Equal(2, GameManager.instance.currentStarCount);
        Assert.Equal("1101", On(stars.star) + On(stars.sliderLight));
        stars.ShowSlider(1000);
        Host.Run(0.7f);
        Assert.Equal(3, GameManager.instance.currentStarCount);
        Assert.Equal("1110", On(stars.star) + On(stars.sliderLight));
        // Dropping to 100 takes the fill down to 0.1 and clears all three stars.
        stars.ShowSlider(100);
        Host.Run(0.7f);
        Assert.Equal(0.1f, stars.slider.fillAmount, 3);
        Assert.Equal(0, GameManager.instance.currentStarCount);
        Assert.Equal("000", On(stars.star));
    }

    [Fact]
    public void CardTargetsSlotsMarksAndCombo()
    {
        UI_CardTarget target = Host.Scene<UI_CardTarget>(6);
        GameObject[] cards = target.targetCard;
        foreach (GameObject card in cards) card.AddComponent<Image>();
        GameManager game = GameManager.instance;
        game.targetCombo = 5;
        game.currentCombo = 3;
        game.blueCardCount = 1;
        target.StartCoroutine(target.Initialize(5, 1));
        // With target combo 5, current combo 3 and one blue card, cards 0, 2 and 3 show, slot 1
        // stays hidden, and card 2 takes cardSprite1.
        Host.Run(1.6f);
        Assert.Equal("101100", On(cards));
        Assert.Equal("101111", On(target.targetSlot));
        Assert.Equal("cardSprite1", cards[2].GetComponent<Image>().sprite.name);
        Assert.Equal("3/5", target.targetComboText.text);
        game.currentTargetCombo = 5;
        // ShowTargetCombo reads currentTargetCombo, and reaching the target lights targetMark[0].
        target.ShowTargetCombo();
        Assert.Equal("5/5", target.targetComboText.text);
        Assert.True(target.targetMark[0].activeSelf);
        target.ResetData();
        game.targetCombo = 0;
        target.StartCoroutine(target.Initialize(0, 2));
        Host.Run(1.6f);
        // The second layout has no combo target, so card 0 and slot 0 stay hidden. ShowBlue and
        // ShowMark then switch card 1 to cardSprite1 and light its mark.
        target.ShowBlue(1, true);
        target.ShowMark(1, true);
        Assert.Equal("011100", On(cards));
        Assert.Equal("011111", On(target.targetSlot));
        Assert.Equal("011000", On(target.targetMark));
        Assert.Equal("cardSprite1", cards[1].GetComponent<Image>().sprite.name);
        Assert.Equal("mapSprite1", target.mapBg.sprite.name);
    }

    [Fact]
    public void ScoreTargetScoreHandAndBossCounts()
    {
        UI_ScoreTarget target = Host.Scene<UI_ScoreTarget>(3);
        UI_CurrentScore score = Host.Scene<UI_CurrentScore>(3);
        UI_HandCardCount hand = Host.Scene<UI_HandCardCount>(3);
        UI_BossCardCount boss = Host.Scene<UI_BossCardCount>(3);
        target.Initialize(300);
        score.ChangeScore(320);
        hand.ShowHandCount(7);
        boss.ShowBossCount(2);
        // Each widget displays the value passed to it as plain text, and TargetComplete(true)
        // shows the mark.
        target.TargetComplete(true);
        Assert.Equal("300", target.socreText.text);
        Assert.Equal("320", score.scoreNum.text);
        Assert.Equal("7", hand.handCount.text);
        Assert.Equal("2", boss.bossCount.text);
        Assert.True(target.mark.activeSelf);
    }

    [Fact]
    public void SaveAreaAndIntroSlideIn()
    {
        UI_SaveArea save = Host.Scene<UI_SaveArea>(3);
        save.Initialize();
        UI_PlaySceneAni intro = Host.Scene<UI_PlaySceneAni>(3);
        // Nothing shows until the animation is played.
        Assert.Equal("000", On(save.gameObject, intro.top, intro.bottom));
        save.ani.Play();
        Host.Run(0.2f);
        Assert.Equal("111", On(save.gameObject, intro.top, intro.bottom));
        // At 0.2 s the bottom bar is still at its start of -300. After another 1.1 s it reaches 0,
        // and the save area reaches x 270.
        Assert.Equal(-300, intro.bottom.transform.localPosition.y);
        Host.Run(1.1f);
        Assert.Equal(270, save.transform.localPosition.x);
        Assert.Equal(0, intro.bottom.transform.localPosition.y);
    }

    [Fact]
    public void EffectsDestroyThemselves()
    {
        effects.scorePrefab = Host.Scene<Num_ShowScore>(10, "Score").gameObject;
        Num_ShowScore blue = Host.Scene<Num_ShowScore>(10, "Blue");
        // Width 30 places two digits at -15 and 15, centred on the spawn point, and hides the
        // third.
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
        // GameObject.Find with "(Clone)" picks the spawned copies, not the "Blue" and "Score"
        // originals. The array follows the order of the names.
        GameObject[] shown = Array.ConvertAll("Blue Score tool2AniPrefab Image jokerLightPrefab levelTool1Prefab".Split(), n => GameObject.Find(n + "(Clone)"));
        SpriteRenderer[] digits = shown[0].GetComponent<Num_ShowScore>().image;
        Assert.Equal("sprite2 sprite5", digits[0].sprite.name + " " + digits[1].sprite.name);
        Assert.Equal(-15, digits[0].transform.localPosition.x);
        Assert.Equal(15, digits[1].transform.localPosition.x);
        Assert.Equal("110", On(digits[0].gameObject, digits[1].gameObject, digits[2].gameObject));
        Assert.Equal(0.93f, shown[4].transform.position.x, 3);
        Host.Run(0.6f);
        // By 1.3 s the two score effects and the tool2 effect are inactive or destroyed, and the
        // other three remain.
        Assert.Equal("000111", On(shown));
        Assert.Equal(-15, shown[5].transform.position.x);
        Host.Run(1.8f);
        // By 3.1 s every effect has destroyed itself.
        Assert.All(shown, effect => Assert.True(effect == null));
    }

    [Fact]
    public void NumberPictures()
    {
        ShowNumber number = Host.Scene<ShowNumber>(3, null, ("numSprite", 10));
        Image[] image = number.numImage;
        // Only sprite 1 gets an explicit size, and the gap between digits is 10.
        number.numSprite[1].size = new Vector2(40, 100);
        number.interval = 10;
        float[] firstX = { 50, -25, -100 };
        foreach (NumAlignmnet alignment in new[] { NumAlignmnet.Left, NumAlignmnet.Mid, NumAlignmnet.Right })
        {
            number.numAlignmnet = alignment;
            number.ShowNumberValue(31);
            // (int)alignment indexes firstX, so the enum must order Left, Mid and Right as 0, 1
            // and 2. Each alignment moves the pair, but the two digit centres stay 80 apart.
            Assert.Equal(firstX[(int)alignment], image[0].transform.localPosition.x);
            Assert.Equal(firstX[(int)alignment] + 80, image[1].transform.localPosition.x);
        }
        Assert.Equal("numSprite3 numSprite1", image[0].sprite.name + " " + image[1].sprite.name);
        Assert.Equal("110", On(Array.ConvertAll(image, i => i.gameObject)));
    }

    [Fact]
    public void AmbientAnimationsAndLayout()
    {
        SetLayer layer = Host.Scene<SetLayer>(3);
        GameObject go = layer.gameObject;
        // Everything is configured while the object is inactive, so each component has its fields
        // set before it starts on reactivation.
        go.SetActive(false);
        layer.layerName = "Front";
        layer.sortingOrder = 5;
        Image image = go.AddComponent<Image>();
        SpriteRenderer sprite = go.AddComponent<SpriteRenderer>();
        EyeAni eye = go.AddComponent<EyeAni>();
        eye.aniTime = 0.5f;
        eye.interval = 3;
        Sprite[] frames = { new Sprite("a", 1, 1), new Sprite("b", 1, 1) };
        go.AddComponent<ImageAni>().sprite = go.AddComponent<SpriteAni>().sprite = frames;
        go.GetComponent<ImageAni>().time = go.GetComponent<SpriteAni>().time = 0.5f;
        go.AddComponent<LeafAni>().rotate = new Vector3(0, 0, 20);
        go.AddComponent<CloudAni>();
        go.AddComponent<SetGrassScale>().scale = 2;
        go.SetActive(true);
        Host.Run(1.75f);
        // With 0.5 s frames, both frame animations are on frames[1] at 1.75 s.
        Assert.Same(frames[1], image.sprite);
        Assert.Same(frames[1], sprite.sprite);
        // At that moment EyeAni has faded the image out, LeafAni has turned it to z 5, and
        // SetGrassScale has grown it to 2.057. CloudAni has moved it off y 0.
        Assert.Equal(0, image.color.a);
        Assert.Equal(5, go.transform.localEulerAngles.z, 0);
        Assert.Equal(2.057f, go.transform.localScale.x, 3);
        Assert.NotEqual(0, go.transform.localPosition.y);
        // SetLayer copies the layer name and order onto the SpriteRenderer.
        Assert.Equal("Front", sprite.sortingLayerName);
        Assert.Equal(5, sprite.sortingOrder);
    }

    [Fact]
    public void LevelFilesEncryptAndDecryptBack()
    {
        string dir = Directory.CreateTempSubdirectory().FullName, home = Directory.GetCurrentDirectory();
        // The directory tree is built inside the temp folder so that, with the current directory
        // switched to it, the paths EncryptData opens land there.
        string root = dir + "/E:/android/work20150526/108StoneAgeSolitaire/", xml = "<map>石器{0}</map>";
        Directory.CreateDirectory(root + "Assets/Resources/Map");
        Directory.CreateDirectory(root + "Map");
        // The format gives Level001 through Level129.
        for (int i = 1; i <= 129; i++) File.WriteAllText(root + $"Map/Level{i:000}.xml", string.Format(xml, i));
        try
        {
            Directory.SetCurrentDirectory(dir);
            Host.Scene<EncryptData>(3);
            // One short step is enough for EncryptData to write every file.
            Host.Run(0.02f);
        }
        finally
        {
            // The working directory is restored even if the scene throws, since later tests
            // resolve paths from it.
            Directory.SetCurrentDirectory(home);
        }
        // The first and last files must decrypt back to their source text.
        foreach (int i in new[] { 1, 129 }) Assert.Equal(string.Format(xml, i), EncryptData.DecryptString(File.ReadAllText(root + $"Assets/Resources/Map/Level{i:000}.txt"), "YOUR_KEY"));
        Directory.Delete(dir, true);
    }
}
