/*
 * Shows a sale popup. Entering opens a mid-size system view and fills the gold label from the
 * shared shop values. Buy plays a click, sends a test notification when DataManager.isTest is set,
 * and then requests item 6.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelSaleOff : PanelBase
{
    public Text goldText;

    public override void OnEnter()
    {
        SystemPorting.OpenMid(true);
        base.OnEnter();
        ShowText();
    }

    public void ShowText()
    {
        goldText.text = DataManager.goldShopValue[5].ToString();
    }

    public void Exit()
    {
        PanelManager.instance.ExitPanel();
    }

    public void Buy()
    {
        AudioManager.instance.PlaySound(SoundName.ButtonClick);
        if (DataManager.isTest)
        {
            GameObject.Find("SystemNotify").GetComponent<SystemNotify>().notifyItemBought("6");
        }
        SystemPorting.BuyItem(6);
    }
}
