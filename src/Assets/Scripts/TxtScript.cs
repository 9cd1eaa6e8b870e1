/*
 * Shows a floating text that drifts each second by a per-instance (xx, yy) velocity and destroys
 * itself after 1 s, or after 2.5 s when set through SET. Callers choose the content with one of
 * the Init methods. Each of these writes text[0], copies it to text[1] and starts the timer.
 */
using UnityEngine;
using System.Collections;

public class TxtScript : MonoBehaviour 
{
	public bool isDood;
	public bool isCrit;
	public bool isRelic;
	public TextMesh[] text = new TextMesh[2];
	bool initialized = false;
	int xx;
	int yy;
	
	void Awake()
	{
		if(isRelic)
		{
			// Integer Random.Range excludes the top value, so xx is -1, 0 or 1 and yy is 2 to 4.
			// Relic text gets a drift here but moves only once an Init method sets initialized.
			xx = Random.Range(-1,2);
			yy = Random.Range(2,5);
		}
		if(isCrit)
		{
			// Crit text needs no Init call: it moves at once, rises faster (4 to 7) and dies after
			// 1 s.
			initialized = true;
			StartCoroutine(Die());
			xx = Random.Range(-1,2);
			yy = Random.Range(4,8);
		}
	}
	
	void InitGear(int a)
	{
		initialized = true;
		// Values outside 0 to 4 leave the text and colour unchanged, but the copy, timer and drift
		// still apply.
		switch(a)
		{
		case 0:
			text[0].color = Color.cyan;
			text[0].text = "武器经验";
			break;
		case 1:
			text[0].color = Color.magenta;
			text[0].text = "护盾经验";
			break;
		case 2:
			text[0].color = Color.blue;
			text[0].text = "头盔经验";
			break;
		case 3:
			text[0].color = Color.green;
			text[0].text = "盔甲经验";
			break;
		case 4:
			text[0].color = Color.yellow;
			text[0].text = "戒指经验";
			break;
		}
		text[1].text = text[0].text;
		StartCoroutine(Die());
		xx = 0;
		yy = 5;
	}
	
	void InitError(string s)
	{
		initialized = true;
		text[0].text = s;
		text[1].text = text[0].text;
		StartCoroutine(Die());
		xx = Random.Range(-1,2);
		yy = Random.Range(2,5);
	}
	
	void InitScore(int a)
	{
		initialized = true;
		text[0].text = "+"+a;
		text[1].text = text[0].text;
		StartCoroutine(Die());
		xx = Random.Range(-1,2);
		yy = Random.Range(2,5);
	}
	void Init(int a)
	{
		initialized = true;
		text[0].text = string.Empty + a;
		text[1].text = text[0].text;
		StartCoroutine(Die());
		xx = Random.Range(-1,2);
		yy = Random.Range(2,5);
	}
	void SET(string s)
	{
		initialized = true;
		text[0].text = string.Empty + s;
		text[1].text = text[0].text;
		StartCoroutine(Die2());
		xx = Random.Range(-1,2);
		yy = Random.Range(2,5);
	}
	IEnumerator Die2()
	{
		yield return new WaitForSeconds(2.5f);
		Destroy(gameObject);
	}
	IEnumerator Die()
	{
		yield return new WaitForSeconds(1);
		Destroy(gameObject);
	}
	void Update () 
	{
		if(initialized)
		{
			transform.Translate(new Vector3(xx, yy, 0) * Time.deltaTime);
			
		}
		else if(isDood)
		{
			transform.Translate(new Vector3(0, 3, 0) * Time.deltaTime);
		}
	}
}
