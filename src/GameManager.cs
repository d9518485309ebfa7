/*
 * Holds a level's play state and applies tools. UseTool pushes every tool index it gets and starts
 * an EffectManager effect for indexes 0 to 2. Tool 1 also turns eventSystem off until
 * OpenEventSystem, invoked one second later, turns it back on. UnDo pops one record unless the
 * game is over or none is left. The combo coroutines wait half a second, add to the hand count and
 * show the total.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    public int currentBlueCard;
    public int blueCardCount;
    public int targetCombo;
    public int currentTargetCombo;
    public int currentCombo;
    public int targetScore;
    public int currentStarCount;
    public bool isGameOver;
    public Vector3 usedPos;
    public GameObject eventSystem;
    public int handCardCount;
    public UI_HandCardCount handCard;
    private Stack<int> step = new Stack<int>();

    void Awake()
    {
        instance = this;
    }

    public void UseTool(int index)
    {
        step.Push(index);
        if (index == 0)
        {
            EffectManager.instance.ShowJokerLight(0);
        }
        else if (index == 1)
        {
            eventSystem.SetActive(false);
            EffectManager.instance.ShowLevelTool1();
            Invoke("OpenEventSystem", 1f);
        }
        else if (index == 2)
        {
            EffectManager.instance.ShowTool2AniEffect(usedPos, 0.5f);
        }
    }

    void OpenEventSystem()
    {
        eventSystem.SetActive(true);
    }

    public bool UnDo()
    {
        if (isGameOver || step.Count == 0)
        {
            return false;
        }
        // Only the record is removed; true tells the caller a step was taken back.
        step.Pop();
        return true;
    }

    public IEnumerator ComboBonusNormal(int count, int value)
    {
        yield return new WaitForSeconds(0.5f);
        handCardCount += count;
        handCard.ShowHandCount(handCardCount);
    }

    public IEnumerator ComboBonusJoker(int count)
    {
        yield return new WaitForSeconds(0.5f);
        handCardCount += count;
        handCard.ShowHandCount(handCardCount);
        EffectManager.instance.ShowJokerLight(0);
    }
}
