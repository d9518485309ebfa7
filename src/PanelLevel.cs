/*
 * Plays a tool's unlock effect at its image, then after 1.5 seconds shows the tool's stored count;
 * toolImage and toolCount share indices.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PanelLevel : PanelBase
{
    public GameObject[] toolImage;
    public Text[] toolCount;

    public IEnumerator ShowUnLockAni(int index)
    {
        EffectManager.instance.ShowToolUnLockEffect(index, toolImage[index].transform.position, 1.0f, 0.5f, false);
        yield return new WaitForSeconds(1.5f);
        toolCount[index].text = DataManager.GetToolCount(index).ToString();
    }
}
