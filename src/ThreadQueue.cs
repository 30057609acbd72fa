using System;

/// <summary>
/// A queue handed between threads; UserWorkEventHandler receives its EnqueueEventArgs.
/// </summary>
public class ThreadQueue<T>
{
    public class EnqueueEventArgs : EventArgs
    {
    }
}
