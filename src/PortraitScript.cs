/*
 * Flaps a portrait while dialogue text is being written. Every 0.1 s, if MenuTalking.isWriting is
 * set, it shifts the texture offset x by +0.5, then shifts it back 0.1 s later, switching between
 * two halves of the texture.
 */
using System.Collections;
using UnityEngine;

public class PortraitScript : MonoBehaviour
{
	private bool blinking;

	private Renderer r;

	private void Awake()
	{
		this.r = base.GetComponent<Renderer>();
	}

	private IEnumerator Blink()
	{
		// The blinking flag keeps a second loop from starting. OnDisable clears it, because
		// deactivation stops the running loop and the next OnEnable has to start a new one.
		if (this.blinking)
		{
			yield break;
		}
		this.blinking = true;
		while (true)
		{
			yield return new WaitForSeconds(0.1f);
			if (MenuTalking.isWriting)
			{
				this.r.material.mainTextureOffset = new Vector2(this.r.material.mainTextureOffset.x + 0.5f, 0f);
				yield return new WaitForSeconds(0.1f);
				this.r.material.mainTextureOffset = new Vector2(this.r.material.mainTextureOffset.x - 0.5f, 0f);
			}
		}
	}

	private void OnDisable()
	{
		this.blinking = false;
	}

	private void OnEnable()
	{
		base.StartCoroutine(this.Blink());
	}
}
