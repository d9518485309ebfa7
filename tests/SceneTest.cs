using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on a new scene with the managers every panel calls, empty PlayerPrefs and the
// game's statics as a fresh start leaves them.
public abstract class SceneTest
{
    protected PanelManager panels;
    protected EffectManager effects;

    /// <summary>
    /// Tests share statics and PlayerPrefs, so they run one at a time and each resets them here.
    /// </summary>
    protected SceneTest()
    {
        Host.Reset();
        PlayerPrefs.DeleteAll();
        SystemPorting.SetPaid(false);
        UnityEngine.Random.InitState(1);
        DataManager.unDoPrice = 1;
        DataManager.stage = 0;
        PanelManager.canExitPanel = true;
        PanelSpin.isSpining = true;
        PanelContinue.spinBonus = new int[3];
        FeedController.bonus.Clear();
        panels = Host.Scene<PanelManager>(3);
        Host.Scene<AudioManager>(3);
        Host.Scene<SceneManager>(3);
        Host.Scene<GameManager>(3);
        effects = Host.Scene<EffectManager>(3);
        // Flying tools are clones of an Image, which Fly() finds by name.
        effects.toolUnLockPrefab = Host.Scene<Image>(3).gameObject;
        // Short gold needs a gold shop panel to open.
        Panel<PanelBase>("GoldShop");
    }

    // A panel of the scene: a child of PanelManager named as its PanelType member, closed.
    protected T Panel<T>(string name, int length = 3) where T : PanelBase
    {
        T panel = Host.Scene<T>(length, name);
        panel.transform.SetParent(panels.transform);
        panel.gameObject.SetActive(false);
        return panel;
    }

    // The name of the panel on top, or null.
    protected string Top()
    {
        // Inactive panels are skipped by default, so only open ones count, the last in hierarchy
        // order on top.
        PanelBase[] open = Array.FindAll(panels.GetComponentsInChildren<PanelBase>(), p => p.transform.parent == panels.transform);
        return open.Length > 0 ? open[open.Length - 1].name : null;
    }

    protected static void Unlock(int levels)
    {
        // Stage 1 is never written; levels below 2 write nothing.
        for (int i = 2; i <= levels; i++) PlayerPrefs.SetInt("Stage" + i, 1);
    }
}
