/*
 * Drives a score progress bar with three stars. ShowSlider turns the score into a fill fraction,
 * sets GameManager's star count from it at once, and tweens the bar toward it. Each tween update
 * moves a glow along the bar and passes the animated fill to ShowStar, so stars light up only as
 * the bar actually passes 0.30, 0.54 and 0.78.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UI_StarSlider : MonoBehaviour
{
    public GameObject[] star;
    public GameObject[] light;
    public Image slider;
    public GameObject sliderLight;
    public GameObject startPos;
    public GameObject endPos;
    private Queue<Tween> sliderTween = new Queue<Tween>();

    public void Initialize()
    {
        for (int i = 0; i < star.Length; i++)
            star[i].SetActive(false);
        slider.fillAmount = 0f;
        sliderLight.SetActive(false);
    }

    public void ShowSlider(float currentScore)
    {
        // A full bar equals 10/3 of the target score, so reaching the target gives exactly 0.3,
        // the first star. For example, a target of 300 makes the full bar 1000, and scores of 300,
        // 540 and 780 give one, two and three stars.
        float targetFill = currentScore / (GameManager.instance.targetScore * 10f /3);

        // The star count follows the final fill rather than the animated one, so it is already
        // correct while the bar is still moving.
        if(targetFill < 0.3f)
        {
            GameManager.instance.currentStarCount = 0;
        }
        else if(targetFill >= 0.3f && targetFill < 0.54f)
        {
            GameManager.instance.currentStarCount = 1;
        }
        else if(targetFill >= 0.54f && targetFill < 0.78f)
        {
            GameManager.instance.currentStarCount = 2;
        }
        else if(targetFill >= 0.78f)
        {
            GameManager.instance.currentStarCount = 3;
        }

        // The duration is ten times the change in fill, capped at 0.6s: a change of 0.03 takes
        // 0.3s, and any change of 0.06 or more takes 0.6s.
        float speedTime = Mathf.Abs(slider.fillAmount - targetFill) * 10f;
        speedTime = speedTime > 0.6f ? 0.6f : speedTime;
        // Killing the running fill tween lets the new one start from wherever the bar is now.
        slider.DOKill(false);
        slider
            .DOFillAmount(targetFill, speedTime)
            .SetEase(Ease.Linear)
            .Play()
            .OnUpdate(() =>
            {
                // The glow hides near empty and near full, and is placed by lerping between the
                // two marker positions with the fill as the factor.
                sliderLight.SetActive(slider.fillAmount > 0.01f && slider.fillAmount < 0.995f);
                sliderLight.transform.localPosition = Vector3.Lerp(startPos.transform.localPosition, endPos.transform.localPosition, slider.fillAmount);
                ShowStar(slider.fillAmount);
            });
    }

    private void ShowStar(float fillAmount)
    {
        // These thresholds match ShowSlider's. In each band the lower stars are switched on
        // without animation and the higher ones off; only a star that was hidden gets the pop and
        // the sound.
        if(fillAmount < 0.30f)
        {
            star[0].SetActive(false);
            star[1].SetActive(false);
            star[2].SetActive(false);
        }
        else if (fillAmount >= 0.30f && fillAmount < 0.54f)
        {
            if (star[0].activeSelf == false)
            {
                // The light is reset to full size each time the star pops and shrinks away after
                // the punch. DOKill drops any earlier pop still running on this star.
                light[0].transform.localScale = Vector3.one;
                star[0].transform.DOKill(false);
                star[0].transform.localScale = Vector3.one * 3f;
                star[0].transform.DOScale(Vector3.one, .3f).SetEase(Ease.InQuad).Play().OnComplete(() =>
                {
                    star[0].transform.DOPunchScale(Vector3.one * 0.1f, 0.5f, 10, 1).Play()
                    .OnComplete(() =>
                    {
                        light[0].transform.DOScale(Vector3.zero, 0.5f).Play();
                    });
                });
        
                star[0].SetActive(true);
                AudioManager.instance.PlaySound(SoundName.PlayStar);
            }
            star[1].SetActive(false);
            star[2].SetActive(false);
        }
        else if (fillAmount >= 0.54f && fillAmount < 0.78f)
        {
            
            star[0].SetActive(true);
            if (star[1].activeSelf == false)
            {
                light[1].transform.localScale = Vector3.one;
                star[1].transform.DOKill(false);
                star[1].transform.localScale = Vector3.one * 3f;
                star[1].transform.DOScale(Vector3.one, .3f).SetEase(Ease.InQuad).Play().OnComplete(() =>
                {
                    star[1].transform.DOPunchScale(Vector3.one * 0.1f, 0.5f, 10, 1).Play()
                    .OnComplete(() =>
                    {
                        light[1].transform.DOScale(Vector3.zero, 0.5f).Play();
                    });
                });
                
                star[1].SetActive(true);
                AudioManager.instance.PlaySound(SoundName.PlayStar);
            }
            star[2].SetActive(false);
        }
        else if (fillAmount >= 0.78f)
        {
           
            star[0].SetActive(true);
            star[1].SetActive(true);
            if (star[2].activeSelf == false)
            {
                light[2].transform.localScale = Vector3.one;
                star[2].transform.DOKill(false);
                star[2].transform.localScale = Vector3.one * 3f;
                star[2].transform.DOScale(Vector3.one, .3f).SetEase(Ease.InQuad).Play().OnComplete(() =>
                {
                    star[2].transform.DOPunchScale(Vector3.one * 0.1f, 0.5f, 10, 1).Play()
                    .OnComplete(() =>
                    {
                        light[2].transform.DOScale(Vector3.zero, 0.5f).Play();
                    });

                });
                
                star[2].SetActive(true);
                AudioManager.instance.PlaySound(SoundName.PlayStar);
            }
        }
    }

    public void ResetData()
    {
        for (int i = 0; i < star.Length; i++)
            star[i].SetActive(false);
        slider.fillAmount = 0f;

        sliderTween.Clear();

    }
}
