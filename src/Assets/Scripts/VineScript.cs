/*
 * Runs a vine hazard. The server picks a random tilt and height offset and shares them through a
 * buffered RPC. A touch reported through Touched plays the end animations and spawns slivers or
 * hazards depending on GameScript.challengeLevel. Shake briefly swaps the base material and plays
 * its animation.
 */
using UnityEngine;
using System.Collections;

public class VineScript : MonoBehaviour 
{
	int sliverCount;
	
	public GameObject sliver;
	
	public Material purplevine1;
	public Material purplevine2;
	public Material tealHead;
	public GameObject[] vineHead = new GameObject[2];
	public GameObject[] end = new GameObject[2];
	public GameObject haz;
	public Material vine1;
	public Material vine2;
	public GameObject e;
	public GameObject vineBase;
	
	bool shaking = false;
	
	void Start()
	{
		end[0].GetComponent<Animation>()["a"].layer = 2;
		end[1].GetComponent<Animation>()["a"].layer = 2;
		if(Network.isServer)
		{
			// The angle is -60 to 60 and the rise -4 to 3, since the integer upper bound is
			// excluded. AllBuffered lets peers that join later apply the same pose.
			int angle = Random.Range(-60,61);
			int rise = Random.Range(-4,4);
			GetComponent<NetworkView>().RPC("SetR", RPCMode.AllBuffered, angle, rise);
		}
		if(GameScript.challengeLevel > 0)
		{
			vineBase.GetComponent<Renderer>().material = purplevine1;
			// Swapping vine1 and vine2 makes Shake2 flash between the purple materials as well.
			vine1 = purplevine1;
			vine2 = purplevine2;
			vineHead[0].GetComponent<Renderer>().material = tealHead;
			vineHead[1].GetComponent<Renderer>().material = tealHead;
		}
	}
	
	[RPC]
	void SetR(int angle, int rise)
	{
		e.transform.rotation = Quaternion.Euler(0,0, angle);
		e.transform.position = new Vector3(e.transform.position.x, e.transform.position.y + rise, e.transform.position.z);
	}
	
	bool touched = false;
	[RPC]
	void Touched(Vector3 targ)
	{
		// The sound plays on every touch, but because of touched the spawn runs at most once per
		// 0.5 s.
		GetComponent<AudioSource>().PlayOneShot((AudioClip)Resources.Load("Au/vine"), Menuu.soundLevel/10);
		if(!touched)
		{
			touched = true;
			StartCoroutine(Touched2(targ));
		}
	}
	IEnumerator Touched2(Vector3 targ)
	{
		end[0].GetComponent<Animation>().Play("a");
		end[1].GetComponent<Animation>().Play("a");
		// Above level 2 both ends spawn a sliver, and above level 0 one random end does, in both
		// cases only while the shared GameScript.sliverCount is under 12. At level 0 or below,
		// each end spawns haz with no count.
		if(GameScript.challengeLevel > 2)
		{
			if(GameScript.sliverCount < 12)
			{
				GameScript.sliverCount+=2;
				Network.Instantiate(sliver, end[0].transform.position, Quaternion.identity, 0);
				Network.Instantiate(sliver, end[1].transform.position, Quaternion.identity, 0);
			}
		}
		else if(GameScript.challengeLevel > 0)
		{
			if(GameScript.sliverCount < 12)
			{
				GameScript.sliverCount+=1;
				Network.Instantiate(sliver, end[Random.Range(0,2)].transform.position, Quaternion.identity, 0);
			}
		}
		else
		{
			Network.Instantiate(haz, end[0].transform.position, Quaternion.identity, 0);
			Network.Instantiate(haz, end[1].transform.position, Quaternion.identity, 0);
		}
		Camera.main.SendMessage("Hivemind");
		yield return new WaitForSeconds(0.5f);
		touched = false;
	}
	
	public void Shake()
	{
		// Ignores calls while a shake is running; shaking clears after 0.2 s.
		if(!shaking)
		{
			shaking = true;
			StartCoroutine(Shake2());
		}
	}
	IEnumerator Shake2()
	{
		vineBase.GetComponent<Animation>().Play();
		vineBase.GetComponent<Renderer>().material = vine2;
		yield return new WaitForSeconds(0.2f);
		vineBase.GetComponent<Renderer>().material = vine1;
		shaking = false;
	}
}
