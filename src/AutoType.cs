/*
 * Reveals a UI Text one character at a time: Start takes the text set in the editor and blanks it,
 * then a coroutine appends letters and finally hides selfDestruct.
 */
using UnityEngine;
using System.Collections;
using  UnityEngine.UI;

public class AutoType : MonoBehaviour
{
	public float letterPause = 0.2f;
	public float selfDestructTime;
	
	public AudioClip sound;
	private string message;
	
	public Text text;
	public GameObject selfDestruct;
	void Start ()
	{
		message = text.text;
		text.text = string.Empty;
		StartCoroutine (TypeText ());
	}

	IEnumerator TypeText () {
		foreach (char letter in message.ToCharArray()) {
			text.text += letter;	
			// A frame plus letterPause passes per letter, so ten letters at 0.2 take a little over
			// two seconds.
			yield return 0;
			yield return new WaitForSeconds (letterPause);
		}
		yield return new WaitForSeconds(selfDestructTime);
		selfDestruct.SetActive(false);
	}
}
