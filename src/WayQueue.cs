using UnityEngine;

/// <summary>
/// WayQueue - A queue containing a stack of waypoints and an arbiter to decide on how
/// to get the warrior from point A to B. What does that mean? Imagine that A is far away
/// from B. What would be best is to enqueue all the waypoints that lead from A to B and
/// then have the queue decide where to get the warrior next. That way, maybe putting
/// each warrior into a queue and always dequeue the first one would make less wayfinding
/// complicated. The entities inside the queue are called Waypoints and consist of features.
/// info on where they lead to, how construct the nextwaypoint, waitphase, etc.
/// </summary>

class WayQueue
{
	Waypoint []m_WayQueue;
	uint m_NextPosition = 0;
	uint m_ReadPosition = 0;
	bool m_Finalised = false;
	
	public WayQueue()
	{
		m_WayQueue = new Waypoint[Global.Consts.Battle.AI.WayQueueAllocSize];
	}

	public WayQueue( uint size )
	{
		m_WayQueue = new Waypoint[size];
	}
	
	public void Enqueue(Waypoint wp)
	{
		// Once the queue is finalised, further waypoints are dropped without notice until Clear is
		// called.
		if (m_Finalised)
			return;
		
		// Array bounds are not checked. Going past the size given at construction throws
		// IndexOutOfRangeException.
		m_WayQueue[m_NextPosition] = wp;
		++m_NextPosition;
	}
	
	public void Finalise() 
	{
		m_Finalised = true;
	}
	
	public void Clear()
	{
		// Only the indices and the flag are reset, so old waypoints stay in the array until they are
		// written over.
		m_NextPosition = 0;
		m_ReadPosition = 0;
		m_Finalised = false;
	}
	
	public Waypoint Dequeue()
	{
		// Returns the oldest waypoint not yet dequeued and moves on to the next one, or null when
		// every enqueued waypoint has been returned.
		if (m_ReadPosition >= m_NextPosition)
			return null;
		return m_WayQueue[m_ReadPosition++];
	}
}
