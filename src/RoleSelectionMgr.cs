/*
 * Manages up to mRoleSlot.Length chosen roles in selection order, which RoleItem clicks add,
 * remove or focus. Each change calls RefreshSeletion, which destroys and rebuilds the slot copies,
 * totals their power, and replaces the 3D preview of the focused role at mRolePosTrans with a
 * freshly loaded model. mCurSelectRoleIndex is the focused entry and is -1 while nothing is
 * chosen. Roles are matched by mRoleName, so two items sharing a name count as one. The preview
 * can be rotated by dragging and plays idle animations, and OnStartGame needs at least one chosen
 * role.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using RENNOTIA;

public class RoleSelectionMgr : MonoBehaviour 
{
	public RoleSlot[] mRoleSlot = new RoleSlot[3];
    public Transform mRolePosTrans;  // 人物位置
    public UILabel mTotalPower;
    public GameObject mCameraParticle;

    private GameObject mRoleGO;

    public void OnSelectRole(RoleItem roleItem)
    {
        if (mRoleList.Count >= mRoleSlot.Length)
            return;

        mCurSelectRoleIndex = Mathf.Clamp(mRoleList.Count, 0, 3);
        this.mRoleList.Add(roleItem);
        // The new role becomes the focused one.
        mCurSelectRoleIndex = this.mRoleList.Count - 1;
        LogMgr.UnityLog(roleItem.mRoleName + " is seleted.");
        this.RefreshSeletion();

        // The camera particle is toggled only when the list goes from empty to one entry and back
        // to empty.
        if (this.mRoleList.Count == 1)
        {
            this.ShowCameraParticle(true);
        }
    }

    public void SwitchRole(RoleItem roleItem)
    {
        for(int i=0; i<mRoleList.Count; i++)
        {
            if(mRoleList[i].mRoleName == roleItem.mRoleName)
            {
                if(this.mCurSelectRoleIndex != i)
                {
                    this.mCurSelectRoleIndex = i;
                    RefreshSeletion();
                }
                break;
            }
        }
    }

    public void OnCancelSelectRole(RoleItem roleItem)
    {
        for(int i=0; i<mRoleList.Count; i++)
        {
            if(mRoleList[i].mRoleName == roleItem.mRoleName)
            {
                // CancelSelect resets the roster item's colors, icons and check flag.
                mRoleList[i].CancelSelect();
                LogMgr.UnityLog("RemoveAt " + i);
                mRoleList.RemoveAt(i);
                if (i == this.mCurSelectRoleIndex && this.mRoleGO != null)
                {
                    GameObject.DestroyObject(this.mRoleGO);
                    this.mRoleGO = null;
                }
                // Focus moves to the last remaining role, or to -1 when none remain. With [A, B,
                // C] focused on B, cancelling A leaves [B, C] focused on C.
                this.mCurSelectRoleIndex = mRoleList.Count - 1;
                break;
            }
        }
        LogMgr.UnityLog(roleItem.mRoleName + " is cancel select.");
        this.RefreshSeletion();

        if (this.mRoleList.Count == 0)
            this.ShowCameraParticle(false);
    }

    public void DragRole(Vector2 delta)
    {
        if (this.mRoleGO != null)
        {
            this.mRoleGO.transform.Rotate(new Vector3(0f, -delta.x, 0f));
        }
    }

	void Start () 
	{
	}

	void Update () 
	{
	}

    private void RefreshSeletion()
    {
        int index;
		// Only slots that held a copy are cleared and shown as locked again.
		for(index=0; index<this.mRoleSlot.Length; index++)
		{
			if(this.mRoleSlot[index].mRoleItem != null)
			{
				GameObject.DestroyObject(this.mRoleSlot[index].mRoleItem.gameObject);
				mRoleSlot[index].mRoleItem = null;
				mRoleSlot[index].CancelRoleSelect();
			}
		}

        // 重新实例化
        int power = 0;
        for(int i=0;i<this.mRoleSlot.Length && i<mRoleList.Count;i++)
        {
            // Each slot gets a copy of the roster item rather than the item itself. The copy is
            // marked Selected so clicks on it call SwitchRole, and Reset clears the gray color and
            // check icon it inherited from the roster item.
            GameObject gameInstance = (GameObject)GameObject.Instantiate(mRoleList[i].gameObject);
            this.mRoleSlot[i].mRoleItem = gameInstance.GetComponent<RoleItem>();
            this.mRoleSlot[i].mRoleItem.gameObject.transform.parent = this.mRoleSlot[i].transform;
            this.mRoleSlot[i].mRoleItem.gameObject.transform.localPosition = Vector3.zero;
            this.mRoleSlot[i].mRoleItem.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
            this.mRoleSlot[i].mRoleItem.mRoleItemType = RoleItem.RoleItemType.Selected;
            this.mRoleSlot[i].mRoleItem.Reset();
            this.mRoleSlot[i].OnRoleSelect(this.mRoleList[i]);

            if (i == mCurSelectRoleIndex)
            {
                this.mRoleSlot[i].mRoleItem.mBorderIcon.SetActive(true);
            }
            else
            {
                this.mRoleSlot[i].mRoleItem.mBorderIcon.SetActive(false);
            }

            power += this.mRoleSlot[i].mRoleItem.mPower;
        }

        this.mTotalPower.text = power.ToString();

        // 刷新人物
        if(mRolePosTrans != null && mCurSelectRoleIndex != -1 && mRoleList.Count > 0)
        {
            // Any previous preview is destroyed before the focused role's model is loaded and
            // placed at the anchor at three times scale.
            if (this.mRoleGO != null)
            {
                GameObject.DestroyObject(this.mRoleGO);
                this.mRoleGO = null;
            }
            this.mRoleGO = (GameObject)GameObject.Instantiate(CoreEntry.gResLoader.LoadResource(this.mRoleList[mCurSelectRoleIndex].mRoleResPath));

            if (this.mRoleGO != null)
            {
                this.mRoleGO.transform.parent = mRolePosTrans;
                this.mRoleGO.transform.localPosition = Vector3.zero;
                this.mRoleGO.transform.localRotation = new Quaternion();
                this.mRoleGO.transform.localScale = new Vector3(3f, 3f, 3f);

                // GameObject.Find searches the whole scene for these named parts, and each glow
                // prefab is attached only if its part exists.
                GameObject goLeft = GameObject.Find("Zhouyu_Body_R_01");
                if (goLeft)
                {
                    sgUtils.CreatePrefabAndAttachParent(goLeft, "Glow_01");
                }

                GameObject goRight = GameObject.Find("Zhouyu_Body_R_02");
                if (goRight)
                {
                    sgUtils.CreatePrefabAndAttachParent(goRight, "Glow_03");
                }

                this.PlayHeroIdle1();
            }
        }
    }

    private void PlayHeroIdle1()
    {
        Animator anim = this.mRoleGO.gameObject.GetComponent<Animator>();
        if (anim)
        {
            anim.Play("Idle");
        }

        this.PlayHeroIdle2();
    }

    private void PlayHeroIdle2()
    {
        // PlayHeroIdle waits the given seconds, cross-fades to the clip and calls back here, so
        // Idle2 is replayed every 5 seconds after the first Idle.
        StartCoroutine(PlayHeroIdle("Idle2", 5f));
    }

    IEnumerator PlayHeroIdle(string idleName, float time = 0)
    {
        yield return new WaitForSeconds(time);
        Animator anim = this.mRoleGO.gameObject.GetComponent<Animator>();
        if (anim)
        {
            anim.CrossFade(idleName, 0.2f);
        }
        this.PlayHeroIdle2();
    }

    public void OnStartGame()
    {
        if (mRoleList.Count == 0)
            return;

        CoreEntry.SetGamePage(CoreEntry.GAME_PAGE.GAME);
        CoreEntry.CoreInit();
        LoadingWindowImpl.LoadScene("cs_map_01_a");
    }

    IEnumerator LoadLevel(string levelName)
    {
        // Waits one frame before asking the resource loader to load the level.
        yield return null;
        CoreEntry.gResLoader.LoadLevel(levelName, 8);
    }

    public void ShowNextRole()
    {
        // Moves focus only within the list bounds, so at either end the call does nothing.
        if (this.mCurSelectRoleIndex != -1 && this.mCurSelectRoleIndex < this.mRoleList.Count - 1)
        {
            mCurSelectRoleIndex++;
            this.RefreshSeletion();
        }
    }

    public void ShowPrevRole()
    {
        if (this.mCurSelectRoleIndex != -1 && this.mCurSelectRoleIndex > 0)
        {
            mCurSelectRoleIndex--;
            this.RefreshSeletion();
        }
    }

    public void ReturnMinMap()
    {
        StartCoroutine(LoadLevel("MainMap"));
    }

    public void ShowCameraParticle(bool bShow)
    {
        if (this.mCameraParticle)
        {
            // 屏蔽掉相机特效
        }
    }

    private List<RoleItem> mRoleList = new List<RoleItem>();
    private int mCurSelectRoleIndex = -1;
}
