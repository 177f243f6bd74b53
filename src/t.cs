using System;
using UnityEngine;
using Boo.Lang;
[Serializable]
public class t : MonoBehaviour
{
	public bool resettare;

	public virtual void Update()
	{
		if (resettare)
		{
			// DeleteAll below erases this key too, every frame the flag stays set.
			PlayerPrefs.SetFloat("velocita", +1f);
			PlayerPrefs.DeleteAll();
		}
	}

	public virtual void Main()
	{
	}
}
