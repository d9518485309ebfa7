/*
 * Draws an integer with one image per digit. SetValue picks each digit's sprite and native size,
 * then SetPos lays the digits out in a row using those sizes, so the two must run in that order.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowNumber : MonoBehaviour {
    
    public Image[] numImage;
    public Sprite[] numSprite;

    public float interval;
    public NumAlignmnet numAlignmnet;    

    public void ShowNumberValue(int value) {
        SetValue(value);
        SetPos(value);
    }

    void SetValue(int value) {
        int bitNum = value.ToString().Length;
        for (int i = 0; i < numImage.Length; i++) {            
            if (i < bitNum) {        
                numImage[i].gameObject.SetActive(true);
                // Takes digit i from the left, e.g. 305 gives 305%1000/100 = 3, 305%100/10 = 0,
                // 305%10/1 = 5; numImage needs an entry for each character.
                numImage[i].sprite = numSprite[(int)(value % Mathf.Pow(10, bitNum - i) / Mathf.Pow(10, bitNum - i - 1))];
                numImage[i].SetNativeSize();
            } else {
                numImage[i].gameObject.SetActive(false);
            }
        }
    }

    void SetPos(int value) {
        int bitNum = value.ToString().Length;
        float width = 0;
        width += interval * (bitNum - 1);
        for (int i = 0; i < bitNum; i++) {
            width += numImage[i].GetComponent<RectTransform>().sizeDelta.x;           
        }

        float x = 0;
        // The start is the first digit's centre: Left puts the row's left edge at 0, Right puts
        // its right edge at 0, anything else centres the row.
        switch (numAlignmnet) {
            case NumAlignmnet.Left:
                x = numImage[0].GetComponent<RectTransform>().sizeDelta.x / 2;
                break;
            case NumAlignmnet.Right:
                x = -width + numImage[0].GetComponent<RectTransform>().sizeDelta.x / 2;
                break;
            case NumAlignmnet.Mid:
            default:
                x = -width / 2 + numImage[0].GetComponent<RectTransform>().sizeDelta.x / 2;
                break;
        }
        for (int i = 0; i < bitNum; i++) {
            // Each next centre is interval plus half of both neighbouring widths away.
            x += i > 0 ? interval + (numImage[i - 1].GetComponent<RectTransform>().sizeDelta.x + numImage[i].GetComponent<RectTransform>().sizeDelta.x) / 2 : 0;
            numImage[i].transform.localPosition = new Vector3(x, 0, 0);
        }
    }
}
