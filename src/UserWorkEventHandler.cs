/// <summary>
/// Event handler signature that receives the sender and the arguments of a ThreadQueue&lt;T&gt;
/// enqueue event.
/// </summary>
public delegate void UserWorkEventHandler<T>(object sender, ThreadQueue<T>.EnqueueEventArgs e);
