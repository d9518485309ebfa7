/*
 * Shows the player's gold count, redrawing it whenever DataManager raises its gold change event.
 * Its add button opens the gold shop.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Gold : MonoBehaviour {
	public Text goldText;
	bool ani;
	void Awake() {
		// The subscription is made in Awake and removed in OnDestroy, so the static event never
		// calls a destroyed label.
		DataManager.OnGoldChange += ShowGold;
	}
	void OnDestroy() {
		DataManager.OnGoldChange -= ShowGold;
	}
	// Use this for initialization
	void Start() {
		// The first draw is needed because no change event has fired yet.
		ShowGold();
	}
	void ShowGold() {
		goldText.text = DataManager.GetGoldCount().ToString();
	}
	public void ButtonAdd() {
		AudioManager.instance.PlaySound(SoundName.ButtonClick);
		PanelManager.instance.EnterPanel(PanelType.GoldShop);
	}
}
