/*
 * Shows a target score with a check mark that pops in when the target is reached and is hidden
 * otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UI_ScoreTarget : MonoBehaviour
{
    public Text socreText;
    public GameObject mark;

    public void Initialize(int targetScore)
    {
        mark.SetActive(false);
        socreText.text = targetScore.ToString();
        
    }

    public void TargetComplete(bool isComplete)
    {
        if(isComplete == true)
        {
            // Only the change from hidden to shown is animated: the mark starts at triple scale,
            // shrinks to 1 in 0.3s, then punches. Repeated true calls do nothing.
            if (mark.activeSelf == false)
            {
                mark.transform.localScale = Vector3.one * 3;
                mark.transform.DOScale(Vector3.one, .3f).SetEase(Ease.InCubic).Play().OnComplete(() =>
                {
                    mark.transform.DOPunchScale(Vector3.one * 0.1f, 0.5f, 10, 1).Play();
                });
                mark.SetActive(true);
            }
        }
        else
        {
            mark.SetActive(false);
        }
        
    }

    public void ResetData()
    {
        socreText.text = "0";
        mark.SetActive(false);
    }
}
