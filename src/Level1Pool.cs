using UnityEngine;
using System.Collections;

/// <summary>
/// Pool of the level 1 jumpers: once the countdown ends, launches the nBall ManAlto clones one
/// every tempoLancio seconds, and ends the stage when all are launched and none is left in play.
/// </summary>
public class Level1Pool : MonoBehaviour {

	public int nBall = 20;
	public GameObject ManAlto;
	public float tempoLancio = 3f;
	private GameObject[] pool;
	private int lanciati;
	private bool partito;
	private bool fermo;
	private bool finito;

	void Awake () {
		pool = new GameObject[nBall];
		for (int i = 0; i < nBall; i++) {
			pool[i] = Instantiate(ManAlto, ManAlto.transform.position, ManAlto.transform.rotation) as GameObject;
		}
	}

	/// <summary>
	/// A game over stops the pool first (ManagerLevel1 runs before this component), so it is never
	/// also counted as a stage passed.
	/// </summary>
	void Update () {
		if (lanciati < nBall || fermo || finito) {
			return;
		}
		foreach (GameObject uomo in pool) {
			if (uomo.activeSelf) {
				return;
			}
		}
		finito = true;
		ManagerLevel1 manager = GetComponent<ManagerLevel1>();
		manager.stagePassato ();
		manager.fineDelLivello ();
	}

	/// <summary>
	/// Called every frame once the countdown reaches 0; only the first call starts the game.
	/// </summary>
	public void gameStart () {
		if (partito) {
			return;
		}
		partito = true;
		ManagerLevel1 manager = GetComponent<ManagerLevel1>();
		manager.checkStart = true;
		manager.deltaTempoGame = Time.time;
		StartCoroutine("lancio");
	}

	private IEnumerator lancio () {
		while (lanciati < nBall) {
			pool[lanciati].GetComponent<PollManager>().ActivateIT ();
			gameObject.SendMessage("scoppioAltoStart");
			lanciati++;
			yield return new WaitForSeconds(tempoLancio);
		}
	}

	public void DeActivateItemsAlto () {
		fermo = true;
		StopCoroutine("lancio");
		foreach (GameObject uomo in pool) {
			uomo.GetComponent<PollManager>().DeactivateIT ();
		}
	}
}
