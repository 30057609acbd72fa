using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 1，声明各个面板互斥的标识
/// 2，注册面板，UI面板自己的显示/隐藏，可以通过此管理器统一管理
/// 
/// 统一管理面板之间的互斥功能
/// 改善没有使用面板管理器打开或关闭面板，导致管理功能不正常生效问题。
/// 
/// </summary>
public class MutexDialogMgr : MonoBehaviour {
	
	private class DialogData
	{
		
		
		/// <summary>
		/// Ture 打开后，再次打开界面，能够回复原来的状态.
		/// False 打开界面后， 无论时再次打开，还是关闭之前的界面，都不能回复原来的状态。只能通过 “再次”按钮打开
		/// </summary>
		public bool isRecover ;
		public GameObject dialog;
		public int groupID;

		/// <summary>
		/// 1 表示活跃 -1 表示没有初始化  0表示隐藏
		/// </summary>
		public int lastActive = -1 ;
		
		/// <summary>
		/// lastActive starts at -1, meaning no saved state yet.
		/// </summary>
		public DialogData(GameObject dialog , bool recover , int groupID  ) {
			this.dialog = dialog;
			this.groupID = groupID;
			this.isRecover = recover;
		}
		
	}

	private Dictionary< GameObject , DialogData > m_dialogDict = new Dictionary<GameObject, DialogData>();
	
	void Start () {
		
	}
	
	/// <summary>
	/// 注册面板,在面板打开之前，或者关闭界面控制之前
	/// </summary>
	/// <param name="dialog">Dialog.</param>
	/// <param name="isRecover">是否覆盖原始的数据,is recover.</param>
	public void regDialog(GameObject dialog , bool isRecover = false, int groupID = 99){
		DialogData data = new DialogData(dialog ,isRecover , groupID );
		// Dictionary.Add throws if the same dialog is registered twice; unregister first.
		m_dialogDict.Add( dialog , data );
	}

	/// <summary>
	/// 取消注册，不再进行面板的管理
	/// </summary>
	/// <param name="dialog">Dialog.</param>
	/// <param name="isRecover">是否覆盖原始的数据,is recover.</param>
	public void unregDialog(GameObject dialog , bool isRecover = false, int groupID = 99){
		DialogData data = null;
		if( m_dialogDict.TryGetValue( dialog , out data ) ){
			m_dialogDict.Remove( dialog );
		}

	}
	/// <summary>
	/// 如果isShow为false ，会还原原来的状态,而不是直接隐藏。
	/// isShow为true可以实现面板之间的互相切换
	/// </summary>
	/// <param name="dialog">Dialog.</param>
	/// <param name="isShow">If set to <c>true</c> is show.</param>
	public void showDialog(GameObject dialog , bool isShow = true  ){

		// Closing restores every recoverable dialog to the state saved when a grouped dialog was
		// opened, then clears that state so the next open records afresh.
		if( !isShow ){
			//恢复所有窗口
			foreach( DialogData val in m_dialogDict.Values ){
				if(val.isRecover){
					if(val.lastActive == 1){
						val.dialog.SetActive( true );
					}else if( val.lastActive == 0 ){
						val.dialog.SetActive( false );
					}
					//复原参数，可以进行下次检测
					val.lastActive = -1;
				}
			}
			// The closed dialog is hidden last, so it stays hidden even if a restore had just
			// shown it.
			dialog.SetActive(false);
		}else{
			//找到要打开窗口的组隐藏，同组只有一个窗口打开
			if( m_dialogDict.ContainsKey( dialog ) ){
				DialogData diaDic = m_dialogDict[dialog];
				foreach( DialogData val in m_dialogDict.Values ){
					//记录当前窗口状态，当下次查询当前窗口时候，如果不存在可以恢复
					if( val.isRecover && val.lastActive == -1 ){
						// State is saved only once, before any hiding, so opening several dialogs
						// in turn still restores the state before the first one.
						val.lastActive = val.dialog.activeSelf == false ? 0 : 1;
					}


					//找到相同组，隐藏
					if( diaDic.groupID == val.groupID){
						val.dialog.SetActive(false);
					}
				}
			}
			//设置当前窗口，显示状态
			dialog.SetActive (true);
		}

	}


}
