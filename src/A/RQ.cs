namespace A {
    /// <summary>
    /// Delegate type for handlers that take one EDayTime value and return nothing.
    /// </summary>
    public delegate void RQ(EDayTime eDayTime);
}
