/*
 * Scales the texture's UV height by the widget's current height divided by its height at Awake, so
 * resizing the widget shows a matching slice of the texture and does not stretch it.
 */
using UnityEngine;

public class ZhuZhanUpdateTexCodinaral : MonoBehaviour
{
    UITexture m_tex;
    UIWidget mParent;

    float beginHeight;
    float lastHeight = 0;
    float textureHeight = 100;
    float beginTexH = 0.9f;
    void Awake()
    {
        m_tex = GetComponent<UITexture>();
        textureHeight = m_tex.mainTexture.height;
        beginHeight = m_tex.height;
    }

    // Use this for initialization
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {
        Rect temp= m_tex.uvRect;
        // Example: an initial height of 200 and a current height of 100 give a UV height of 0.5.
        temp.height = m_tex.height / beginHeight;
        m_tex.uvRect = temp;
        
    }
}
