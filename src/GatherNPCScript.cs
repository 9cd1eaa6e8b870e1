/*
 * On wake, this claims the shared gatherer flag on the main camera's GameScript. If the flag was
 * free, it starts six endless coroutines, one per shipDroid slot, and each one repeatedly calls
 * GameScript.GatherLoot, plays the obj animation and a random sound. On destroy it releases the
 * flag, but only if this instance was the one that claimed it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class GatherNPCScript : MonoBehaviour
{
	private void Awake()
	{
		this.gameScript = (GameScript)Camera.main.gameObject.GetComponent("GameScript");
		// While another instance holds the flag, this one starts no coroutines and never clears
		// the flag.
		if (!this.gameScript.gatherer)
		{
			this.gameScript.gatherer = true;
			this.gathering = true;
			for (int i = 0; i < 6; i++)
			{
				base.StartCoroutine(this.Gather(i));
			}
		}
	}

	private void OnDestroy()
	{
		if (this.gathering)
		{
			this.gameScript.gatherer = false;
		}
	}

	private IEnumerator Gather(int i)
	{
		for (;;)
		{
			if (GameScript.shipDroid[i] > 0)
			{
				this.GatherLoot();
				// Range(-3, 4) is an integer roll from -3 to 3, so the jitter is -1.5 to +1.5 s;
				// for example, a level of 3 waits 8.5 to 11.5 s.
				float w = 0.5f * UnityEngine.Random.Range(-3, 4) + this.GetWait(GameScript.shipDroid[i]);
				yield return new WaitForSeconds(w);
			}
			else
			{
				// An empty slot is checked again every 10 seconds.
				yield return new WaitForSeconds(10f);
			}
		}
	}

	private float GetWait(int a)
	{
		// Levels 1 to 5 map to 12 down to 8 seconds; any other value falls through to 1 second.
		float result = 1f;
		switch (a)
		{
		case 1:
			result = 12f;
			break;
		case 2:
			result = 11f;
			break;
		case 3:
			result = 10f;
			break;
		case 4:
			result = 9f;
			break;
		case 5:
			result = 8f;
			break;
		}
		return result;
	}

	private void GatherLoot()
	{
		this.gameScript.GatherLoot();
		this.obj.GetComponent<Animation>().Play();
		if (!GameScript.inInstance)
		{
			base.GetComponent<AudioSource>().PlayOneShot(Resources.Load("Au/shipdroid" + UnityEngine.Random.Range(0, 3)) as AudioClip, Menuu.soundLevel / 10f);
		}
	}

	public GameObject obj;

	private GameScript gameScript;

	private bool gathering;
}
