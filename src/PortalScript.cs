/*
 * Drives a portal's sign material, its label and its challenge-level text, and writes the chosen
 * destination into GameScript's static nextBiome. SE, sent by PortalAppearance, sets the name
 * "port"+slot, the biome and the label. Outgoing portals (portalOut) publish their biome, a ship
 * portal publishes 99, and other portals show the challenge level. While the object is enabled,
 * Check hides the info panel once the tracked player is more than 5 units away horizontally.
 * Outgoing portals also run GetBiome, which polls nextBiome and challengeLevel every 0.2 s. A
 * trigger entry by the local player shows the info panel and writes nextBiome again.
 */
using System;
using System.Collections;
using UnityEngine;

public class PortalScript : MonoBehaviour
{
	public bool isProceedThroughTown;

	public GameObject shipObj;

	public GameObject b;

	public GameObject graphic;

	public bool portalOut;

	public GameObject info;

	/// <summary>
	/// Starting at -1 makes the first GetBiome poll redraw the text, unless
	/// GameScript.challengeLevel is also -1.
	/// </summary>
	private int challengeLevel = -1;

	public TextMesh[] txtChallengeLevel = new TextMesh[2];

	private bool shipPortal;

	private bool activated;

	public TextMesh[] infoText = new TextMesh[2];

	private Transform target;

	private int biome = -1;

	private void OnEnable()
	{
		this.info.SetActive(false);
		base.StartCoroutine(this.Check());
		if (this.portalOut)
		{
			base.StartCoroutine(this.GetBiome());
		}
	}

	private void Start()
	{
	}

	[RPC]
	private void Die()
	{
	}

	private void Awake()
	{
		this.info.SetActive(false);
	}

	private IEnumerator GetBiome()
	{
		while (true)
		{
			if (this.biome != GameScript.nextBiome)
			{
				this.biome = GameScript.nextBiome;
				// 99 is the value written for a ship portal. It is shown with the sign0 material
				// here, but the stored biome stays 0 until nextBiome changes again.
				if (this.biome == 99)
				{
					this.biome = 0;
				}
				UnityEngine.Object.Instantiate(Resources.Load("clickBurst2"), new Vector3(base.transform.position.x, base.transform.position.y + 1.5f, 0f), Quaternion.identity);
				this.b.GetComponent<Animation>().Play();
				// Loads the material by path, so biome 4 gives "sign/sign4".
				this.graphic.GetComponent<Renderer>().material = (Material)Resources.Load(string.Concat("sign/sign", this.biome));
				this.activated = true;
				base.GetComponent<Collider>().enabled = true;
			}
			if (this.challengeLevel != GameScript.challengeLevel)
			{
				this.challengeLevel = GameScript.challengeLevel;
				if (this.portalOut || GameScript.isTown)
				{
					this.txtChallengeLevel[0].gameObject.GetComponent<Animation>().Play();
					// A level of zero or less clears both text meshes. A positive level, for
					// example 3, puts the label followed by "3" in both.
					if (this.challengeLevel <= 0)
					{
						this.txtChallengeLevel[0].text = string.Empty;
						this.txtChallengeLevel[1].text = this.txtChallengeLevel[0].text;
					}
					else
					{
						this.txtChallengeLevel[0].text = string.Concat("挑战等级", this.challengeLevel);
						this.txtChallengeLevel[1].text = this.txtChallengeLevel[0].text;
					}
				}
			}
			yield return new WaitForSeconds(0.2f);
		}
	}

	private IEnumerator Check()
	{
		while (true)
		{
			yield return new WaitForSeconds(0.3f);
			// The check on the Unity object is also false for a destroyed target, which skips the
			// distance test.
			if (this.target)
			{
				// Only the x distance counts. While it is 5 or less the panel stays open and the
				// loop simply waits again.
				if (Mathf.Abs(this.target.position.x - base.transform.position.x) <= 5f)
				{
					continue;
				}
				this.target = null;
				this.info.SetActive(false);
			}
		}
	}

	[RPC]
	public void Activate()
	{
		this.b.GetComponent<Animation>().Play();
		this.graphic.GetComponent<Renderer>().material = (Material)Resources.Load(string.Concat("sign/sign", this.biome));
		this.activated = true;
		base.GetComponent<Collider>().enabled = true;
	}

	/// <summary>
	/// args[0] is the biome and args[1] the slot. For example {3, 2} names the object "port2" and
	/// sets biome 3 with the label from GetBiomeName.
	/// </summary>
	public void SE(int[] args)
	{
		base.gameObject.name = string.Concat("port", args[1]);
		this.biome = args[0];
		base.GetComponent<Animation>().Play();
		this.infoText[0].text = string.Concat(string.Empty, this.GetBiomeName());
		this.infoText[1].text = this.infoText[0].text;
		if (this.portalOut)
		{
			GameScript.nextBiome = this.biome;
		}
		else if (!this.shipPortal)
		{
			this.challengeLevel = GameScript.challengeLevel;
			// Biome 98 never shows a challenge level. Note that portalOut is already false in this
			// branch, so only GameScript.isTown decides.
			if (this.biome != 98 && (this.portalOut || GameScript.isTown))
			{
				this.txtChallengeLevel[0].gameObject.GetComponent<Animation>().Play();
				if (this.challengeLevel <= 0)
				{
					this.txtChallengeLevel[0].text = string.Empty;
					this.txtChallengeLevel[1].text = this.txtChallengeLevel[0].text;
				}
				else
				{
					this.txtChallengeLevel[0].text = string.Concat("挑战等级", this.challengeLevel);
					this.txtChallengeLevel[1].text = this.txtChallengeLevel[0].text;
				}
			}
		}
		else
		{
			GameScript.nextBiome = 99;
		}
		// Biome 98 also shows the ship object, whichever branch ran above.
		if (this.biome == 98)
		{
			this.shipObj.SetActive(true);
		}
		// Inside an instance, the collider and sign are left alone here and are set only by
		// Activate or GetBiome.
		if (!GameScript.inInstance)
		{
			base.GetComponent<Collider>().enabled = true;
			this.graphic.GetComponent<Renderer>().material = (Material)Resources.Load(string.Concat("sign/sign", args[0]));
			this.b.GetComponent<Animation>().Play();
		}
	}

	/// <summary>
	/// Only 0 to 12 and 98 have names. Every other value, including 99 and the starting -1, gives
	/// "NULL".
	/// </summary>
	private string GetBiomeName()
	{
		string biomeName = string.Empty;
		switch (this.biome)
		{
			case 0:
			{
				biomeName = "荒凉峡谷";
				break;
			}
			case 1:
			{
				biomeName = "深邃丛林";
				break;
			}
			case 2:
			{
				biomeName = "空荡洞窟";
				break;
			}
			case 3:
			{
				biomeName = "蘑菇镇";
				break;
			}
			case 4:
			{
				biomeName = "古老废墟";
				break;
			}
			case 5:
			{
				biomeName = "折磨大陆";
				break;
			}
			case 6:
			{
				biomeName = "冻原";
				break;
			}
			case 7:
			{
				biomeName = "熔火峭壁";
				break;
			}
			case 8:
			{
				biomeName = "机械城";
				break;
			}
			case 9:
			{
				biomeName = "恶魔裂隙";
				break;
			}
			case 10:
			{
				biomeName = "耳语树林";
				break;
			}
			case 11:
			{
				biomeName = "旧土";
				break;
			}
			case 12:
			{
				biomeName = "禁忌竞技场";
				break;
			}
			case 98:
			{
				biomeName = "回到船只处";
				break;
			}
			default:
			{
				biomeName = "NULL";
				break;
			}
		}
		return biomeName;
	}

	private void Off()
	{
		this.info.SetActive(false);
	}

	[RPC]
	private void SetName(int a)
	{
		MonoBehaviour.print("portal Set Name");
		base.name = string.Concat("port", a);
		if (a == 99)
		{
			this.shipPortal = true;
			this.infoText[0].text = "回到船只处";
			this.infoText[1].text = this.infoText[0].text;
		}
	}

	private void OnTriggerEnter(Collider c)
	{
		// Only the local player's own object (layer 8 with a NetworkView it owns) counts. The
		// layer test runs first, so objects on other layers are never asked for a NetworkView.
		if (c.gameObject.layer != 8 || !c.gameObject.GetComponent<NetworkView>().isMine)
		{
			return;
		}
		this.target = c.gameObject.transform;
		this.info.SetActive(true);
		// An outgoing portal takes priority over the ship flag, and in every case other than the
		// ship portal its own biome is written.
		if (this.portalOut)
		{
			GameScript.nextBiome = this.biome;
		}
		else if (this.shipPortal)
		{
			GameScript.nextBiome = 99;
		}
		else
		{
			GameScript.nextBiome = this.biome;
		}
		// Outside town, the biome of the portal the player entered is also stored as townBiome.
		if (!GameScript.isTown)
		{
			GameScript.townBiome = this.biome;
		}
	}

	private void OnTriggerExit(Collider c)
	{
		if (c.gameObject.layer != 8 || !c.gameObject.GetComponent<NetworkView>().isMine)
		{
			return;
		}
		this.info.SetActive(false);
	}
}
