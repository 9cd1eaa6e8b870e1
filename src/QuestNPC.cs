/*
 * Shows the exclamation marker while at least one of the first three quests has numberOf2 at or
 * above numberOf. The check starts after 2 s and repeats every 0.5 s. A null quest array counts as
 * none completed and hides the marker.
 */
using System.Collections;
using UnityEngine;

public class QuestNPC : MonoBehaviour
{
	public GameObject exclamation;

	private IEnumerator CheckQuests()
	{
		yield return new WaitForSeconds(2f);
		while (true)
		{
			int completed = 0;
			if (GameScript.quest == null)
			{
				MonoBehaviour.print("entire quest is null");
			}
			else
			{
				for (int i = 0; i < 3; i++)
				{
					if (GameScript.quest[i].numberOf2 >= GameScript.quest[i].numberOf)
					{
						completed++;
					}
				}
			}
			if (completed <= 0)
			{
				this.exclamation.SetActive(false);
			}
			else
			{
				this.exclamation.SetActive(true);
			}
			yield return new WaitForSeconds(0.5f);
		}
	}

	private void Start()
	{
		base.StartCoroutine(this.CheckQuests());
	}
}
