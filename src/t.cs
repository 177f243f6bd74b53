/*
 * While resettare is set, erases all saved PlayerPrefs every frame and sets only velocita back to
 * 1.
 */
using System;
using UnityEngine;
[Serializable]
public class t : MonoBehaviour
{
	public bool resettare;

	public virtual void Update()
	{
		if (resettare)
		{
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetFloat("velocita", 1f);
		}
	}
}
