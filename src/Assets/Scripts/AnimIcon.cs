/*
 * Cycles a renderer's texture through four quarter-width frames every w seconds while anim is 1 or
 * always is set, and shows the whole texture otherwise. Awake and OnEnable both start the loop,
 * but the animating flag lets only one run; OnDisable resets the flag so the next enable starts it
 * again.
 */
using System.Collections;
using UnityEngine;

public class AnimIcon : UnityEngine.MonoBehaviour {
	
	public bool always;
	
	private UnityEngine.Renderer r;
	public int anim;
	private bool animating;
	public float w = 0.1f;
	
	void Awake () {
		
		r = GetComponent<Renderer>();
		StartCoroutine(Anim());
	
	}
	
	void OnEnable () {
		r = GetComponent<Renderer>();
		r.material.mainTextureOffset = new UnityEngine.Vector2(0,0);
		StartCoroutine(Anim());
	}
	
	void OnDisable () {
		r.material.mainTextureOffset = new UnityEngine.Vector2(0,0);
		animating = false;
		StopAllCoroutines();
	}
	
	private IEnumerator Anim () {
		if (!animating) {
			animating = true;
			while(true) {
			
				if (anim == 1 || always) {
					r.material.mainTextureScale = new UnityEngine.Vector2(0.25f,1);
					r.material.mainTextureOffset = new UnityEngine.Vector2(r.material.mainTextureOffset.x + 0.25f, 0);
				}
				else {
					r.material.mainTextureScale = new UnityEngine.Vector2(1,1);
					r.material.mainTextureOffset = new UnityEngine.Vector2(0,0);
				}
				
				yield return new WaitForSeconds(w);
				
				// Offsets step 0.25, 0.5, 0.75, 1; quarter steps add exactly in floating point, so
				// this check hits 1 and wraps to 0.
				if (r.material.mainTextureOffset.x == 1) {
					r.material.mainTextureOffset = new UnityEngine.Vector2(0,0);
				}
			}
		}
		yield return null;
	}
	
}
