/*
 * Runs an eight-segment prize wheel. While idle, the wheel turns once per second without end and
 * the pointer wobbles. Spin either starts a result spin or, after a result, resets to the idle
 * state; the static isSpining flag decides which. A start is free once, while the saved CanSpin is
 * 1 and FreeSpin is 0; otherwise it costs spinPrice gold, or it opens the gold shop if gold is
 * short. When the six-second spin lands, Bonus shows the won tool and credits it to
 * PanelContinue.spinBonus and GameManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class PanelSpin : PanelBase
{
    public GameObject spinBg;
    public GameObject light;
    public GameObject clickMask;
    public GameObject pointer;
    //Text
    public GameObject textStop;
    public GameObject textStopGold;
    public GameObject textPlayOn;
    public GameObject stopButton;
    public Image exitButton;
    //toolResult
    public GameObject mask;
    public Image toolImage;
    public Sprite[] toolSprite;
    /// <summary>
    /// True means the next Spin press starts a spin. It turns false when a spin lands and true
    /// again on the following press. Because it is static, it keeps its value between panel
    /// openings and across instances.
    /// </summary>
    public static bool isSpining = true;
    //第三格最多一次
    public static bool canSpinTool2 = true;

    private void Start()
    {
        // Start also runs OnEnter, so the idle animation and the button state are set when the
        // object first starts.
        OnEnter();
    }

    public override void GetData()
    {
        base.GetData();
    }

    public override void OnEnter()
    {
        base.OnEnter();
        light.SetActive(false);

        // Any running wheel tween is killed before the angle is zeroed; otherwise the old tween
        // would keep rotating on top of the new loop.
        spinBg.transform.DOKill();
        spinBg.transform.localEulerAngles = Vector3.zero;
        // LocalAxisAdd with an incremental loop adds another -360 degrees each second, which gives
        // a steady turn with no jump when the loop restarts.
        spinBg.transform.DOLocalRotate(new Vector3(0, 0, -360), 1, RotateMode.LocalAxisAdd).Play().SetLoops(-1,LoopType.Incremental).SetEase(Ease.Linear);

        pointer.transform.DOKill();
        pointer.transform.localEulerAngles = Vector3.zero;
        // The pointer swings to 20 degrees and then yoyos between 20 and 30 without end, until
        // StopPointer kills it.
        pointer.transform.DORotate(new Vector3(0, 0, 20), 0.1f, RotateMode.Fast).SetEase(Ease.OutQuad).Play().OnComplete(() =>
        {
            pointer.transform.DORotate(new Vector3(0, 0, 30), 0.1f, RotateMode.Fast).Play().SetEase(Ease.OutQuad).SetLoops(-1, LoopType.Yoyo);
        });

        ShowButton();

        canSpinTool2 = true;
    }

    public void Exit()
    {
        PanelManager.instance.ExitPanel();
    }

    public void Spin()
    {
        AudioManager.instance.PlaySound(SoundName.ButtonClick);
        // Random.Range with integers excludes the upper bound, so index is 0 to 7, one value per
        // 45-degree segment.
        int index = Random.Range(0, 8);
        if(index == 2)
        {
            if (canSpinTool2)
            {
                canSpinTool2 = false;
            }
            else
            {
                index = 3;
            }
        }
        light.SetActive(false);
        // Free path: the wheel costs nothing only while CanSpin is 1 and FreeSpin is still 0.
        if(PlayerPrefs.GetInt("CanSpin") == 1 && PlayerPrefs.GetInt("FreeSpin") == 0)
        {
            if (isSpining)
            {
                // During a spin, the click mask blocks input, the panel cannot be exited, and the
                // exit and stop buttons are grayed to half brightness.
                clickMask.SetActive(true);
                PanelManager.canExitPanel = false;
                exitButton.color = new Color(0.5f, 0.5f, 0.5f, 1);
                spinBg.transform.DOKill();
                // Passing true includes inactive children, so the hidden stop texts are grayed
                // too. The arrays are kept so the completion callback can restore their colors.
                Image[] image = stopButton.GetComponentsInChildren<Image>(true);
                Text[] text = stopButton.GetComponentsInChildren<Text>(true);
                for (int i = 0; i < image.Length; i++)
                {
                    image[i].color = new Color(0.5f, 0.5f, 0.5f, 1);
                }
                for (int i = 0; i < text.Length; i++)
                {
                    text[i].color = new Color(0.5f, 0.5f, 0.5f, 1);
                }

                StartCoroutine(StopPointer());

                // The added angle first cancels the current angle, then adds three full turns plus
                // index segments, so the wheel always stops at -index*45 degrees. Example: at z
                // 100 with index 3, it adds -1080-100-135 = -1315 and ends at -1215, which is -135
                // modulo 360. OutQuad over six seconds slows the wheel to a stop.
                spinBg.transform.DOLocalRotate(new Vector3(0, 0, -360 * 3 - spinBg.transform.localEulerAngles.z - index * 45), 6, RotateMode.LocalAxisAdd)
                .Play()
                .SetEase(Ease.OutQuad)
                .OnComplete(() =>
                {
                    // On landing, input is released, the play-on text replaces both stop texts,
                    // and the buttons regain full color. isSpining turns false, so the next press
                    // resets the wheel.
                    light.SetActive(true);
                    clickMask.SetActive(false);
                    textStop.SetActive(false);
                    textStopGold.SetActive(false);
                    textPlayOn.SetActive(true);
                    isSpining = false;
                    for (int i = 0; i < image.Length; i++)
                    {
                        image[i].color = new Color(1, 1, 1, 1);
                    }
                    for (int i = 0; i < text.Length; i++)
                    {
                        text[i].color = new Color(1, 1, 1, 1);
                    }
                    Bonus(index);
                });
                // The free spin is marked as used as soon as it starts. Every later spin then goes
                // through the gold path, and ShowButton shows the gold text.
                PlayerPrefs.SetInt("FreeSpin",1);
            }
            else
            {
                // Reset branch: a result is on screen, so this press allows exiting again, hides
                // the result mask, and restarts the pointer wobble and the idle wheel loop.
                PanelManager.canExitPanel = true;
                pointer.transform.DORotate(new Vector3(0, 0, 20), 0.1f, RotateMode.Fast).SetEase(Ease.OutQuad).Play().OnComplete(() =>
                {
                    pointer.transform.DORotate(new Vector3(0, 0, 30), 0.1f, RotateMode.Fast).Play().SetEase(Ease.OutQuad).SetLoops(-1, LoopType.Yoyo);
                });
                mask.SetActive(false);
                exitButton.color = new Color(1, 1, 1, 1);
                isSpining = true;
                ShowButton();

                spinBg.transform.DOKill();
                spinBg.transform.localEulerAngles = Vector3.zero;
                spinBg.transform.DOLocalRotate(new Vector3(0, 0, -360), 1, RotateMode.LocalAxisAdd).Play().SetLoops(-1, LoopType.Incremental).SetEase(Ease.Linear);
            }
        }
        else
        {
            if (isSpining)
            {
                // Gold is deducted only when the balance covers spinPrice. With too little gold,
                // no spin starts and the gold shop opens instead.
                if (DataManager.GetGoldCount() >= DataManager.spinPrice)
                {
                    clickMask.SetActive(true);
                    PanelManager.canExitPanel = false;
                    exitButton.color = new Color(0.5f, 0.5f, 0.5f, 1);
                    DataManager.ChangeGoldCount(-DataManager.spinPrice);
                    Image[] image = stopButton.GetComponentsInChildren<Image>(true);
                    Text[] text = stopButton.GetComponentsInChildren<Text>(true);
                    for (int i = 0; i < image.Length; i++)
                    {
                        image[i].color = new Color(0.5f, 0.5f, 0.5f, 1);
                    }
                    for (int i = 0; i < text.Length; i++)
                    {
                        text[i].color = new Color(0.5f, 0.5f, 0.5f, 1);
                    }
                    //暂停旋转动画
                    spinBg.transform.DOKill();
                    StartCoroutine(StopPointer());
                    // The landing angle matches the free spin: the wheel ends at -index*45 degrees
                    // whatever angle it had when the loop was killed.
                    spinBg.transform.DOLocalRotate(new Vector3(0, 0, -360 * 3 - spinBg.transform.localEulerAngles.z - index * 45), 6, RotateMode.LocalAxisAdd)
                        .Play()
                        .SetEase(Ease.OutQuad)
                        .OnComplete(() =>
                        {
                            clickMask.SetActive(false);
                            light.SetActive(true);
                            textStop.SetActive(false);
                            textStopGold.SetActive(false);
                            textPlayOn.SetActive(true);
                            isSpining = false;
                            for (int i = 0; i < image.Length; i++)
                            {
                                image[i].color = new Color(1, 1, 1, 1);
                            }
                            for (int i = 0; i < text.Length; i++)
                            {
                                text[i].color = new Color(1, 1, 1, 1);
                            }
                            Bonus(index);
                        });
                }
                else
                {
                    PanelManager.instance.EnterPanel(PanelType.GoldShop);
                }
            }
            else
            {
                // Resetting after a paid spin charges nothing, because gold is taken only when a
                // spin starts.
                PanelManager.canExitPanel = true;
                pointer.transform.DORotate(new Vector3(0, 0, 20), 0.1f, RotateMode.Fast).SetEase(Ease.OutQuad).Play().OnComplete(() =>
                {
                    pointer.transform.DORotate(new Vector3(0, 0, 30), 0.1f, RotateMode.Fast).Play().SetEase(Ease.OutQuad).SetLoops(-1, LoopType.Yoyo);
                });
                mask.SetActive(false);
                exitButton.color = new Color(1, 1, 1, 1);
                isSpining = true;
                ShowButton();

                spinBg.transform.DOKill();
                spinBg.transform.localEulerAngles = Vector3.zero;
                spinBg.transform.DOLocalRotate(new Vector3(0, 0, -360), 1, RotateMode.LocalAxisAdd).Play().SetLoops(-1, LoopType.Incremental).SetEase(Ease.Linear);
            }
        }
    }

    //显示停止还是再玩
    private void ShowButton()
    {
        // This uses the same free-spin test as Spin, so the free stop text shows while the free
        // spin is unused and the gold stop text shows otherwise.
        if(PlayerPrefs.GetInt("CanSpin") == 1 && PlayerPrefs.GetInt("FreeSpin")==0)
        {
            textStop.SetActive(true);
            textStopGold.SetActive(false);
            textPlayOn.SetActive(false);
        }
        else
        {
            textStop.SetActive(false);
            textStopGold.SetActive(true);
            textPlayOn.SetActive(false);
        }
    }

    /// <summary>
    /// index must be 0 to 7, matching both the landing segment and the toolSprite order, so
    /// toolSprite needs at least eight entries.
    /// </summary>
    private void Bonus(int index)
    {
        AudioManager.instance.PlaySound(SoundName.BonusGet);
        mask.SetActive(true);
        toolImage.sprite = toolSprite[index];
        toolImage.SetNativeSize();
        // Each case adds to one spinBonus slot and calls UseTool with the same number. Results 0
        // and 6 credit slot 2, the odd results credit slot 0, result 2 credits slot 1, and result
        // 4 credits both slot 0 and slot 2.
        switch (index)
        {
            case 0:
                PanelContinue.spinBonus[2]++;
                GameManager.instance.UseTool(2);
                break;
            case 1:
                PanelContinue.spinBonus[0] += 1;
                GameManager.instance.UseTool(0);
                break;
            case 2:
                PanelContinue.spinBonus[1]++;
                GameManager.instance.UseTool(1);
                // Only this result also re-enables GameManager's eventSystem object.
                GameManager.instance.eventSystem.SetActive(true);
                break;
            case 3:
                PanelContinue.spinBonus[0] += 1;
                GameManager.instance.UseTool(0);
                break;
            case 4:
                PanelContinue.spinBonus[0] ++;
                PanelContinue.spinBonus[2] ++;
                GameManager.instance.UseTool(0);
                GameManager.instance.UseTool(2);
                break;
            case 5:
                PanelContinue.spinBonus[0] += 1;
                GameManager.instance.UseTool(0);
                break;
            case 6:
                PanelContinue.spinBonus[2]++;
                GameManager.instance.UseTool(2);
                break;
            case 7:
                PanelContinue.spinBonus[0] += 1;
                GameManager.instance.UseTool(0);
                break;
        }
    }

    IEnumerator StopPointer()
    {
        // It waits five of the six spin seconds, then ends the wobble and turns the pointer back
        // by its own angle. The pointer therefore rests at zero by the time the wheel finishes.
        yield return new WaitForSeconds(5);
        pointer.transform.DOKill();
        pointer.transform.DOLocalRotate(new Vector3(0, 0, -pointer.transform.localEulerAngles.z), 1, RotateMode.LocalAxisAdd).Play();
    }
}
