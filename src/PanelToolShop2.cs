/*
 * Offers three pack sizes of the tool in toolIndex. Each buy button buys 1, 3 or 10 units at the
 * price in the matching column of the price table. Listeners are attached on entry, each capturing
 * its button's position, and removed on exit. A purchase that would push the count past toolMax is
 * refused. Otherwise the panel closes, the count and gold change, and the gain animation plays in
 * the level map or the in-game tool bar.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PanelToolShop2 : PanelBase
{
    public Button[] buyButton;
    public static int toolIndex;
    public Image[] toolImage;
    public Text[] priceText;
    public GameObject toolLight;
    public GameObject[] textGo;
    public Sprite[] toolSprite;
    int[,] toolPriceOld = new int[,] { { 8, 22, 64 }, { 10, 25, 80 }, { 7, 18, 55 }, { 8, 22, 64 }, { 5, 12, 40 }, { 20, 50, 160 } };
    int[,] toolPriceNew = new int[,] { { 9, 22, 70 }, { 10, 25, 80 }, { 7, 18, 55 }, { 9, 22, 70 }, { 9, 22, 70 }, { 59, 150, 470 } };
    int[,] toolPrice;
    /// <summary>
    /// Pack sizes follow button position, and buyButton, priceText and the price columns must line
    /// up with them. At most three buttons and price texts can be used.
    /// </summary>
    int[] toolCount = { 1, 3, 10};
    public PanelLevel panelLevel;


    public override void GetData()
    {
        base.GetData();
        toolLight.transform.DOLocalRotate(new Vector3(0, 0, -360), 4, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1, LoopType.Incremental).Play();
    }

    public override void OnEnter()
    {

        if (PlayerPrefs.GetFloat("Version") > 1.27f)
        {
            toolPrice = toolPriceNew;
        }
        else
        {
            toolPrice = toolPriceOld;
        }
        SystemPorting.OpenSmall(true);
        for (int i = 0; i < buyButton.Length; i++)
        {
            // The loop variable is copied so each closure keeps its own button position instead of
            // sharing i.
            int temp = i;
            buyButton[i].onClick.AddListener(() =>
            {
                Buy(temp);
            });
        }
        ShowTool();
        base.OnEnter();
        toolImage[0].gameObject.SetActive(true);
    }

    public override void OnExit()
    {
        for (int i = 0; i < buyButton.Length; i++)
        {
            buyButton[i].onClick.RemoveAllListeners();
        }
        base.OnExit();
    }

    public void Exit()
    {
        PanelManager.instance.ExitPanel();
    }

    private void ShowTool()
    {
        for (int i = 0; i < toolImage.Length; i++)
        {
            toolImage[i].sprite = toolSprite[toolIndex];
            toolImage[i].SetNativeSize();
        }


        for (int i = 0; i < priceText.Length; i++)
        {
            // Price text i shows column i. With the new table, tool 0 reads 9, 22 and 70.
            priceText[i].text = toolPrice[toolIndex, i].ToString();
        }

        for (int i = 0; i < textGo.Length; i++)
        {
            textGo[i].SetActive(i == toolIndex);
        }
    }

    private void Buy(int index)
    {
        AudioManager.instance.PlaySound(SoundName.ButtonClick);
        // A pack that would overflow the limit is refused. For example, holding 8 and choosing the
        // 3-pack is refused whenever toolMax is below 11.
        if (DataManager.GetToolCount(toolIndex) + toolCount[index] > DataManager.toolMax)
        {
            return;
        }
        if (DataManager.GetGoldCount() >= toolPrice[toolIndex,index])
        {
            // As in the single-item shop, the panel exits before the counts change, and the
            // animation starts on another object's coroutine host.
            Exit();
            DataManager.ChangeToolCount(toolIndex, toolCount[index]);
            DataManager.ChangeGoldCount(-toolPrice[toolIndex, index]);
            if (SceneManager.instance.nowScene == SceneType.Level)
            {
                panelLevel = transform.parent.FindChild("Level").GetComponent<PanelLevel>();
                PanelManager.instance.StartCoroutine(panelLevel.ShowUnLockAni(toolIndex));
                toolImage[0].gameObject.SetActive(false);
                
            }
            else
            {
                GameUIManager.instance.toolInPlay.StartCoroutine(GameUIManager.instance.toolInPlay.ShowBuyToolAni(toolIndex));
                toolImage[0].gameObject.SetActive(false);
            }
        }
        else
        {
            PanelManager.instance.EnterPanel(PanelType.GoldShop);
        }
    }
}
