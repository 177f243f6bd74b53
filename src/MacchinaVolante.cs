/*
 * Each frame copies this component's movement values into the SidescrollControl on the same object
 * and turns flying on; while nuoto is set, attackpad is off and Space isn't held, it also moves
 * the object right by speed.
 */
using System;
using UnityEngine;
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
		// Start fills SC before the first Update uses it.
		SC = (SidescrollControl)gameObject.GetComponent(typeof(SidescrollControl));
	}

	public virtual void Update()
	{
		if (SC.nuoto && !SC.attackpad && !Input.GetKey(KeyCode.Space))
		{
			transform.position = new Vector3(transform.position.x + speed, transform.position.y, transform.position.z);
		}
		SC.forwardSpeed = forwards;
		SC.inAirMultiplier = airMult;
		SC.jumpSpeed = jump;
		SC.flySpeed = flysp;
		SC.bulletSpeed = 600;
		SC.fly = true;
	}
}
