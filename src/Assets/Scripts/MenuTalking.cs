/*
 * Writes a sentence one character every 0.02 s into two text meshes, with a talk sound on every
 * second character. Click shows the full sentence at once. bit appears only when the text is
 * complete. isWriting is static, so all instances share it.
 */
using UnityEngine;
using System.Collections;

public class MenuTalking : MonoBehaviour {

	public AudioClip talk;
	public static bool isWriting;
	public TextMesh[] txtTalkingText = new TextMesh[2];
	private string sentence;
	private Coroutine c;
	public GameObject bit;
	
	private void Set (string s) {
		sentence = s;
		c = StartCoroutine(WriteText(sentence));
		bit.SetActive(false);
	}
	private void OnDisable () {
		bit.SetActive(false);
		isWriting = false;
	}
	private void Click () {
		// Clicking while no text is being written does nothing.
		if(isWriting) {
			StopCoroutine(c);
			txtTalkingText[0].text = sentence;
			txtTalkingText[1].text = txtTalkingText[0].text;
			isWriting = false;
			bit.SetActive(true);
		}else {
		}
	}
	IEnumerator WriteText (string s) {
		// If another write is already running, this call only clears the shared flag and writes
		// nothing.
		if(!isWriting) {
			isWriting = true;
			txtTalkingText[0].text = string.Empty;
			txtTalkingText[1].text = string.Empty;
			for(int i = 0; i < s.Length; i++) {
				if(i % 2 == 0)
				GetComponent<AudioSource>().PlayOneShot(talk, Menuu.soundLevel / 10f);
				txtTalkingText[0].text += s[i];
				txtTalkingText[1].text = txtTalkingText[0].text;
				yield return new WaitForSeconds(0.02f);
			}
			isWriting = false;
			bit.SetActive(true);
		}else {
			isWriting = false;
			yield return null;
		}
	}
}
