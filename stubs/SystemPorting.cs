// Stand-in for SystemPorting, the platform bridge for ads, sharing and in-app billing: the ads and the
// share sheet show nothing, and billing answers unpaid, so a purchase grants nothing. Only a test's own
// call to SetPaid marks purchases paid; BuyItem then reports the item as the platform does, to the
// object named "SystemNotify".
using UnityEngine;

public static class SystemPorting
{
    static bool paid;

    public static void SetPaid(bool value)
    {
        paid = value;
    }

    public static void OpenSmall(bool show)
    {
    }

    public static void OpenMid(bool show)
    {
    }

    public static void OpenShare()
    {
    }

    public static void BuyItem(int id)
    {
        if (paid)
        {
            GameObject.Find("SystemNotify").SendMessage("notifyItemBought", id.ToString());
        }
    }
}
