/*
 * Scales a texture's height by a progress fraction of this widget's height, which is read in
 * Start.
 */
using UnityEngine;

public class ZhuZhanProgress : MonoBehaviour
{
    public float m_progress;
    public UITexture m_progressTexture;
    int m_height;

    public void setProgress(float progress)
    {
        m_progress = progress;
        m_progressTexture.height = (int)(m_height * progress);
    }

	void OnEnable()
	{
	}
    void Start()
    {
        m_height = GetComponent<UIWidget>().height;
        // Progress set before Start used a height of 0, so it is applied again 0.2 s later; for
        // example, a height of 200 at 0.35 gives 70.
        Invoke("delayInit", 0.2f);
    }

    void delayInit()
    {
        setProgress(m_progress);
    }
}
