/*
 * Popup base class: OnEnter shows the object and scales panel up from zero over 0.3 seconds.
 * OnExit first completes the stored tweens, so a panel closed mid-animation is left at full scale.
 */
using UnityEngine;
using DG.Tweening;

public class PanelBase : MonoBehaviour
{
    public Transform panel;
    protected Tween[] sequence = new Tween[0];

    public virtual void GetData()
    {
    }

    public virtual void OnEnter()
    {
        gameObject.SetActive(true);
        panel.localScale = Vector3.zero;
        sequence = new Tween[] { panel.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutQuad).Play() };
    }

    public virtual void OnExit()
    {
        for (int i = 0; i < sequence.Length; i++)
        {
            sequence[i].Complete();
        }
        gameObject.SetActive(false);
    }
}
