/*
 * Runs a shop panel where the player refills or raises strength, the lives count, using gold, a
 * one-time free refill, or a share action. GetData subscribes ShowTimer to the Strength timer
 * event, and OnEnter picks the free or priced button from the "FreeHeart" flag. Each purchase
 * takes gold, updates strength through DataManager and opens the BonusGet panel. If the player
 * lacks gold, they are sent to the gold shop instead.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class PanelLivesShop : PanelBase
{
  
    public GameObject price;
    public GameObject free;
    public Text timerText;
    public GameObject full;
 
    public override void GetData()
    {
        Strength.instance.OnTimer += ShowTimer;
        base.GetData();
    }
    public override void OnEnter()
    {
        SystemPorting.OpenSmall(true);
        base.OnEnter();
        // GetInt returns 0 for a missing key, so a fresh install shows the free button and any
        // other value shows the price.
        free.SetActive(PlayerPrefs.GetInt("FreeHeart") == 0);
        price.SetActive(!(PlayerPrefs.GetInt("FreeHeart") == 0));
    }
    public void Exit()
    {
        PanelManager.instance.ExitPanel();
    }
    public void ShowTimer(string text)
    {
        timerText.text = text;
        // The exact string "Full" hides the countdown and shows the full indicator in its place.
        timerText.gameObject.SetActive(text != "Full");
        full.SetActive(text == "Full");
    }
    public void Share()
    {
        AudioManager.instance.PlaySound(SoundName.ButtonClick);
        SystemPorting.OpenShare();
    }
    public void Buy()
    {
        AudioManager.instance.PlaySound(SoundName.ButtonClick);
        // When strength is already at its maximum, nothing is charged or refilled.
        if (DataManager.GetStrengthCount() == DataManager.GetSteengthMax())
        {
            return;
        }
        if (PlayerPrefs.GetInt("FreeHeart") == 0)
        {
            // The flag is set before the button refresh below, so the panel switches to the priced
            // view straight away.
            PlayerPrefs.SetInt("FreeHeart", 1);
            DataManager.ChangeStrengthCount(DataManager.GetSteengthMax());
            // This static index is set before EnterPanel, so it is already in place when BonusGet
            // opens.
            PanelBonusGet.toolIndex = 6;
            PanelManager.instance.EnterPanel(PanelType.BonusGet);
            free.SetActive(PlayerPrefs.GetInt("FreeHeart") == 0);
            price.SetActive(!(PlayerPrefs.GetInt("FreeHeart") == 0));
        }
        else if (DataManager.GetGoldCount() >= DataManager.strengthPrice)
        {
            DataManager.ChangeGoldCount(-DataManager.strengthPrice);
            DataManager.ChangeStrengthCount(DataManager.GetSteengthMax());
            PanelBonusGet.toolIndex = 6;
            PanelManager.instance.EnterPanel(PanelType.BonusGet);
        }
        else
        {
            PanelManager.instance.EnterPanel(PanelType.GoldShop);
        }
    }
    public void BuyUnLimitLife()
    {
        if (DataManager.GetGoldCount() >= 49)
        {
            DataManager.ChangeGoldCount(-49);
            PanelBonusGet.toolIndex = 7;
            PanelManager.instance.EnterPanel(PanelType.BonusGet);
            // The purchase time is split across four keys: day of year, hour, minute and second.
            // No year is stored.
            PlayerPrefs.SetInt("UnLimitLife_Day", System.DateTime.Now.DayOfYear);
            PlayerPrefs.SetInt("UnLimitLife_Hour", System.DateTime.Now.Hour);
            PlayerPrefs.SetInt("UnLimitLife_Minute", System.DateTime.Now.Minute);
            PlayerPrefs.SetInt("UnLimitLife_Second", System.DateTime.Now.Second);
            DataManager.ChangeStrengthCount(DataManager.GetSteengthMax());
        }
        else
        {
            PanelManager.instance.EnterPanel(PanelType.GoldShop);
        }
    }

    public void ButAddMaxStrength()
    {
        if (DataManager.GetGoldCount() >= 39)
        {
            DataManager.ChangeGoldCount(-39);
            PanelBonusGet.toolIndex = 6;
            PanelManager.instance.EnterPanel(PanelType.BonusGet);
            // The stored maximum starts at 5 when the key is unset, so the first purchase saves 6.
            // The refill then calls GetSteengthMax after this increase.
            PlayerPrefs.SetInt("StengthMax", PlayerPrefs.GetInt("StengthMax", 5) + 1);
            DataManager.ChangeStrengthCount(DataManager.GetSteengthMax());
        }
        else
        {
            PanelManager.instance.EnterPanel(PanelType.GoldShop);
        }
    }
}
