/// <summary>
/// Panel names that PanelManager.EnterPanel looks up as child object names.
/// </summary>
public enum PanelType
{
    Animal,
    BigGiftBonusGet,
    BonusGet,
    BoxBonus,
    FarmCapacity,
    GoldShop,
    LivesShop,
    SaleOff,
    Skin,
    Spin,
    ToolShop,
    ToolShop2,
    ToolUnLock,
    ToolUseTip
}
