/*
 * Drives the combo display. ShowCombo draws the count with digit sprites, slides the panel in from
 * three combos upward and lights flames from five. At combo milestones it plays a voice, a
 * congratulation banner and a GameManager bonus. ResetData reuses ShowCombo with zero.
 */
using UnityEngine;

using UnityEngine.UI;
using DG.Tweening;

public class UI_Combo : MonoBehaviour
{

	public GameObject comboGo;

	public GameObject[] fireGo;

	public Image[] numImage;

	public Sprite[] numSprite;

	public float width;

	public Image congratulateImage;

	public Image congratulateLightImage;

	public Sprite[] congratulateSprite;

	Vector3 showPos = new Vector3 (-60, -160, 0);

	Vector3 hidePos = new Vector3 (300f, -160, 0);

	//显示combo 数值
	public void ShowCombo (int comboValue, bool canBonus)
	{
		ShowComboValue (comboValue);

		//设置combo 位置
		if (comboValue >= 3) {
			comboGo.transform.DOKill ();

			comboGo.transform.DOLocalMove (showPos, 0.5f)
				.Play ()
				.SetEase (Ease.InOutQuad);

			comboGo.SetActive (true);

		} else {
			comboGo.SetActive (false);

			comboGo.transform.DOKill ();

			comboGo.transform.DOLocalMove (hidePos, 0.5f)
				.Play ()
				.SetEase (Ease.InOutQuad);
		}

		// With a stored version above 1.28 only combo 20 grants a normal bonus; otherwise every
		// multiple of 5 from 15 pays: multiples of 10 a joker bonus (20, 30), the rest a normal
		// one (15, 25).
		if (PlayerPrefs.GetFloat ("Version") > 1.28f) {
			if (canBonus) {
				if (comboValue == 20) {
					StartCoroutine (GameManager.instance.ComboBonusNormal (1, 1));
				}

				ShowCongratulate (comboValue);
			}
		} else {
			if (canBonus) {
				//加分
				if (comboValue >= 15 && comboValue % 5 == 0) {
					if (comboValue % 10 == 0) {
						StartCoroutine (GameManager.instance.ComboBonusJoker (1));
					} else {
						StartCoroutine (GameManager.instance.ComboBonusNormal (1, 1));
					}
				}

				ShowCongratulate (comboValue);
			}
		}


		//设置火焰效果
		for (int i = 0; i < fireGo.Length; i++) {
			fireGo [i].SetActive (comboValue >= 5);
		}
	}

	void ShowComboValue (int comboValue)
	{
		if (comboValue >= 10) {
			numImage [0].gameObject.SetActive (true);

			numImage [1].gameObject.SetActive (true);

			// Two digits: 37 shows numSprite[3] then numSprite[7].
			numImage [0].sprite = numSprite [comboValue / 10];

			numImage [1].sprite = numSprite [comboValue % 10];

			if (comboValue <= 45 && comboValue % 5 == 0) {
				// Voices follow SoundName order: combo 10 plays VOICE_7, 15 the next entry, up to
				// 45 at seven entries later.
				AudioManager.instance.PlaySound (SoundName.VOICE_7 + (comboValue - 10) / 5);
			}
		} else {
			numImage [1].gameObject.SetActive (false);

			numImage [0].gameObject.SetActive (true);

			numImage [0].sprite = numSprite [comboValue];
		}
	}

	public void ResetData ()
	{
		ShowCombo (0, false);
	}

	//显示祝贺
	public void ShowCongratulate (int comboValue)
	{
		if (comboValue > 45) {
			return;
		}

		// Each banner starts transparent at half scale and grows to 1.8 over 1.4 s. It fades in
		// for 0.6 s, holds 0.5 s, fades out in 0.3 s and is then deactivated; the light fades
		// alike but stays active.
		if (comboValue >= 10 && comboValue % 5 == 0) {
			//设为 全透明
			congratulateImage.color = new Color (1, 1, 1, 0);

			congratulateLightImage.color = new Color (1, 1, 1, 0);

			//设为 原始大小
			congratulateImage.transform.localScale = Vector3.one * 0.5f;

			congratulateImage.gameObject.SetActive (true);

			// Banners exist for 10, 15, ..., 45 only; comboValue / 5 - 2 maps 10 to sprite 0 and
			// 45 to sprite 7.
			congratulateImage.sprite = congratulateSprite [comboValue / 5 - 2];

			congratulateImage.SetNativeSize ();

			//缩放动画
			congratulateImage.transform.DOScale (Vector3.one * 1.8f, 1.4f)
				.Play ();

			//透明度动画
			congratulateImage.DOFade (1, 0.6f)
				.Play ()
				.OnComplete (() => {
				congratulateImage.DOFade (0, 0.3f)
					.Play ()
					.SetDelay (0.5f)
					.OnComplete (() => {
					congratulateImage.gameObject.SetActive (false);
				});
			});

			//光环动画
			congratulateLightImage.DOFade (1f, 0.6f)
				.Play ()
				.OnComplete (() => {
				congratulateLightImage.DOFade (0, 0.3f)
					.Play ()
					.SetDelay (0.5f);
			});
		}
	}
}
