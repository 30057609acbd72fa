/*
 * Declares a PanelBase subclass; its empty constructor adds nothing beyond the base class.
 */
using UnityEngine;

public class PanelGmDialog : PanelBase
{
    public PanelGmDialog()
    {

    }
   
}
