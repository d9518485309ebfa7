/*
 * Draws an integer as a centred row of digit sprites, hiding unused slots, and can flash a light
 * sprite.
 */
using UnityEngine;

using DG.Tweening;

public class Num_ShowScore : MonoBehaviour
{

	public SpriteRenderer[] image;

	public Sprite[] sprite;

	public float width;

	public SpriteRenderer lightSprite;

	public void ShowScore (int value, bool showLight)
	{
		//设置数字个数
		int len = value.ToString ().Length;

		//部分数字 显示
		for (int i = 0; i < image.Length; i++) {

			image [i].gameObject.SetActive (i < len);
		}

		//分数图片化 
		for (int i = 0; i < len; i++) {
			// Digit i from the left: 472 with i=0 gives (472 % 1000) / 100 = 4.72, truncated to 4.
			image [i].sprite = sprite [(int)((value % Mathf.Pow (10, (len - i))) / (Mathf.Pow (10, len - i - 1)))];
		}

		//排列
		for (int i = 0; i < len; i++) {
			// Three digits sit at -width, 0 and +width.
			image [i].transform.localPosition = new Vector3 ((i - len / 2f + 0.5f) * width, 0, 0);
		}

		//设置光效
		if (showLight) {
			lightSprite.DOFade (1, 0.2f).Play ().SetLoops (2, LoopType.Yoyo);
		} else {
			lightSprite.DOFade (0, 0).Play ();
		}
	}
}
