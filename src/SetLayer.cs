/*
 * Applies the configured sorting layer and order to every renderer on this object and its active
 * children, at Start or on demand.
 */
using UnityEngine;

public class SetLayer : MonoBehaviour {

    public string layerName;
    public int sortingOrder;

    void Start() {
        SetLayerIndex();
    }	

    public void SetLayerIndex() {
        Renderer[] r = GetComponentsInChildren<Renderer>();
        for (int i = 0; i < r.Length; i++) {
            r[i].sortingLayerName = layerName;
            r[i].sortingOrder = sortingOrder;
        }
    }
}
