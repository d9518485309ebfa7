/*
 * Numbers the child level buttons of one map slice and moves a shared highlight onto the target
 * level. OnEnable and ChangeButton both call SetLevelButton, which picks the target, renumbers,
 * shows or hides and refreshes each button, and tweens the highlight onto the matching one.
 */
using DG.Tweening;
using UnityEngine;

public class MapSliced : MonoBehaviour {   
    private LevelButton[] levelButton;
    public int index;
    public int buttonCount;
    public GameObject light;

    bool isFirst = true;
    
    void OnEnable() {
        SetLevelButton();
    }

    public void SetLevelButton() {
        // Scans down from the last level and keeps the highest-numbered level whose stage status
        // is false; stays 1 if every status is true.
        int minNoFinish = 1;
        for (int i = LevelButtonManager.levelCount; i > 0; i--) {
            if (!DataManager.GetStageStatus(i)) {
                minNoFinish = i;
                break;
            }
        }

        levelButton = GetComponentsInChildren<LevelButton>(true);
        for (int i = 0; i < levelButton.Length; i++) {
            // Numbers run on from the slice offset, e.g. index 1 and buttonCount 0 give 44, 45, 46
            // for i = 0, 1, 2.
            levelButton[i].index = index * 43 + buttonCount + i + 1;
            if (levelButton[i].index > LevelButtonManager.levelCount) {
                levelButton[i].gameObject.SetActive(false);
            } else {
                levelButton[i].gameObject.SetActive(true);
            }
            if (levelButton[i].index < 0) {
                levelButton[i].index = 0;
            }
            levelButton[i].ShowStatus();
            
            if (levelButton[i].index == minNoFinish) {
                // On the first pass only, the highlight is snapped onto the previous button, so
                // the reparent below keeps that spot and the tween slides it across.
                if (isFirst) {
                    isFirst = false;
                    if (i > 0) {
                        light.transform.SetParent(levelButton[i - 1].transform);
                        light.transform.localPosition = Vector3.zero;
                    }
                }
                light.SetActive(true);
                light.transform.SetParent(levelButton[i].transform);
                light.transform.localScale = Vector3.one;

                var effect = light.transform.GetChild(0).gameObject;
                effect.SetActive(false);

              
                light.transform.DOLocalMove(Vector3.zero, 1).Play().SetDelay(0.8f).OnComplete(()=> {
                    effect.SetActive(true);
                });
            } else if (light.transform.parent == levelButton[i].transform) {
                light.SetActive(false);
            }
        }
    }

    public void ChangeButton(int x) {
        index += x;
        SetLevelButton();
    }
}
