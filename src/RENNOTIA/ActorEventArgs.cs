using UnityEngine;


namespace RENNOTIA
{
    /// <summary>
    /// Holds no data yet.
    /// </summary>
    public class ActorEventArgs
    {
	    public ActorEventArgs()
	    {
	    }
    } // class
}	// namespace RENNOTIA
