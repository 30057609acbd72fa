/*
 * Runs one team slot. It holds the card placed in the slot and the item object spawned for it,
 * switches the up/down button between states, and forwards button clicks to the parent
 * TeamListCtrl with this slot's index.
 */
using UnityEngine;
using RENNOTIA;

public class PlayerBgCtrl : MonoBehaviour {
	public TweenColor mTweenColor;
	public GameObject mFlashObj;
	public ButtonUpDownTeam m_UpDownButton;
	private BaseAttr mCardAttr = null;
	private GameObject mCardItem = null;

	/// <summary>
	/// Slot position passed to TeamListCtrl.onBtnPlayer; -1 until set.
	/// </summary>
	public int index = -1;

	private void Start() {
		UIEventListener.Get(m_UpDownButton.gameObject).onClick = OnBtnUpDown;
	}

	public void OnBtnUpDown(GameObject go) {
		NGUITools.FindInParents<TeamListCtrl>(gameObject).onBtnPlayer(index);
	}

	public void setFlash(bool isFlash) {
		if (mFlashObj != null) {
			mFlashObj.SetActive(isFlash);
		}
	}

	public BaseAttr CardAttr {
		get { return mCardAttr; }
		set { mCardAttr = value; }
	}

	public GameObject CardItem {
		get { return mCardItem; }
		set { mCardItem = value; }
	}

	public void addCard(BaseAttr cardAttr) {
		// A slot holds one card, so any previous item is destroyed first.
		if (mCardItem != null) {
			removeCardItem();
		}
		GameObject _goParent = gameObject;
		GameObject _goPrefab = CoreEntry.gResLoader.Load(PanelCardTeam.cardItemPrefabPath, 0f, string.Empty, true) as GameObject;
		GameObject _goItem = NGUITools.AddChild(_goParent, _goPrefab);
		// The item is shown at 0.8 scale, with its highlight off and its collider disabled so it
		// does not take clicks.
		_goItem.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		CardTeamItem _item = _goItem.GetComponent<CardTeamItem>();
		_item.highLight.SetActive(false);
		_item.CardAttr = cardAttr;

		_goItem.GetComponent<BoxCollider>().enabled = false;
		mCardAttr = cardAttr;
		mCardItem = _goItem;
		m_UpDownButton.showDown();
	}

	public void removeCardItem() {
		// The button returns to the up state even when the slot was already empty.
		m_UpDownButton.showUp();
		if (mCardItem == null) {
			return;
		}
		mCardAttr = null;
		GameObject.Destroy(mCardItem);
		mCardItem = null;
	}
}
