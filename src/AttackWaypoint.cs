/*
 * Waypoint of attack type that also carries the soul to be attacked there.
 */
using System;


public class AttackWaypoint : Waypoint
{
	public AttackWaypoint(ModelSoul target, FixedVector2 vPos, FixedPoint fReachDistance)
		: base(vPos, fReachDistance)
	{
		Type = EType.Attack;
		Target = target;
	}

	public ModelSoul Target { get; private set; }
}
