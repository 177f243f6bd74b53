using System;
using UnityEngine;
using Boo.Lang;
[Serializable]
public class MacchinaVolante : MonoBehaviour
{
	public SidescrollControl SC;
	public float speed;
	public float jump;
	public float airMult;
	public float forwards;
	public float flysp;

	public virtual void Start()
	{
		SC = (SidescrollControl)base.gameObject.GetComponent(typeof(SidescrollControl));
	}

	public virtual void Update()
	{
		// While swimming, not attacking and Space released, steps right by speed each frame, so
		// distance depends on frame rate.
		if (SC.nuoto && !SC.attackpad && !(Input.GetKey(KeyCode.Space) ? true : false))
		{
			float x = base.transform.position.x + speed;
			Vector3 val = base.transform.position;
			val.x = x;
			base.transform.position = val;
		}
		// Rewritten every frame, overriding other writes to these fields.
		SC.forwardSpeed = forwards;
		SC.inAirMultiplier = airMult;
		SC.jumpSpeed = jump;
		SC.flySpeed = flysp;
		SC.bulletSpeed = 600;
		SC.fly = true;
	}

	public virtual void Main()
	{
	}
}
