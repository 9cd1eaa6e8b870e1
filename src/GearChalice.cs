/*
 * On wake, this works out an experience reward and consumes GameScript.cadetValue. It then cycles
 * the chalice through five gear categories, changing the material and label once a second. When an
 * object on layer 8 touches it, the current category is locked in, effects and a text object are
 * spawned, and the category and value are sent to the main camera as EXPGEAR.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
public class GearChalice : MonoBehaviour
{
	private void Awake()
	{
		this.r = this.icon.GetComponent<Renderer>();
		// For example, cadetValue 100 with challengeLevel 2 in biome 10 gives 100 + 900 + 150 =
		// 1150; biomes 50 and above add no biome bonus.
		this.value = GameScript.cadetValue + GameScript.challengeLevel * 450;
		if (SpawnerScript.curBiome < 50)
		{
			this.value += SpawnerScript.curBiome * 15;
		}
		// The value is zeroed so that a later chalice does not add the same cadet value again.
		GameScript.cadetValue = 0;
		this.txtValue[0].text = "+" + this.value;
		this.txtValue[1].text = this.txtValue[0].text;
		base.StartCoroutine(this.ChaliceShift());
	}

	private string GetName(int a)
	{
		// Labels exist for indices 0 to 4, and any other index yields an empty label.
		string result = string.Empty;
		switch (a)
		{
		case 0:
			result = "武器";
			break;
		case 1:
			result = "护盾";
			break;
		case 2:
			result = "头盔";
			break;
		case 3:
			result = "盔甲";
			break;
		case 4:
			result = "戒指";
			break;
		}
		return result;
	}

	private IEnumerator ChaliceShift()
	{
		this.r.material = (Resources.Load("expG/expG" + this.counter) as Material);
		this.txtValue[0].text = string.Concat(new object[]
		{
			"+",
			this.value,
			" ",
			this.GetName(this.counter),
			"经验值"
		});
		this.txtValue[1].text = this.txtValue[0].text;
		// The first category stays on screen for a full second before cycling begins.
		yield return new WaitForSeconds(1f);
		while (!this.opened)
		{
			base.GetComponent<AudioSource>().PlayOneShot(Resources.Load("Au/chalice") as AudioClip, Menuu.soundLevel / 10f);
			this.counter++;
			// The counter wraps through 0 to 4, which keeps it in range for GetName and the expG
			// materials.
			if (this.counter > 4)
			{
				this.counter = 0;
			}
			this.r.material = (Resources.Load("expG/expG" + this.counter) as Material);
			this.txtValue[0].text = string.Concat(new object[]
			{
				"+",
				this.value,
				" ",
				this.GetName(this.counter),
				"经验值"
			});
			this.txtValue[1].text = this.txtValue[0].text;
			this.icon.GetComponent<Animation>().Play();
			this.baseObj.GetComponent<Animation>().Play();
			yield return new WaitForSeconds(1f);
		}
		yield break;
	}

	private void OnTriggerEnter(Collider c)
	{
		// The opened flag makes the pickup run once and also ends the ChaliceShift loop at its
		// next check.
		if (c.gameObject.layer == 8 && !this.opened)
		{
			this.opened = true;
			this.icon.SetActive(false);
			UnityEngine.Object.Instantiate(this.explode, this.icon.transform.position, Quaternion.identity);
			GameObject gearText = UnityEngine.Object.Instantiate(this.txtDood, this.icon.transform.position, Quaternion.identity) as GameObject;
			gearText.SendMessage("InitGear", this.counter);
			base.GetComponent<AudioSource>().PlayOneShot(Resources.Load("Au/glitter") as AudioClip, Menuu.soundLevel / 10f);
			this.baseObj.GetComponent<Animation>().Play();
			this.txtValue[0].gameObject.SetActive(false);
			// The payload order is category first, then value.
			int[] val = new int[]
			{
				this.counter,
				this.value
			};
			Camera.main.SendMessage("EXPGEAR", val);
		}
	}

	public TextMesh[] txtValue = new TextMesh[2];

	public GameObject explode;

	public GameObject txtDood;

	public GameObject baseObj;

	public GameObject icon;

	private bool opened;

	private int value;

	private int counter;

	private Renderer r;
}
