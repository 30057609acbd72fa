/*
 * Plain data holder grouping a Step, a Unity Vector3 position and a flag.
 */
using UnityEngine;

public class GuidStepState
{
    public Step mStep;
    public Vector3 mTmpObjPos;

    public bool mBCanNext;
}
