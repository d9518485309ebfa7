/*
 * Runs the farm screen, with tabs for buying animals and food, spawning animal objects, selling,
 * feeding and collecting. Counts, gold and silver are kept in DataManager, while animalList holds
 * the spawned objects for each of the seven types. Locks compare a count of stages against
 * per-item thresholds. Start rebuilds the animals from saved counts, then polls every second to
 * show the collect button. Pending bonus animals in the static bonus list are added when the
 * screen is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class FeedController : MonoBehaviour {
	public static int[] animalProducing = new int[] { 100, 175, 300, 550, 850, 1250, 1800 };
	/// <summary>
	/// Holds 1-based animal types waiting to be given; AddAnimalBonus subtracts 1 from each before
	/// using it.
	/// </summary>
	public static List<int> bonus = new List<int>();
	public static FeedController instance;
	public Text[] buttonText;
	public Image[] buttonImage;
	public GameObject[] menuSlot;
	public Image[] animalImage;
	public Sprite[] animalSprite;
	public static int[] animalPriceValue = new int[] { 5, 12, 25, 50, 100, 200, 400 };
	public Text[] animalPrice;
	public GameObject[] animalPriceGo;
	public GameObject[] animalLock;
	/// <summary>
	/// These are thresholds on the stage count worked out in the menus; an animal type is unlocked
	/// once that count reaches its entry.
	/// </summary>
	public static int[] unlockAnimalLevelValue = new int[] { 0, 20, 30, 40, 60, 80, 100 };
	public Image[] foodImage;
	public Sprite[] foodSprite;
	private int[] foodPriceValue = new int[] { 50, 55, 60, 65, 70, 75, 80 };
	public Text[] foodPrice;
	public GameObject[] foodPriceGo;
	public GameObject[] foodLock;
	private int[] unlockFoodLevelValue = new int[] { 0, 20, 30, 40, 60, 80, 100 };
	public GameObject[] animalPrefab;
	/// <summary>
	/// One list per animal type, from 0 to 6. A list stays null until the first animal of that type
	/// is spawned, so every reader checks for null.
	/// </summary>
	private List<GameObject>[] animalList = new List<GameObject>[7];
	public GameObject collectButton;
	private bool started;
	void Awake() {
		instance = this;
		if (DataManager.isTest) {
			// In test mode all thresholds become zero, so everything is unlocked.
			unlockAnimalLevelValue = new int[7];
			unlockFoodLevelValue = new int[7];
		}
		// Saves with a stored Version above 1.29 use the steeper food price table.
		if (PlayerPrefs.GetFloat("Version") > 1.29f) {
			foodPriceValue = new int[] { 50, 75, 150, 350, 600, 950, 1450 };
		}
	}
	// Use this for initialization
	void Start() {
		// Index 1 is the food tab and index 0 the animal tab; white marks the active tab and grey
		// the inactive one.
		buttonText[1].color = new Color(1, 1, 1, 1);
		buttonImage[1].color = new Color(1, 1, 1, 1);
		buttonText[0].color = new Color(0.7f, 0.7f, 0.7f, 1);
		buttonImage[0].color = new Color(0.7f, 0.7f, 0.7f, 1);
		ShowFoodMenu();

		for (int i = 0; i < animalList.Length; i++) {
			for (int j = 0; j < DataManager.GetAniCount(i); j++) {
				// Saved animals are spawned with 1-based indexes, matching the index BuyAnimal
				// passes after incrementing the count.
				AddAnimal(i, j + 1);
			}
		}
		InvokeRepeating("SetCollet", 0, 1);
		// OnEnable runs before Start on the first activation, so at that point AddAnimalBonus only
		// raises the saved counts. This loop then spawns those animals; after started is set,
		// bonuses spawn their objects directly.
		started = true;
	}
	void OnEnable() {
		for (int i = 0; i < animalList.Length; i++) {
			if (animalList[i] != null) {
				for (int j = 0; j < animalList[i].Count; j++) {
					animalList[i][j].GetComponent<Animal>().feedGo.SetActive(false);
					// Coroutines owned by this component stop when its object is deactivated, so
					// the walking animation is restarted on each enable.
					StartCoroutine(animalList[i][j].GetComponent<Animal>().MoveAni());
				}
			}
		}
		AddAnimalBonus();
	}
	public void AddAnimalBonus() {
		// This is all-or-nothing. With 8 animals, 2 bonuses and a capacity of 10, both are added;
		// with a capacity of 9, none are added, the list is kept, and the capacity panel opens.
		if (DataManager.GetAnimalAllCount() + bonus.Count <= DataManager.GetFarmCapacity()) {
			for (int i = 0; i < bonus.Count; i++) {
				DataManager.ChangeAniCount(bonus[i] - 1, 1);
				if (started) {
					AddAnimal(bonus[i] - 1, DataManager.GetAniCount(bonus[i] - 1));
				}
			}
			bonus.Clear();
		} else {
			PanelManager.instance.EnterPanel(PanelType.FarmCapacity);
		}
	}
	public void AnimalButton() {
		AudioManager.instance.PlaySound(SoundName.ButtonClick);
		buttonText[1].color = new Color(0.7f, 0.7f, 0.7f, 1);
		buttonImage[1].color = new Color(0.7f, 0.7f, 0.7f, 1);
		buttonText[0].color = new Color(1, 1, 1, 1);
		buttonImage[0].color = new Color(1, 1, 1, 1);
		ShowAnimalMenu();
	}
	public void FoodButton() {
		AudioManager.instance.PlaySound(SoundName.ButtonClick);
		buttonText[1].color = new Color(1, 1, 1, 1);
		buttonImage[1].color = new Color(1, 1, 1, 1);
		buttonText[0].color = new Color(0.7f, 0.7f, 0.7f, 1);
		buttonImage[0].color = new Color(0.7f, 0.7f, 0.7f, 1);
		ShowFoodMenu();
	}
	public void ShowAnimalMenu() {
		menuSlot[0].SetActive(true);
		menuSlot[1].SetActive(false);
		// This counts stages from 1 to levelCount-1 whose status is false. The same count is
		// repeated in ShowFoodMenu, BuyFood and ShowAnimalPanel.
		int openLevels = 0;
		for (int i = 1; i < LevelButtonManager.levelCount; i++) {
			if (!DataManager.GetStageStatus(i)) {
				openLevels++;
			}
		}
		for (int i = 0; i < animalImage.Length; i++) {
			animalPrice[i].text = animalPriceValue[i].ToString();
			// Sprites come in pairs, with i*2 for unlocked and i*2+1 for locked. For example, type
			// 2 with a count of 25 against a threshold of 30 uses sprite 5 and shows the lock.
			animalImage[i].sprite = animalSprite[i * 2 + (openLevels >= unlockAnimalLevelValue[i] ? 0 : 1)];
			animalLock[i].SetActive(openLevels < unlockAnimalLevelValue[i]);
			animalPriceGo[i].SetActive(openLevels >= unlockAnimalLevelValue[i]);
		}
	}
	public void ShowFoodMenu() {
		menuSlot[0].SetActive(false);
		menuSlot[1].SetActive(true);
		int openLevels = 0;
		for (int i = 1; i < LevelButtonManager.levelCount; i++) {
			if (!DataManager.GetStageStatus(i)) {
				openLevels++;
			}
		}
		for (int i = 0; i < foodImage.Length; i++) {
			foodPrice[i].text = foodPriceValue[i].ToString();
			foodImage[i].sprite = foodSprite[i * 2 + (openLevels >= unlockFoodLevelValue[i] ? 0 : 1)];
			foodLock[i].SetActive(openLevels < unlockFoodLevelValue[i]);
			foodPriceGo[i].SetActive(openLevels >= unlockFoodLevelValue[i]);
		}
	}
	public void BuyAnimal(int animalType) {
		AudioManager.instance.PlaySound(SoundName.ButtonClick);
		// Gold is checked before capacity, so a player short on gold sees the gold shop even when
		// the farm is also full.
		if (DataManager.GetGoldCount() >= animalPriceValue[animalType]) {
			if (DataManager.GetAnimalAllCount() < DataManager.GetFarmCapacity()) {
				DataManager.ChangeGoldCount(-animalPriceValue[animalType]);
				DataManager.ChangeAniCount(animalType, 1);
				// After the increment, the new count is this animal's 1-based index.
				AddAnimal(animalType, DataManager.GetAniCount(animalType));
				DataManager.ResetAnimalTime(animalType, DataManager.GetAnimalTime(animalType, DataManager.GetAniCount(animalType)));
				//add新動物
			} else {
				PanelManager.instance.EnterPanel(PanelType.FarmCapacity);
			}
		} else {
			PanelManager.instance.EnterPanel(PanelType.GoldShop);
		}
	}
	public void AddAnimal(int animalType, int animalIndex) {
		GameObject animal = Instantiate(animalPrefab[animalType]);
		animal.transform.SetParent(transform.FindChild("Farm"));
		animal.transform.localScale = Vector3.one;
		animal.transform.localPosition = new Vector3(Random.Range(-150, 150), Random.Range(-150, 150));
		animal.GetComponent<Animal>().SetAnimal(animalType, animalIndex);
		if (animalList[animalType] == null) {
			animalList[animalType] = new List<GameObject>();
		}
		animalList[animalType].Add(animal);
		animal.SetActive(true);
	}
	public void SellAnimal(int animalType) {
		AudioManager.instance.PlaySound(SoundName.GoldCollcet);
		// Integer division rounds the refund down, so a price of 5 gives 1 and a price of 25 gives
		// 8.
		DataManager.ChangeGoldCount(animalPriceValue[animalType] / 3);
		DataManager.ChangeAniCount(animalType, -1);
		// Count is read before the removal, so it is the 1-based index of the last animal, which
		// is the one destroyed below.
		DataManager.SetAnimalHungry(animalType, animalList[animalType].Count, true);
		GameObject go = animalList[animalType][animalList[animalType].Count - 1];
		animalList[animalType].Remove(go);
		Destroy(go);
	}
	public void BuyFood(int foodType) {
		int openLevels = 0;
		for (int i = 1; i < LevelButtonManager.levelCount; i++) {
			if (!DataManager.GetStageStatus(i)) {
				openLevels++;
			}
		}
		bool hasHungry = false;
		Animal animalScript = null;
		// Food type i feeds animal type i. The loop does not break, so the last hungry animal in
		// the list is the one fed.
		if (animalList[foodType] != null) {
			for (int i = 0; i < animalList[foodType].Count; i++) {
				if (animalList[foodType][i].GetComponent<Animal>().GetAnimalStatus() == AnimalStatus.Hungry) {
					hasHungry = true;
					animalScript = animalList[foodType][i].GetComponent<Animal>();
				}
			}
		}
		// If the food is locked or no animal is hungry, the tap does nothing, not even a sound.
		if (openLevels >= unlockFoodLevelValue[foodType] && hasHungry) {
			AudioManager.instance.PlaySound(SoundName.ButtonClick);
			// Gold counts as 1000 silver here. With 1 gold and 20 silver, the total of 1020 covers
			// a price of 50 even though the silver alone does not.
			if ((DataManager.GetGoldCount() * 1000 + DataManager.GetSliverCount()) >= foodPriceValue[foodType]) {
				DataManager.ChangeSliverCount(-foodPriceValue[foodType]);
				animalScript.Feed();
			} else {
				PanelManager.instance.EnterPanel(PanelType.GoldShop);
			}
		}
	}
	public void SetCollet() {
		bool canCollect = false;
		for (int i = 0; i < animalList.Length; i++) {
			if (animalList[i] != null) {
				for (int j = 0; j < animalList[i].Count; j++) {
					// The break leaves only the inner loop, but the result is unchanged, since
					// canCollect is never set back to false.
					if (animalList[i][j].GetComponent<Animal>().GetAnimalStatus() == AnimalStatus.Collect) {
						canCollect = true;
						break;
					}
				}
			}
		}
		collectButton.SetActive(canCollect);
	}
	public void Collect() {
		AudioManager.instance.PlaySound(SoundName.ButtonClick);
		for (int i = 0; i < animalList.Length; i++) {
			if (animalList[i] != null) {
				for (int j = 0; j < animalList[i].Count; j++) {
					if (animalList[i][j].GetComponent<Animal>().GetAnimalStatus() == AnimalStatus.Collect) {
						animalList[i][j].GetComponent<Animal>().Collect();
					}
				}
			}
		}
	}
	public void ShowAnimalPanel(int type) {
		int openLevels = 0;
		for (int i = 1; i < LevelButtonManager.levelCount; i++) {
			if (!DataManager.GetStageStatus(i)) {
				openLevels++;
			}
		}
		if (openLevels >= unlockAnimalLevelValue[type]) {
			AudioManager.instance.PlaySound(SoundName.ButtonClick);
			// The type goes into a static field first, because the animal panel reads it from
			// there once it opens.
			PanelAnimal.animalType = type;
			PanelManager.instance.EnterPanel(PanelType.Animal);
		}
	}
}
