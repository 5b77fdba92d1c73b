using System;

/// <summary>
/// Waypoint - Represents a single way to get from point A to B, as used by Waypoints class
/// and its arbiter queue structure.
/// </summary>

public class Waypoint
{
	public Waypoint(FixedVector2 vPos, FixedPoint fReachDistance)
        {
            Position = vPos;
			ReachDistance = fReachDistance;
			// This constructor always creates plain Waypoint entries. Type has a protected setter,
			// so only subclasses can set Attack or Disband.
			Type = EType.Waypoint;
        }
	
	public enum EType
	{
		Waypoint,
		Attack,
		Disband
	}
	
	//variables
	public FixedVector2 Position { get; private set; }
	public FixedPoint ReachDistance { get; set; }
	public EType Type { get; protected set; }

}
