/*
 * Lays out a level's row of target cards and toggles their check marks. Initialize fills four
 * parallel lists from the arrays, putting the combo target first when one is set, and tints blue
 * cards. After one second it spins and grows each card in. The Show methods read GameManager state
 * and index those lists, so they need Initialize to have run.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;

public class UI_CardTarget : MonoBehaviour
{

	/// <summary>
	/// Index 0 is the combo target; plain targets start at index 2 when there is a combo target,
	/// else at 1. The other three arrays share this layout.
	/// </summary>
	public GameObject[] targetSlot;

	public GameObject[] targetCard;

	public GameObject[] targetMarkSlot;

	public GameObject[] targetMark;

	Vector3[] fishOriginalPos;

	Vector3[] fishOriginalScale;

	List<GameObject> targetSlotList = new List<GameObject> ();

	List<GameObject> targetCardList = new List<GameObject> ();

	List<GameObject> targetMarkSlotList = new List<GameObject> ();
	 
	List<GameObject> targetMarkList = new List<GameObject> ();

	public Sprite[] cardSprite;

	public Image mapBg;

	public Sprite[] mapSprite;

	public Text targetComboText;

	public IEnumerator Initialize (int targetCombo, int targetLength)
	{
		// Blue cards occupy the first target positions, so they are counted into the row length.
		targetLength += GameManager.instance.blueCardCount;

		//关闭所有slot
		for (int i = 0; i < targetCard.Length; i++) {
			targetCard [i].SetActive (false);

			targetMark [i].SetActive (false);

			targetMarkSlot [i].SetActive (false);
		}

		if (targetCombo > 0) {
			//打开slot
			targetSlot [0].SetActive (true);

			targetSlot [1].SetActive (false);

			targetSlotList.Add (targetSlot [0]);

			targetCardList.Add (targetCard [0]);

			targetMarkSlotList.Add (targetMarkSlot [0]);

			targetMarkList.Add (targetMark [0]);

			// Needs targetLength + 2 elements in each array; with 3 targets in combo mode the
			// lists take indices 0, 2, 3, 4.
			for (int i = 0; i < targetLength; i++) {
				targetSlotList.Add (targetSlot [i + 2]);

				targetCardList.Add (targetCard [i + 2]);

				targetMarkSlotList.Add (targetMarkSlot [i + 2]);

				targetMarkList.Add (targetMark [i + 2]);
			}
		} else {
			//打开slot
			targetSlot [1].SetActive (true);

			targetSlot [0].SetActive (false);



			for (int i = 0; i < targetLength; i++) {
				targetSlotList.Add (targetSlot [i + 1]);

				targetCardList.Add (targetCard [i + 1]);

				targetMarkList.Add (targetMark [i+1]);

				targetMarkSlotList.Add (targetMarkSlot [i + 1]);
			}
		}

		// Index 0 keeps its own sprite; every other card starts with the normal sprite.
		for (int i = 1; i < targetCard.Length; i++) {
			targetCard [i].GetComponent<Image> ().sprite = cardSprite [0];
		}

		if (GameManager.instance.blueCardCount > 0) {
			for (int i = 1; i <= GameManager.instance.blueCardCount; i++) {
				// Two blue cards colour array cards 2 and 3 in combo mode, or 1 and 2 otherwise,
				// the first positions after the combo slot.
				targetCard [targetCombo > 0 ? i + 1 : i].GetComponent<Image> ().sprite = cardSprite [1];
			}
		}

		yield return new WaitForSeconds (1);

		for (int i = 0; i < targetCardList.Count; i++) {
			targetCardList [i].SetActive (true);

			targetMarkSlotList [i].SetActive (true);

			Tween ani1 = targetCardList [i].transform.DORotate (new Vector3 (0, 0, 360f), 0.5f, RotateMode.LocalAxisAdd)
			.SetEase (Ease.InOutQuad);

			// From() makes each card grow from zero to its set scale while it spins.
			Tween ani2 = targetCardList [i].transform.DOScale (Vector3.zero, 0.5f)
				.From ();

			ani1.Play ();

			ani2.Play ();
		}

		//显示暗通关目标
		ShowTargetCombo ();
	}

	/// <summary>
	/// index counts from 1 among targets after the blue cards: with two blue cards, index 1 means
	/// the third target in either mode.
	/// </summary>
	public void ShowMark (int index, bool isShow)
	{

		index += GameManager.instance.blueCardCount;

		if (isShow) {
			//如果暗通关模式
			if (GameManager.instance.targetCombo > 0) {
				// Pops in at triple size, shrinks to normal in 0.3 s, then punches once.
				targetMarkList [index].transform.localScale = Vector3.one * 3;

				targetMarkList [index].transform.DOScale (Vector3.one, 0.3f)
					.SetEase (Ease.InQuad)
					.Play ()
					.OnComplete (() => {
					targetMarkList [index].transform.DOPunchScale (Vector3.one * 0.1f, 0.5f, 10)
						.Play ();
				});

				targetMarkList [index].SetActive (true);
			} else {
				targetMarkList [index - 1].transform.localScale = Vector3.one * 3;

				targetMarkList [index - 1].transform.DOScale (Vector3.one, 0.3f)
					.SetEase (Ease.InQuad)
					.Play ()
					.OnComplete (() => {
					targetMarkList [index - 1].transform.DOPunchScale (Vector3.one * 0.1f, 0.5f, 10)
						.Play ();
				});

				targetMarkList [index - 1].SetActive (true);
			}
		} else {
			//如果暗通关模式
			if (GameManager.instance.targetCombo > 0) {
				targetMarkList [index].SetActive (false);
			} else {
				targetMarkList [index - 1].SetActive (false);
			}
		}
	}

	/// <summary>
	/// index counts blue cards from 1 and is not shifted; values above blueCardCount are ignored.
	/// Showing a mark swaps the map background to mapSprite[1], and hiding it restores
	/// mapSprite[0].
	/// </summary>
	public void ShowBlue (int index, bool isShow)
	{
		if (index > GameManager.instance.blueCardCount)
			return;

		if (isShow) {
			mapBg.sprite = mapSprite [1];
			//如果暗通关模式
			if (GameManager.instance.targetCombo > 0) {
				targetMarkList [index].transform.localScale = Vector3.one * 3;

				targetMarkList [index].transform.DOScale (Vector3.one, 0.3f)
					.SetEase (Ease.InQuad)
					.Play ()
					.OnComplete (() => {
					targetMarkList [index].transform.DOPunchScale (Vector3.one * 0.1f, 0.5f, 10)
						.Play ();
				});

				targetMarkList [index].SetActive (true);
			} else {
				targetMarkList [index - 1].transform.localScale = Vector3.one * 3;

				targetMarkList [index - 1].transform.DOScale (Vector3.one, 0.3f)
					.SetEase (Ease.InQuad)
					.Play ()
					.OnComplete (() => {
					targetMarkList [index - 1].transform.DOPunchScale (Vector3.one * 0.1f, 0.5f, 10)
						.Play ();
				});

				targetMarkList [index - 1].SetActive (true);
			}
		} else {

			mapBg.sprite = mapSprite [0];
			//如果暗通关模式
			if (GameManager.instance.targetCombo > 0) {
				targetMarkList [index].SetActive (false);
			} else {
				targetMarkList [index - 1].SetActive (false);
			}
		}

	}

	public void ShowTargetCombo ()
	{
		
		if(GameManager.instance.targetCombo>0){
			// When the target is reached, the mark animates only if not yet visible, so repeated
			// calls do not restart it; the text shows currentTargetCombo.
			if (GameManager.instance.currentTargetCombo >= GameManager.instance.targetCombo) {
				targetComboText.text = (GameManager.instance.currentTargetCombo).ToString () + "/" + (GameManager.instance.targetCombo).ToString ();
				//数字反馈
				if(!targetMark[0].activeSelf){
					targetMark [0].transform.localScale = Vector3.one * 3;

					targetMark [0].transform.DOScale (Vector3.one, 0.3f)
						.SetEase (Ease.InQuad)
						.Play ()
						.OnComplete (() => {
							targetMark [0].transform.DOPunchScale (Vector3.one * 0.1f, 0.5f, 10)
								.Play ();
						});

					targetMark [0].SetActive (true);
				}

			} else {
				// Below the target the text shows currentCombo instead, and the mark is hidden.
				targetComboText.text = (GameManager.instance.currentCombo).ToString () + "/" + (GameManager.instance.targetCombo).ToString ();
				if(targetMark[0].activeSelf){
					targetMark [0].SetActive (false);
				}
			}
		}
	}

	public void ResetData(){
		// Initialize only appends to these lists, so they must be cleared here before it runs
		// again.
		targetSlotList.Clear ();

		targetCardList.Clear ();

		targetMarkList.Clear ();

		targetMarkSlotList.Clear ();

		for (int i = 0; i < targetCard.Length; i++) {
			targetCard [i].SetActive (false);
			targetMark [i].SetActive (false);
		}
			
			
		targetComboText.text = "0/0";
	}

}
