/*
 * Shows one animal's sprite, owned count, production rate and buy and sell prices, all chosen by
 * the static animalType index. OnEnter reads that index, so it has to be set before the panel is
 * entered. Buy and Sell hand the trade to FeedController and then redraw only the count.
 */
using UnityEngine;
using UnityEngine.UI;


public class PanelAnimal : PanelBase
{
    public Image animalImage;
    public Sprite[] animalSprite;
    public Text animalCountText;
    public Text producingText;
    public Text buyPrice;
    public Text sellPrice;
    /// <summary>
    /// Shared index into animalSprite and FeedController's per-animal arrays; being static, it
    /// keeps its value between panel openings.
    /// </summary>
    public static int animalType = 0;


    public override void OnEnter()
    {
        base.OnEnter();
        ShowAnimalImage();
        ShowAnimalCount();
        ShowProducing();
        ShowPrice();

    }

    public void Exit()
    {
        PanelManager.instance.ExitPanel();
    }

    public void ShowAnimalImage()
    {
        animalImage.sprite = animalSprite[animalType];
        animalImage.SetNativeSize();

    }

    public void ShowAnimalCount()
    {
        animalCountText.text = "x" + DataManager.GetAniCount(animalType).ToString();
    }

    public void ShowProducing()
    {
        producingText.text = FeedController.animalProducing[animalType].ToString() + "/2.5H";
    }

    public void ShowPrice()
    {
        buyPrice.text = FeedController.animalPriceValue[animalType].ToString();
        // The sell price is the buy price divided by 3, so a buy price of 90 shows a sell price of
        // 30.
        sellPrice.text = (FeedController.animalPriceValue[animalType] / 3).ToString();
    }

    public void Buy()
    {
        FeedController.instance.BuyAnimal(animalType);
        ShowAnimalCount();
    }
    
    public void Sell()
    {
        if(DataManager.GetAniCount(animalType) > 0)
        {
            FeedController.instance.SellAnimal(animalType);
            ShowAnimalCount();
        }
    }
}
