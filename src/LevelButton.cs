/*
 * Labels a level button with its index and shows the lock only while DataManager.GetStageStatus
 * reports the level locked.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour
{
    public int index;
    public Text levelText;
    public GameObject lockGo;

    public void ShowStatus()
    {
        levelText.text = index.ToString();
        lockGo.SetActive(DataManager.GetStageStatus(index));
    }
}
