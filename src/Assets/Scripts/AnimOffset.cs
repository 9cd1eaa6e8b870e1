/*
 * Scrolls a renderer's texture offset by increment every w seconds, with w defaulting to 0.1 when
 * left at zero. Objects without isMod scroll from Awake. isMod objects stay still until Animd
 * swaps in the animated material and restarts the loop; Animd2 restores the normal material and
 * sets cancelanim.
 */
using System.Collections;
using UnityEngine;

public class AnimOffset : UnityEngine.MonoBehaviour {
	
	public UnityEngine.Material modnormal;
	public UnityEngine.Material modanimated;
	public bool isMod;
	
	public float increment;
	public float w;
	
	private UnityEngine.Renderer r;
	
	private bool cancelanim;
	
	void Awake () {
	
		if (!isMod) {
			r = GetComponent<Renderer>();
			
			if (w == 0) {
				w = 0.1f;
			}
			
			StartCoroutine(Anim());
		}
	}
	
	private IEnumerator Anim() {
		while(true) {
			r.material.mainTextureOffset = new UnityEngine.Vector2(r.material.mainTextureOffset.x + increment, 0);
			yield return new WaitForSeconds(w);
			// Wrapping at 100 keeps the offset from growing without bound.
			if (r.material.mainTextureOffset.x >= 100) {
				r.material.mainTextureOffset = new UnityEngine.Vector2(0,0);
			}
			// The flag is seen only after the current wait, so the loop can run up to w seconds
			// past Animd2 before it zeroes the offset and exits.
			if (cancelanim) {
				r.material.mainTextureOffset = new UnityEngine.Vector2(0,0);
				break;
			}
		}
	}
	
	public void Animd () {
		if (isMod) {
			cancelanim = false;
			r = GetComponent<Renderer>();
			r.material = modanimated;
			r.material.mainTextureScale = new UnityEngine.Vector2(0.25f,1);
			
			if (w == 0) {
				w = 0.1f;
			}
			
			StopAllCoroutines();
			StartCoroutine(Anim());
		}
	}
	
	public void Animd2 () {
		cancelanim = true;
		r = GetComponent<Renderer>();
		r.material.mainTextureScale = new UnityEngine.Vector2(1,1);
		r.material = modnormal;
	}
	
}
