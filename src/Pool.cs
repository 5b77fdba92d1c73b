/*
 * Keeps reusable objects of type T on a free list so callers can take and return them instead of
 * constructing new ones. Subclasses supply creation, activation and deactivation, and Request and
 * Release wrap each handout and return with those hooks.
 */
using System.Collections.Generic;

public abstract class Pool<T> where T : class
{
    /// <summary>
    /// Used as a stack: items are taken from and returned to the end, so the most recently released
    /// item is handed out first.
    /// </summary>
    protected LinkedList<T> m_allFreeItems;
    /// <summary>
    /// Counts only items Request creates when the list is empty; AllocateMax does not add to it.
    /// </summary>
    protected int m_nCreatedItems;
    protected int m_nEstimatedMax;

    protected FixedPoint m_fScreenWidth;
    protected FixedPoint m_fScreenHeight;

    public Pool(int nEstimatedMax)
    {
        m_allFreeItems = new LinkedList<T>();
        m_nEstimatedMax = nEstimatedMax;

        m_fScreenWidth = (FixedPoint)Stage.ScreenWidth;
        m_fScreenHeight = (FixedPoint)Stage.ScreenHeight;
    }

    public abstract T AllocateNewDeactivated();
    public abstract void Activate(T item);
    public abstract void Deactivate(T item);

    protected void AddDeactivated(T item)
    {
        m_allFreeItems.AddLast(item);
    }

    public T Request()
    {
        T item = null;
        if (m_allFreeItems.Count > 0)
        {
            item = m_allFreeItems.Last.Value;
            m_allFreeItems.RemoveLast();
        }
        else
        {
            item = AllocateNewDeactivated();
            ++m_nCreatedItems;
        }

        // Runs for reused and freshly created items alike.
        this.Activate(item);
        return item;
    }

    public void Release(T item)
    {
        this.Deactivate(item);
        m_allFreeItems.AddLast(item);
    }

    public T GetFree()
    {
        return Request();
    }

    public void RestoreFreeUpToCapacity()
    {
        AllocateMax();
    }

    public void AllocateMax()
    {
        // Counts only free items: with an estimate of 10, 4 free and 3 handed out, this adds 6, so
        // 13 exist in total.
        while (m_allFreeItems.Count < m_nEstimatedMax)
        {
            AddDeactivated(AllocateNewDeactivated());
        }
    }
}
