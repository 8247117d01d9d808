using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Pool of the Manager scene: from the start button on, launches a jumper every tempoLancio
/// seconds, the Alto, Medio and Basso kinds in turn, reusing an inactive clone of that kind.
/// </summary>
public class BallPoll : MonoBehaviour {

	public GameObject ManAlto;
	public GameObject ManMedio;
	public GameObject ManBasso;
	public float tempoLancio = 3f;
	private List<GameObject> pool = new List<GameObject>();
	private bool partito;

	public void gameStart () {
		if (!partito) {
			partito = true;
			StartCoroutine("lancio");
		}
	}

	private IEnumerator lancio () {
		while (true) {
			prendi(ManAlto).GetComponent<PollManager>().ActivateIT ();
			gameObject.SendMessage("scoppioAltoStart");
			yield return new WaitForSeconds(tempoLancio);
			prendi(ManMedio).GetComponent<PollManagerMedio>().ActivateIT ();
			gameObject.SendMessage("scoppioMedioStart");
			yield return new WaitForSeconds(tempoLancio);
			prendi(ManBasso).GetComponent<PollManagerBasso>().ActivateIT ();
			gameObject.SendMessage("scoppioBassoStart");
			yield return new WaitForSeconds(tempoLancio);
		}
	}

	private GameObject prendi (GameObject prefab) {
		foreach (GameObject uomo in pool) {
			if (uomo.name == prefab.name + "(Clone)" && !uomo.activeSelf) {
				return uomo;
			}
		}
		GameObject nuovo = Instantiate(prefab, prefab.transform.position, prefab.transform.rotation) as GameObject;
		pool.Add(nuovo);
		return nuovo;
	}
}
