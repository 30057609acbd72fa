using UnityEngine;

/// <summary>
/// Gives an effect object the render queue it is drawn in, so a particle effect shows above (or
/// below) the NGUI panel it sits in. Drawing is not done here, so the queue is only kept.
/// </summary>
public class SetRanderQueue : MonoBehaviour
{
    public int renderQueue = 3000;

    public void SetQueue(int queue)
    {
        renderQueue = queue;
    }
}
