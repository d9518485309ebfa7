/*
 * Spawns short-lived visual effects for a card game: floating score numbers, a jumping tool
 * animation, tool icons that fly to a target, a delayed joker light and a sweeping level banner.
 * The single instance stores itself in the static field during Awake so other code can reach it.
 * Each effect instantiates a prefab, starts DOTween tweens with explicit Play calls, and schedules
 * its own Destroy, either after a fixed time or when a tween completes. Some effects read shared
 * state from GameManager.instance or attach UI under PanelManager.instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class EffectManager : MonoBehaviour {
	public static EffectManager instance;

    public GameObject scorePrefab;

    public GameObject scoreBluePrefab;

    public GameObject tool2AniPrefab;

    public GameObject toolUnLockPrefab;

    public Sprite[] toolSprite;

    public GameObject jokerLightPrefab;

    public GameObject levelTool1Prefab;

    public GameObject passGameHandEffect;

    public GameObject passGameBossEffect;

    public GameObject goldAddEffect;

    void Awake() {
		instance = this;
	}

    public void ShowPickCardScoreEffect(int scoreValue, Vector3 pos, float moveDis, float time) {
        GameObject temp;
        // The blue variant is used whenever GameManager reports more than zero blue cards.
        if (GameManager.instance.currentBlueCard > 0) {
            temp = GameObject.Instantiate(scoreBluePrefab);
        } else {
            temp = GameObject.Instantiate(scorePrefab);
        }
        temp.transform.position = pos;
        Num_ShowScore showScore = temp.GetComponent<Num_ShowScore>();
        showScore.ShowScore(scoreValue, true);
        temp.transform.DOMoveY(temp.transform.position.y + moveDis, time).SetEase(Ease.OutQuad).Play();
        for (int i = 0; i < showScore.image.Length; i++) {
            // The fade waits half the time and lasts the other half, so with time 1 it runs from
            // 0.5 to 1 and ends as Destroy fires.
            showScore.image[i].DOFade(0, time / 2).Play().SetDelay(time / 2);
        }
        Destroy(temp, time);
    }

    public void ShowPickCardScoreEffect(int scoreValue, Vector3 pos, float moveDis, float time, float fadeTime) {
        // This overload always uses the plain prefab, whatever the blue card count.
        GameObject temp = GameObject.Instantiate(scorePrefab);
        temp.transform.position = pos;
        Num_ShowScore showScore = temp.GetComponent<Num_ShowScore>();
        showScore.ShowScore(scoreValue, true);
        temp.transform.DOMoveY(temp.transform.position.y + moveDis, time).SetEase(Ease.OutQuad).Play();
        for (int i = 0; i < showScore.image.Length; i++) {
            // The fade waits fadeTime and then runs for fadeTime; with time 1 and fadeTime 0.3 it
            // runs from 0.3 to 0.6, and the object is destroyed at 1.3.
            showScore.image[i].DOFade(0, fadeTime).Play().SetDelay(fadeTime);
        }
        Destroy(temp, time + fadeTime);
    }

    public void ShowHandCardScoreEffect(int scoreValue, Vector3 pos, float moveDis, float time) {
        GameObject temp = GameObject.Instantiate(scorePrefab);
        temp.transform.localScale = Vector3.one * 3;
        temp.transform.position = pos;
        Num_ShowScore showScore = temp.GetComponent<Num_ShowScore>();
        showScore.ShowScore(scoreValue, false);
        temp.transform.DOMoveY(temp.transform.position.y + moveDis, time).SetEase(Ease.Linear).Play();
        for (int i = 0; i < showScore.image.Length; i++) {
            showScore.image[i].DOFade(0, time * 0.5f).SetDelay(time / 2).Play().SetEase(Ease.InQuad);
        }
        Destroy(temp, time);
    }

    public void ShowTool2AniEffect(Vector3 pos, float time) {
        // The target is shifted first, and the object starts 2 units to the right of that shifted
        // target before jumping onto it once.
        pos += new Vector3(3f, -2.5f, 0);
        GameObject temp = Instantiate(tool2AniPrefab, pos + new Vector3(2f, 0f, 0f), Quaternion.identity);
        // The jump power is the shifted target height plus 2, so a higher target gives a taller
        // arc.
        temp.transform.DOJump(pos, pos.y + 2f, 1, time).Play();
        temp.transform.DORotate(new Vector3(0f, 0f, 60f), time, RotateMode.LocalAxisAdd).SetEase(Ease.InBack).Play();
        Destroy(temp, time + 0.3f);
    }

    public void ShowToolUnLockEffect(int toolIndex, Vector3 endPos, float aniTime, float delayTime, bool isHigh) {
        GameObject temp = Instantiate(toolUnLockPrefab);
        // toolIndex must be a valid index into toolSprite.
        temp.GetComponent<Image>().sprite = toolSprite[toolIndex];
        temp.GetComponent<Image>().SetNativeSize();
        // The parent is set before localPosition, so the 118 or 250 offsets are relative to the
        // panel, and the icon is drawn above its siblings.
        temp.transform.SetParent(PanelManager.instance.transform);
        temp.transform.SetAsLastSibling();
        if (!isHigh) {
            temp.transform.localPosition = new Vector3(0f, 118f, 0f); 
        } else {
            temp.transform.localPosition = new Vector3(0f, 250f, 0f);
        }
        temp.transform.localScale = Vector3.one;
        // Indexes below 3 shrink to 0.35 and the rest shrink to 0.5.
        temp.transform.DOScale(Vector3.one * (toolIndex < 3 ? 0.35f : 0.5f), aniTime).SetDelay(delayTime).Play();
        // The icon is destroyed only after the move finishes, which is delayTime plus aniTime.
        temp.transform.DOMove(endPos, aniTime).SetDelay(delayTime).SetEase(Ease.OutQuad).Play().OnComplete(()=> {
            Destroy(temp);
        });
    }

    public void ShowJokerLight(float time) {
        StartCoroutine(ShowJokerLightDelay(time));
    }

    IEnumerator ShowJokerLightDelay(float time) {
		yield return new WaitForSeconds(time);
        GameObject temp = Instantiate(jokerLightPrefab);
        // The position is read after the wait, so it uses usedPos as it stands when the light
        // appears.
        temp.transform.position = GameManager.instance.usedPos + new Vector3(-0.07f, 0, 0);
        Destroy(temp, 2);
    }

    public void ShowLevelTool1() {
        GameObject temp = Instantiate(levelTool1Prefab);
        temp.transform.position = new Vector3(12, 2.8f, 0);
        // The banner crosses from x 12 to x -15 in one second and then stays for 2 more seconds
        // before it is destroyed.
        temp.transform.DOMoveX(-15, 1).SetEase(Ease.Linear).Play().OnComplete(()=> {
            Destroy(temp, 2);
        });
    }

    IEnumerator RecyclePickEffect(GameObject effect) {
        yield return new WaitForSeconds(2);
        // After 2 seconds the effect is moved far off screen and deactivated rather than
        // destroyed.
        effect.transform.position = new Vector3(0f, 1000f, 0f);
        effect.SetActive(false);
    }
}
