/*
 * Empty loading-tips panel whose Start and Update hooks do nothing.
 */
using UnityEngine;
using RENNOTIA;

public class LoadingTips : PanelBase
{

    void Start()
    {

    }

    void Update()
    {

    }

}
