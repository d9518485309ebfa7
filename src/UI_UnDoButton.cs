/*
 * Undo button that spends a free undo when one is left and otherwise pays gold, at a price that
 * starts at 1 each time Initialize runs. It shows either the free count or the price. OpenUnDo and
 * CloseUnDo tint the whole button bright or dim using child graphics cached in Initialize, so
 * Initialize must run before either of them.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_UnDoButton : MonoBehaviour
{
    private Image[] images;
    private Text[] texts;

    public GameObject count;
    public Text countText;

    public GameObject price;
    public Text priceText;

    public void Initialize()
    {
        DataManager.unDoPrice = 1;
        // Passing true includes inactive children, so the hidden count or price parts are tinted
        // as well.
        images = GetComponentsInChildren<Image>(true);
        texts = GetComponentsInChildren<Text>(true);

        ShowCount();
        CloseUnDo();
    }

    public void UnDo()
    {
        if (GameManager.instance.isGameOver)
            return;

        if (DataManager.GetUnDoCount() > 0)
        {
            // Payment happens only when GameManager.UnDo returns true, so a refused undo costs
            // nothing.
            if(GameManager.instance.UnDo())
            {
                AudioManager.instance.PlaySound(SoundName.ButtonClick);
                DataManager.ChangeUnDoCount(-1);
                ShowCount();
            }
        }
        else
        {
            if(DataManager.GetGoldCount() >= DataManager.unDoPrice)
            {
                if(GameManager.instance.UnDo())
                {
                    AudioManager.instance.PlaySound(SoundName.ButtonClick);
                    DataManager.ChangeGoldCount(-DataManager.unDoPrice);
                    // The price rises by one per paid undo up to 4 (1, 2, 3, 4, 4…) only when the
                    // stored Version is above 1.3. GetFloat returns 0 for a missing key, so
                    // without that key the price stays at 1.
                    if(PlayerPrefs.GetFloat("Version") > 1.3f && DataManager.unDoPrice < 4)
                        DataManager.unDoPrice++;
                    ShowCount();
                }

            }
            else
            {
                AudioManager.instance.PlaySound(SoundName.ButtonClick);
                PanelManager.instance.EnterPanel(PanelType.GoldShop);
            }
                
        }
    }

    public void ShowCount()
    {
        count.SetActive(DataManager.GetUnDoCount() > 0);
        price.SetActive(DataManager.GetUnDoCount() <= 0);

        if(DataManager.GetUnDoCount() > 0)
        {
            countText.text = DataManager.GetUnDoCount().ToString();
        }
        else
        {
            priceText.text = DataManager.unDoPrice.ToString();
        }
    }

    public void OpenUnDo()
    {
        for (int i = 0; i < images.Length; i++)
        {
            images[i].color = new Color(1f, 1f, 1f, 1f);
        }
            
        for (int i = 0; i < texts.Length; i++)
            texts[i].color = new Color(1f, 1f, 1f, 1f);
    }

    public void CloseUnDo()
    {
        for (int i = 0; i < images.Length; i++)
            images[i].color = new Color(0.7f, 0.7f, 0.7f, 1f);
        for (int i = 0; i < texts.Length; i++)
            texts[i].color = new Color(0.7f, 0.7f, 0.7f, 1f);
    }

    public void ResetData()
    {
    }
}
