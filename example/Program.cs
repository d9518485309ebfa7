// The start: plays Unity's part for the play scene through the stand-in in stubs/. It builds the objects
// that a tool's unlock, purchase and use touch, then clicks as a player would, the clock running between.
using System;
using UnityEngine;
using UnityEngine.UI;

class Program
{
    static void Main()
    {
        PanelManager panels = Host.Scene<PanelManager>(3);
        PanelToolUnLock unLock = Host.Scene<PanelToolUnLock>(3, "ToolUnLock");
        PanelToolShop2 shop = Host.Scene<PanelToolShop2>(3, "ToolShop2");
        PanelBase goldShop = Host.Scene<PanelBase>(3, "GoldShop");
        // EnterPanel finds panels by name among PanelManager's children, so each panel goes under
        // it, hidden until entered.
        foreach (PanelBase panel in new PanelBase[] { unLock, shop, goldShop })
        {
            panel.transform.SetParent(panels.transform);
            panel.gameObject.SetActive(false);
        }
        Host.Scene<AudioManager>(3);
        EffectManager effects = Host.Scene<EffectManager>(3);
        effects.toolUnLockPrefab = Host.Scene<Image>(3).gameObject;
        Host.Scene<SceneManager>(3).nowScene = SceneType.Game;
        Host.Scene<GameManager>(3);
        UI_ToolInPlay tools = Host.Scene<GameUIManager>(3).toolInPlay;
        foreach (GameObject tool in tools.toolImage) tool.AddComponent<Image>();
        tools.Initialize();
        UI_UnDoButton unDo = Host.Scene<UI_UnDoButton>(3);
        unDo.Initialize();
        Host.Scene<SystemNotify>(3);

        DataManager.ChangeGoldCount(30);
        DataManager.stage = 6;
        Step("start", () => { });
        Step("UnLockTool", tools.UnLockTool);
        Step("Cliam", unLock.Cliam);
        Step("UseTool(0)", () => tools.UseTool(0));
        Step("UseTool(0), none left", () => tools.UseTool(0));
        Step("buy the pack of 3", shop.buyButton[1].onClick.Invoke);
        Step("UseTool(0)", () => tools.UseTool(0));
        Step("UnDo", unDo.UnDo);
    }

    /// <summary>
    /// Runs one click, then plays two seconds (100 frames of 0.02 s), long enough for the
    /// one-second invokes and 1.5-second coroutines it starts to finish. Then it prints the state.
    /// </summary>
    static void Step(string click, Action action)
    {
        action();
        Host.Run(2);
        // Only direct children of PanelManager count. EnterPanel makes each entered panel the last
        // sibling, so the last one found is printed as the panel on top.
        PanelBase[] open = Array.FindAll(PanelManager.instance.GetComponentsInChildren<PanelBase>(), p => p.transform.parent == PanelManager.instance.transform);
        // With no undo tokens, the undo column shows DataManager.unDoPrice instead.
        Console.WriteLine("{0,-22} gold {1,3}  tool 0: {2} {3,-8}  undo: {4}  on top: {5}", click, DataManager.GetGoldCount(),
            DataManager.GetToolCount(0), DataManager.GetToolStatus(0) ? "locked" : "unlocked",
            DataManager.GetUnDoCount() > 0 ? DataManager.GetUnDoCount() + " tokens" : "price " + DataManager.unDoPrice,
            open.Length > 0 ? open[open.Length - 1].name : "none");
    }
}
