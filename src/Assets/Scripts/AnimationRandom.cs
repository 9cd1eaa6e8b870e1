/*
 * Plays this object's Animation once, after a random delay of 0 to 4.8 seconds in 0.2-second
 * steps.
 */
using System.Collections;
using UnityEngine;

public class AnimationRandom : UnityEngine.MonoBehaviour {

	void Start () {
		StartCoroutine(Anim());
	}
	
	private IEnumerator Anim () {
		yield return new WaitForSeconds(Random.Range(0,25) * 0.2f);
		GetComponent<Animation>().Play();
	}

}
