/*
 * Shows a newly unlocked tool and grants one unit when it is claimed. Entering clears the tool's
 * status through DataManager.SetToolStatus and shows its sprite and label. Cliam clears the status
 * again, adds one to the count, starts the unlock animation in the level map or the in-game tool
 * bar, and only then exits.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PanelToolUnLock : PanelBase
{
    public PanelLevel panelLevel;
    public Image toolImage;
    public GameObject toolLight;
    public GameObject[] textGo;
    public Sprite[] toolSprite;
    public static int toolIndex;

    public override void GetData()
    {
        base.GetData();
        toolLight.transform.DOLocalRotate(new Vector3(0, 0, -360), 4, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1, LoopType.Incremental).Play();
        // Cliam hides the image, so it is turned back on here and in OnEnter for the next showing.
        toolImage.gameObject.SetActive(true);
    }

    public override void OnEnter()
    {
        SystemPorting.OpenMid(true);
        ShowUnLock();
        base.OnEnter();
        toolImage.gameObject.SetActive(true);
    }

    public void Exit()
    {
        PanelManager.instance.ExitPanel();
    }

    public void Cliam()
    {
        AudioManager.instance.PlaySound(SoundName.ButtonClick);
        DataManager.SetToolStatus(toolIndex, false);
        DataManager.ChangeToolCount(toolIndex, 1);
        if (SceneManager.instance.nowScene == SceneType.Level)
        {
            // This uses the panelLevel field assigned on the component, whereas the shops look
            // PanelLevel up by name.
            PanelManager.instance.StartCoroutine(panelLevel.ShowUnLockAni(toolIndex));
            toolImage.gameObject.SetActive(false);
        }
        else
        {
            GameUIManager.instance.toolInPlay.StartCoroutine(GameUIManager.instance.toolInPlay.ShowUnLockAni(toolIndex));
            toolImage.gameObject.SetActive(false);
        }
        Exit();
    }

    private void ShowUnLock()
    {
        DataManager.SetToolStatus(toolIndex, false);
        toolImage.sprite = toolSprite[toolIndex];
        toolImage.SetNativeSize();
        for (int i = 0; i < textGo.Length; i++)
        {
            textGo[i].SetActive(i == toolIndex);
        }
    }
}
