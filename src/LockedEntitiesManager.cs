using System.Collections.Generic;

/// <summary>
/// Keeps screen elements fixed to a parent element (also named A.OJ): a locked child keeps the
/// offset and scale it had against its parent when it was locked, following the parent's moves and
/// scaling on every Update.
/// </summary>
public class LockedEntitiesManager
{
	private sealed class Lock_
	{
		public K Child;
		public K Parent;
		public FixedVector2 Offset;
		public FixedPoint ChildScale;
		public FixedPoint ParentScale;
	}

	private readonly List<Lock_> m_locks = new List<Lock_>();

	public void Lock(K child, K parent)
	{
		Unlock(child);
		Lock_ entry = new Lock_();
		entry.Child = child;
		entry.Parent = parent;
		entry.Offset = child.Position - parent.Position;
		entry.ChildScale = child.Scale;
		entry.ParentScale = parent.Scale;
		m_locks.Add(entry);
	}

	public void Unlock(K child)
	{
		m_locks.RemoveAll(entry => entry.Child == child);
	}

	public void Update()
	{
		foreach (Lock_ entry in m_locks)
		{
			// A parent scaled to zero at lock time gives no ratio; the child then only follows moves.
			FixedPoint ratio = entry.ParentScale == FixedPoint.Zero ? FixedPoint.One : entry.Parent.Scale / entry.ParentScale;
			entry.Child.Position = entry.Parent.Position + entry.Offset * ratio;
			entry.Child.Scale = entry.ChildScale * ratio;
		}
	}

	public void C(K child, K parent)
	{
		Lock(child, parent);
	}

	/// <summary>Unlock under its letter (C with the child only).</summary>
	public void C(K child)
	{
		Unlock(child);
	}

	public void D()
	{
		Update();
	}
}
