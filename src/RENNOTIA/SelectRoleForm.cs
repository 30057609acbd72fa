/*
 * Lets the player pick among three role objects on a cylinder by dragging. Start turns the
 * cylinder 180 degrees and pushes each role out by distance at 120-degree steps. Each frame, the
 * roles are turned against the cylinder's yaw so they face the camera, and the role whose yaw is
 * about 180 degrees from its mR entry turns opaque while the rest stay at 0.7 alpha. OnDrag sums
 * the horizontal drag; a release beyond 10 units tweens the cylinder 120 degrees against the drag
 * sign. When that tween ends, OnFinish records the front role in static mCurRole and raises
 * GE_RANDOMNAME.
 */
using UnityEngine;
using RENNOTIA;

namespace  RENNOTIA
{
public class SelectRoleForm : MonoBehaviour
 {
     public GameObject[] mRole;
     public UISprite[] mRoleSprite;
    /// <summary>
    /// Index of the front role, updated by OnDragStart when a role's yaw lies 179 to 181 degrees
    /// from its mR entry.
    /// </summary>
    public static int mCurRole = 0;
    /// <summary>
    /// Summed horizontal drag since the last start or release; only its sign and whether it exceeds
    /// 10 in magnitude matter.
    /// </summary>
    public float bDrag = 0f;
    /// <summary>
    /// Reference yaw per role, set to 180, 300 and 60 in Start and used by both front tests.
    /// </summary>
    float[] mR = new float[3];
    Vector3[] mRoleScale = new Vector3[3];
    public GameObject mCylinder;
    float distance = 1;

    /// <summary>
    /// False while a rotation tween runs, so OnDragEnd ignores releases until OnFinish.
    /// </summary>
    public bool bFinished = true;
    // Use this for initialization
    void Start()
    {
        bFinished = true;

        mR[0] = 180f;
        mR[1] = 300f;
        mR[2] = 60f;
        //将圆柱体转180度，不然当前是背对着镜头的
        mCylinder.transform.rotation = Quaternion.Euler(0, 180f, 0) * mCylinder.transform.rotation;
        //根据该对象的朝向来计算出角色需要移动多少位移，以及角色移动后的朝向需要修改多少
        //根据角色的朝向来计算需要移动的位移可以使用四元数(Quaternion)
        //例如，一个朝向为确定方向的对象绕Y轴旋转90度，它的朝向会改变,
        // 这个时候我们使用一个四元数来表达该对象的朝向
        //该四元数经过乘以一个矢量来达到旋转该矢量的目的
        //
        //原始朝向 * 绕Y周旋转90度 = 现在的朝向
        for (int i = 0; i < 3; ++i)
        {
            // Builds a one-unit offset rotated i·120 degrees on top of the role's rotation and
            // translates the role by it in its own space, spreading the three roles apart.
            Quaternion q = Quaternion.Euler(0, i * 120f, 0) * mRole[i].transform.rotation;
            Vector3 vec3 = new Vector3(0, 0, distance);
            Vector3 f = q * vec3;
            mRole[i].transform.Translate(f);
            mRoleScale[i] = mRole[i].transform.localScale;
        }
        faceFront();
    }
    /// <summary>
	/// 调整3D角色的朝向正对镜头
	/// </summary>
	private void faceFront()
    {
        Vector3 v = mCylinder.transform.localEulerAngles;
        for (int i = 0; i < mRole.Length; ++i)
        {
            Vector3 vv = mRole[i].transform.localEulerAngles;
            // Sets each role's yaw to the negative of the cylinder's, cancelling the turn so it
            // keeps facing the camera.
            vv.y = -v.y;
            if (vv.y >= 360)
            {
                vv.y = 0;
            }
            mRole[i].transform.localEulerAngles = vv;
        }
    }
    /// <summary>
	/// 调整角色的材质球，将不显示的角色透明度处理
	/// </summary>
	private void AlphaFront()
    {
        //先把alpha属性恢复
        for (int i = 0; i < mRole.Length; ++i)
        {
            MeshRenderer mr = mRole[i].GetComponent<MeshRenderer>();
            Material m = mr.material;
            // All roles are reset to 0.7 first, so only roles passing the test below end the frame
            // opaque.
            m.SetFloat("_BodyAlpha", 0.7f);
        }
        //进行alpha测试调整,好cpu杀手
        for (int i = 0; i < mRole.Length; ++i)
        {
            MeshRenderer mr = mRole[i].GetComponent<MeshRenderer>();
            Material m = mr.material;
            // E.g. the role with mR 300 is opaque while its yaw is 120, a difference of 180.
            float a = Mathf.Abs(mRole[i].transform.localEulerAngles.y - mR[i]);
            if (a > 179 && a < 181)
            {
                m.SetFloat("_BodyAlpha", 1.0f);
            }
        }
    }

    /// <summary>
	/// 每帧更新
	/// </summary>
	void Update()
    {
        //调整3D角色的朝向正对镜头
        faceFront();
        //调整角色的材质球，将不显示的角色透明度处理
        AlphaFront();
    }
    private void OnFinish()
    {
        bFinished = true;

        OnDragStart();

        // Raises GE_RANDOMNAME with an empty parameter after each finished rotation.
        CoreEntry.gEventMgr.TriggerEvent(GameEvent.GE_RANDOMNAME, new EventParameter());
    }

    private void OnDragEnd()
    {
        //每次结束拖动时,让该3D角色表演相应的动作效果
        if (bFinished && Mathf.Abs(bDrag) > 10.0f)
        {
            TweenRotation oldtween = mCylinder.GetComponent<TweenRotation>();

            // Turns 120 degrees against the drag sign: a positive drag gives -120 degrees on top
            // of the current rotation.
            Quaternion q = Quaternion.Euler(0, 120f * (-bDrag / Mathf.Abs(bDrag)), 0) * mCylinder.transform.rotation;
            float duration = 0.5f;
            
            TweenRotation tween = UITweener.Begin<TweenRotation>(mCylinder.gameObject, duration);
            tween.from = tween.value.eulerAngles;
            tween.to = q.eulerAngles;


            // Adjusts the endpoints near the 0/360 seam: a yaw just above 0 becomes 0, a positive
            // drag from 0 starts at 360, and a negative drag whose current yaw is about 240 ends
            // at 360.
            if (tween.from.y > 0f && tween.from.y < 10f) tween.from = new Vector3(tween.from.x, 0f, tween.from.z);
            if (tween.to.y > 0f && tween.to.y < 10f) tween.to = new Vector3(tween.from.x, 0f, tween.from.z);
            if (bDrag > 0)
            {
                if (tween.value.eulerAngles.y == 0) tween.from = new Vector3(tween.value.eulerAngles.x, 360f, tween.value.eulerAngles.z);
            }
            else
            {
                if (tween.value.eulerAngles.y > 240f &&
                    tween.value.eulerAngles.y < 240.1f) tween.to = new Vector3(tween.value.eulerAngles.x, 360f, tween.value.eulerAngles.z);
            }


            if (duration <= 0f)
            {
                tween.Sample(1f, true);
                tween.enabled = false;
            }
            // OnFinish joins the tween's finish list; bFinished stays false until it runs.
            EventDelegate.Add(tween.onFinished, OnFinish);
            tween.PlayForward();
            bFinished = false;
        }
        // The drag sum is cleared on every release, whether or not a rotation started.
        bDrag = 0f;
    }
    /// <summary>
    /// 拖动开始
    /// </summary>
    private void OnDragStart()
    {
        // Also called from OnFinish; picks the first role within 179 to 181 degrees of its mR
        // entry and leaves mCurRole unchanged when none matches.
        bDrag = 0f;
        for (int i = 0; i < mRole.Length; ++i)
        {
            float a = Mathf.Abs(mRole[i].transform.localEulerAngles.y - mR[i]);
            if (a > 179 && a < 181)
            {
                mCurRole = i;
                break;
            }
        }
    }

    void OnDrag(Vector2 delta)
    {
        bDrag += delta.x;
    }
}

}
