/*
 * Plays an intro with five caption lines and camera zoom effects. WriteCode types the current
 * caption one character at a time, starts a zoom and moves textIndex to the next caption. The zoom
 * coroutines ease the orthographic size from 4.3 to 5.
 */
using UnityEngine;
using System.Collections;

public class Cinematic : MonoBehaviour {
	public TextMesh mainText;
	private string[] txt = new string[]{"收集物资\n用于制作", "拯救银河系", "收集\n史诗战利品", "制作一间武器\n军火库", "制作 & 解锁\n新的机器人"};
	public GameObject soldier, planet, flamethrower, targetCube, human, sword, lighting;
	private int scene, textIndex;
	// Use this for initialization
	void Start () {
		soldier.GetComponent<Animation>()["i"].speed = 2.5f;
		planet.GetComponent<Animation>()["i"].speed = 0.3f;
		targetCube.GetComponent<Animation>()["cingoal"].speed = 0.75f;
		human.GetComponent<Animation>()["i"].speed = 0.5f;
	}
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Space)){
			
		}
	}
	/// <summary>
	/// textIndex must be below 5 when this starts, since it indexes txt directly.
	/// </summary>
	IEnumerator WriteCode(){
		mainText.text = string.Empty;
		yield return new WaitForSeconds(1);
		StartCoroutine(SceneText());
		for(int i = 0; i < txt[textIndex].Length; i++){
			mainText.text = mainText.text + string.Empty + txt[textIndex][i];
			yield return new WaitForSeconds(0.01f);
		}
		textIndex++;
	}
	IEnumerator SceneText(){
		Camera.main.orthographicSize = 4.3f;
		// With 0.01 steps every 0.05 seconds, the zoom takes about 70 steps, or roughly 3.5
		// seconds. The final assignment snaps off float drift.
		while(Camera.main.orthographicSize < 5){
			Camera.main.orthographicSize += 0.01f;
			yield return new WaitForSeconds(0.05f);
		}
		Camera.main.orthographicSize = 5; 
		yield return new WaitForSeconds(0.1f);
	}
	IEnumerator Scene0(){
		// Repeats the zoom forever, at half the speed of SceneText, so about 7 seconds per cycle.
		while(true){
			Camera.main.orthographicSize = 4.3f;
			while(Camera.main.orthographicSize < 5){
				Camera.main.orthographicSize += 0.01f;
				yield return new WaitForSeconds(0.1f);
			}
			Camera.main.orthographicSize = 5; 
			yield return new WaitForSeconds(0.1f);
		}
	}
	IEnumerator Scene1(){
		yield return null;
	}
	IEnumerator Scene2(){
		yield return new WaitForSeconds(3.5f);
	}
	IEnumerator Scene5(){
		yield return new WaitForSeconds(0.5f);
	}
}
