/*
 * Shows three tool slots and lets the player spend a tool or shop for one. ShowTool redraws every
 * slot from DataManager and runs again whenever OnToolChange fires. UseTool and UnLockTool open
 * shop or unlock panels through PanelManager. A true tool status is treated as unavailable: the
 * slot is greyed out and UseTool ignores it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UI_ToolInPlay: MonoBehaviour
{
    public Image[] toolSlot;
    public Sprite[] toolSoltImage;

    public GameObject[] toolImage;
    public GameObject[] toolAdd;
    public Text[] toolCount;
    public GameObject[] toolCountSlot;

    public void Initialize()
    {
        // Subscribing keeps the slots in step with tool changes made anywhere; OnDestroy removes
        // the handler again when this object is destroyed.
        DataManager.OnToolChange += ShowTool;
        ShowTool();
    }

    void OnDestroy()
    {
        DataManager.OnToolChange -= ShowTool;
    }

    private void ShowTool()
    {
        for (int i = 0; i < 3; i++)
        {
            if (DataManager.GetToolStatus(i))
            {
                toolSlot[i].sprite = toolSoltImage[1];
                toolImage[i].GetComponent<Image>().color = Color.grey;
            }
            else
            {
                toolSlot[i].sprite = toolSoltImage[0];
                toolImage[i].GetComponent<Image>().color = Color.white;
            }
            ShowToolCount(i);
        }
    }

    private void ShowToolCount(int index)
    {
        // The add icon appears only for an available tool with none left, and the count only when
        // it is nonzero. The count backing is hidden only for an unavailable tool with a count of
        // zero.
        toolAdd[index].SetActive(DataManager.GetToolCount(index) == 0 && DataManager.GetToolStatus(index) == false);
        toolCount[index].gameObject.SetActive(DataManager.GetToolCount(index) != 0);

        toolCount[index].text = DataManager.GetToolCount(index).ToString();
        toolCountSlot[index].SetActive(
            (DataManager.GetToolStatus(index) && DataManager.GetToolCount(index) > 0) || !DataManager.GetToolStatus(index));
    }

    public void UseTool(int index)
    {
        if (GameManager.instance.isGameOver || DataManager.GetToolStatus(index))
            return;

        if (DataManager.GetToolCount(index) > 0)
        {
            AudioManager.instance.PlaySound(SoundName.UseTool);
            DataManager.ChangeToolCount(index, -1);    // 减少道具数量
            GameManager.instance.UseTool(index);
            // Lifetime use counter; GetInt returns 0 when the key is absent, so the first use
            // stores 1.
            PlayerPrefs.SetInt("ToolUseCount", PlayerPrefs.GetInt("ToolUseCount") + 1);
        }
        else
        {
            AudioManager.instance.PlaySound(SoundName.ButtonClick);
            // The index is set before entering so the shop panel can read which tool to offer.
            PanelToolShop2.toolIndex = index;
            PanelManager.instance.EnterPanel(PanelType.ToolShop2);
        }
    }

    public void UnLockTool()
    {
        
        // Only the first matching stage and tool pair opens the panel, and only while that tool's
        // status is still true.
        if (DataManager.stage == 6 && DataManager.GetToolStatus(0))
        {
            PanelToolUnLock.toolIndex = 0;
            PanelManager.instance.EnterPanel(PanelType.ToolUnLock);
        }
        else if (DataManager.stage == 12 && DataManager.GetToolStatus(1))
        {
            PanelToolUnLock.toolIndex = 1;
            PanelManager.instance.EnterPanel(PanelType.ToolUnLock);
        }
        else if (DataManager.stage == 14 && DataManager.GetToolStatus(2))
        {
            PanelToolUnLock.toolIndex = 2;
            PanelManager.instance.EnterPanel(PanelType.ToolUnLock);
        }
    }

    public IEnumerator ShowUnLockAni(int index)
    {
        EffectManager.instance.ShowToolUnLockEffect(index, toolImage[index].transform.position, 1.0f, 0.5f, false);
        // The slot is redrawn after the 1.5s effect, so the new look appears when the effect ends.
        // ShowBuyToolAni only waits and does not redraw.
        yield return new WaitForSeconds(1.5f);
        ShowTool();
        
    }

    public IEnumerator ShowBuyToolAni(int index)
    {
        EffectManager.instance.ShowToolUnLockEffect(index, toolImage[index].transform.position, 1.0f, 0.5f, true);
        yield return new WaitForSeconds(1.0f);
    }

    public void ResetData()
    {
        
    }
}
