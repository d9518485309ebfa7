/*
 * Scales x by scale times a fixed factor over the screen's height-to-width ratio.
 */
using UnityEngine;

public class SetGrassScale : MonoBehaviour {
    public float scale;

	void Start () {
        float x = scale * 1.8285714f / (Screen.height * 1f / Screen.width);
        transform.localScale = new Vector3(x, scale, 1); 
	}
}
