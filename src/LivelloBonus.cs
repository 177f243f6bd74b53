/*
 * Sells an unlock for saved coins: Compra spends moneteRichieste from the stored MoneteGioco total
 * and sets the sblocco key to 1, after which Update shows BottoneLivello and hides this object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
[Serializable]
public class LivelloBonus : MonoBehaviour
{
	public GameObject BottoneLivello;
	public int moneteRichieste;
	private int moneteGame;
	public string sblocco;

	public virtual void Compra()
	{
		moneteGame = PlayerPrefs.GetInt("MoneteGioco");
		// With too few coins nothing is saved.
		if (moneteGame >= moneteRichieste)
		{
			moneteGame -= moneteRichieste;
			PlayerPrefs.SetInt("MoneteGioco", moneteGame);
			PlayerPrefs.SetInt(sblocco, 1);
		}
	}

	public virtual void Update()
	{
		if (PlayerPrefs.GetInt(sblocco) == 1)
		{
			BottoneLivello.active = true;
			gameObject.active = false;
		}
	}
}
