/*
 * On every enable, hides the top and bottom parts briefly, then slides them back from 300 units
 * above and below.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class UI_PlaySceneAni : MonoBehaviour 
{

	public GameObject top;

	public GameObject bottom;

	void OnEnable(){
		StartCoroutine (Ani ());
	}

	IEnumerator Ani(){
		top.SetActive (false);

		bottom.SetActive (false);

		yield return new WaitForSeconds (0.2f);

		top.SetActive (true);

		bottom.SetActive (true);

		//动画
		top.transform.DOLocalMove (top.transform.localPosition + new Vector3 (0, 300f, 0), 0.8f)
			.From ()
			.SetEase (Ease.OutQuad)
			.Play ()
			.SetDelay (0.3f);

		bottom.transform.DOLocalMove (bottom.transform.localPosition + new Vector3 (0, -300f, 0), 0.8f)
			.From ()
			.SetEase (Ease.OutQuad)
			.Play ()
			.SetDelay (0.3f);
	}
}
