/*
 * Shows one of ten random messages at its own position by spawning a text object and passing it
 * the string. It then drifts upward and destroys itself after five seconds.
 */
using UnityEngine;
using System.Collections;

public class Telvaren : MonoBehaviour {
	// Use this for initialization
	void Start () {
	    StartCoroutine(Die());
	    // The spawned text object is separate, so Die does not remove it, and it must handle a SET
	    // message.
	    GameObject t = (GameObject)Instantiate(Resources.Load("txt5"), this.transform.position, Quaternion.identity);
	    string message = GetRandomString();
	    t.SendMessage("SET",message);
	}

	string GetRandomString()
	{
	    string message = string.Empty;
	    // The integer overload excludes the upper bound, so pick is 0 to 9 and every case sets a
	    // message.
	    int pick = Random.Range(0, 10);

	    switch (pick)
	    {
	        case 0: message = "感谢你的支持！"; break;
	        case 1: message = "你是最棒的！"; break;
	        case 2: message = "PUT ME DOWN!!!"; break;
	        case 3: message = "Roguelands is better than Magicite."; break;
	        case 4: message = "I should've added poop to this game."; break;
	        case 5: message = "GO WRITE A POSITIVE STEAM REVIEW IF YOU HAVEN'T ALREADY."; break;
	        case 6: message = "YOU ARE AMAZING."; break;
	        case 7: message = "Roguelands has the best community."; break;
	        case 8: message = "FOLLOW YOUR DREAMS."; break;
	        case 9: message = "I OWE EVERYTHING TO THE ROGUELANDS/MAGICITE COMMUNITY."; break;
	    }

	    return message;
	}

	IEnumerator Die()
	{
	    yield return new WaitForSeconds(5.0f);
	    Destroy(this.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	    // Moves 5 units per second along its local up axis, about 25 units before Die runs.
	    transform.Translate(Vector3.up * (5f * Time.deltaTime));
	}
}
