using UnityEngine;

// On the object named "SystemNotify", which the platform tells of purchases.
public class SystemNotify : MonoBehaviour
{
    public void notifyItemBought(string id)
    {
        DataManager.ChangeGoldCount(DataManager.goldShopValue[int.Parse(id) - 1]);
    }
}
