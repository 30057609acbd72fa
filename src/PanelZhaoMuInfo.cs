using UnityEngine;
using RENNOTIA;

/// <summary>
/// Dialog that lists the recruit news lines collected by the parent PanelWangZhe. It must sit under
/// that panel in the hierarchy.
/// </summary>
public class PanelZhaoMuInfo : MonoBehaviour {

	public UIScrollView m_ScrollView;
	public UIGrid m_grid;

	private PanelWangZhe m_PanelWangZhe;

	private string prefabPath = "UI/Prefabs/WangZheBaYe/scrollItem";

	// Use this for initialization
	void OnEnable () {
	
		// The list is rebuilt each time the dialog is enabled, so news that arrived while it was
		// closed is shown when the dialog reopens.
		m_PanelWangZhe = NGUITools.FindInParents<PanelWangZhe>(gameObject);

		for (int i = m_grid.transform.childCount - 1; i >= 0; --i)
		{
			Transform child = m_grid.transform.GetChild(i);
			child.parent = null;
			Destroy(child.gameObject);
		}

		GameObject prefab = CoreEntry.gResLoader.Load(prefabPath) as GameObject;
		// The grid cell size is taken from the item prefab's label size, so rows never overlap.
		m_grid.cellHeight = prefab.GetComponent<UILabel>().height;
		m_grid.cellWidth = prefab.GetComponent<UILabel>().width;

		for (int i = 0; i < m_PanelWangZhe.m_ZhaoXianLaShiList.Count; ++i)
		{
			GameObject obj = NGUITools.AddChild(m_grid.gameObject, prefab);
			obj.GetComponent<UILabel>().text = m_PanelWangZhe.m_ZhaoXianLaShiList[i];
			m_grid.AddChild(obj.transform);
		}
		
		m_grid.Reposition();
		m_ScrollView.ResetPosition();
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void OnCloseButton()
	{
		gameObject.SetActive(false);
	}
}
