/*
 * Keeps player progress in PlayerPrefs under string keys, and keeps shared prices and shop values
 * in static fields. Every getter reads PlayerPrefs on each call, so a change shows at once. Gold,
 * silver and tool changes each raise their event after their own write. Lives and tools are
 * clamped, and per-animal keys join type and index with an underscore.
 */
using System;
using UnityEngine;

public static class DataManager
{
    public static bool isTest = false;
    public static int stage;
    public static int unDoPrice = 1;
    public static int spinPrice = 10;
    public static int strengthPrice = 10;
    public static int toolMax = 99;
    /// <summary>
    /// Gold per store item: SystemNotify indexes this by the bought id minus 1, so id 1 gives 10
    /// and id 6 gives 150.
    /// </summary>
    public static int[] goldShopValue = new int[] { 10, 60, 130, 280, 600, 150 };
    public static int[] giftToolValue = new int[] { 3, 5 };
    public static int[] giftGoldValue = new int[] { 50, 100 };

    public static event Action OnGoldChange;
    public static event Action OnSliverChange;
    public static event Action OnToolChange;

    public static int GetGoldCount()
    {
        return PlayerPrefs.GetInt("Gold");
    }

    public static void ChangeGoldCount(int value)
    {
        PlayerPrefs.SetInt("Gold", GetGoldCount() + value);
        if (OnGoldChange != null)
        {
            OnGoldChange();
        }
    }

    public static int GetSliverCount()
    {
        return PlayerPrefs.GetInt("Sliver");
    }

    // Silver that would fall below 0 takes gold, 1000 silver a gold.
    public static void ChangeSliverCount(int value)
    {
        int sliver = GetSliverCount() + value;
        if (sliver < 0)
        {
            // Rounds the shortfall up to whole gold. Silver 200 with value -1500 gives -1300, so
            // gold is (999 + 1300) / 1000 = 2 and silver ends at 700.
            int gold = (999 - sliver) / 1000;
            sliver += gold * 1000;
            ChangeGoldCount(-gold);
        }
        PlayerPrefs.SetInt("Sliver", sliver);
        if (OnSliverChange != null)
        {
            OnSliverChange();
        }
    }

    public static int GetToolCount(int index)
    {
        return PlayerPrefs.GetInt("Tool" + index);
    }

    public static void ChangeToolCount(int index, int value)
    {
        // Clamped to 0..toolMax, so 98 + 3 stores 99. OnToolChange fires even when the clamp
        // leaves the count unchanged.
        PlayerPrefs.SetInt("Tool" + index, Mathf.Clamp(GetToolCount(index) + value, 0, toolMax));
        if (OnToolChange != null)
        {
            OnToolChange();
        }
    }

    // true while the tool is locked
    public static bool GetToolStatus(int index)
    {
        // With no key stored, the tool reads as locked.
        return PlayerPrefs.GetInt("ToolLock" + index, 1) == 1;
    }

    public static void SetToolStatus(int index, bool isLock)
    {
        PlayerPrefs.SetInt("ToolLock" + index, isLock ? 1 : 0);
    }

    public static int GetUnDoCount()
    {
        return PlayerPrefs.GetInt("UnDo");
    }

    public static void ChangeUnDoCount(int value)
    {
        PlayerPrefs.SetInt("UnDo", GetUnDoCount() + value);
    }

    public static int GetStrengthCount()
    {
        // An unset count reads as the maximum, so a new player starts with full lives.
        return PlayerPrefs.GetInt("Strength", GetSteengthMax());
    }

    public static void ChangeStrengthCount(int value)
    {
        // Clamped to 0..max, so 4 + 3 with max 5 stores 5.
        PlayerPrefs.SetInt("Strength", Mathf.Clamp(GetStrengthCount() + value, 0, GetSteengthMax()));
    }

    public static int GetSteengthMax()
    {
        return PlayerPrefs.GetInt("StengthMax", 5);
    }

    // true while the level is locked
    public static bool GetStageStatus(int index)
    {
        // Levels 0 and 1 are never locked; a higher level stays locked until its Stage key holds a
        // non-zero value.
        return index > 1 && PlayerPrefs.GetInt("Stage" + index) == 0;
    }

    public static int GetAniCount(int type)
    {
        return PlayerPrefs.GetInt("Animal" + type);
    }

    public static void ChangeAniCount(int type, int value)
    {
        PlayerPrefs.SetInt("Animal" + type, GetAniCount(type) + value);
    }

    public static int GetAnimalAllCount()
    {
        int count = 0;
        for (int i = 0; i < FeedController.animalPriceValue.Length; i++)
        {
            count += GetAniCount(i);
        }
        return count;
    }

    public static int GetFarmCapacity()
    {
        return PlayerPrefs.GetInt("FarmCapacity", 10);
    }

    public static bool GetAnimalHungry(int type, int index)
    {
        return PlayerPrefs.GetInt("AnimalHungry" + type + "_" + index, 1) == 1;
    }

    // An animal that stops being hungry has been fed: its clock starts now.
    public static void SetAnimalHungry(int type, int index, bool isHungry)
    {
        PlayerPrefs.SetInt("AnimalHungry" + type + "_" + index, isHungry ? 1 : 0);
        if (!isHungry)
        {
            // Ticks are a long, wider than the int that PlayerPrefs stores, so they are kept as
            // text.
            PlayerPrefs.SetString("AnimalTime" + type + "_" + index, DateTime.Now.Ticks.ToString());
        }
    }

    public static DateTime GetAnimalTime(int type, int index)
    {
        // With no stored time this gives now, so such an animal reads as just fed.
        return new DateTime(long.Parse(PlayerPrefs.GetString("AnimalTime" + type + "_" + index, DateTime.Now.Ticks.ToString())));
    }

    // Sets the time on the newest animal of the type.
    public static void ResetAnimalTime(int type, DateTime time)
    {
        // The index is the type's count at call time. With 2 animals, after ChangeAniCount(type,
        // 1) this writes AnimalTime{type}_3.
        PlayerPrefs.SetString("AnimalTime" + type + "_" + GetAniCount(type), time.Ticks.ToString());
    }
}
