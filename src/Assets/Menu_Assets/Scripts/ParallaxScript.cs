/*
 * Scrolls the texture of four background layers by the camera's x position times a per-layer
 * factor, giving depth by parallax.
 */
using UnityEngine;

public class ParallaxScript : MonoBehaviour {

    public float layer;
    public GameObject[] parallax = new GameObject[5];
    private Renderer[] r = new Renderer[5];
     private float[] multiplier = new float[5];
	void Start () {
	    for(int a = 0; a < 4; a++)
        {
            r[a] = parallax[a].GetComponent<Renderer>();
            // The factors are 0.0003, 0.0033, 0.0063 and 0.0093. At camera x = 100, layer 0 shifts
            // by 0.03 and layer 3 by 0.93, so higher indexes scroll faster.
            multiplier[a] = ((a+1)-0.9f) * 0.003f;
        }
	}
	
	void Update () {
        r[0].material.mainTextureOffset = new Vector2(Camera.main.gameObject.transform.position.x / 1 * multiplier[0], 0);
        r[1].material.mainTextureOffset = new Vector2(Camera.main.gameObject.transform.position.x / 1 * multiplier[1], 0);
        r[2].material.mainTextureOffset = new Vector2(Camera.main.gameObject.transform.position.x / 1 * multiplier[2], 0);
        r[3].material.mainTextureOffset = new Vector2(Camera.main.gameObject.transform.position.x / 1 * multiplier[3], 0);
	}
}
