/*
 * Drives a screen that lists every record of the SkillJoinAtkActive table as a pooled, scaled item
 * in a centering scroll grid, keeps one selected skill and passes that selection to each child
 * panel in m_panels. On enable it subscribes to three skill events and, at the end of the frame,
 * turns on the starting toggle, wires toggle clicks and rebuilds the list through reloadCardList
 * and loadCard. On disable it unsubscribes and returns the items to the pool. A selection runs
 * from onItemClick to OnSelSkill to FreshToggles, and FreshToggles forces the attribute toggle
 * whenever the skill page is locked or unusable. Server replies for activating or equipping a
 * skill update the local skill data, refresh every item and replay an effect on the matching one.
 */
using System.Collections;
using System.Collections.Generic;
using Configs;
using RENNOTIA;
using UnityEngine;

public class PanelZhuZhanSkillUp : PanelBase {
	/// <summary>
	/// Both the enter and leave tweens take this many seconds, and AnimationLeave waits exactly
	/// this long before it switches panels.
	/// </summary>
	public const float ANIM_TIME = 0.4f;

	public enum PannelNames {
		SKILL = 0,
		ATTR = 1,
	};

	/// <summary>
	/// Static so that showPanel can set it before the instance enables. delayResetData uses its
	/// integer value as an index into m_toggles, so SKILL = 0 and ATTR = 1 must match the toggle
	/// order in the inspector.
	/// </summary>
	private static PannelNames s_nextPanel = PannelNames.ATTR;

	public UIToggle[] m_toggles;
	public CUPanelBase[] m_panels;
	public CardRoleDrag m_CardRoleDrag;

	private CommonTopBar m_CommonTopBar;

	public UILabel m_curSkillName;
	public UILabel m_starCount;

	public GameObject m_attrHint;
	public GameObject m_levelupHint;
	public GameObject m_levelUpEffect;
	public GameObject m_XingJiChengJiuHint;
	
	public GameObject m_attrParent;
	public GameObject m_starUpParent;



	private float CARD_SCALE = 0.75f;
	private int spaceBetweenWidth = 5;
	public List<UISprite> m_skillIconList = new List<UISprite>();

	readonly int colMax = 20;

	UICenterOnChild m_centerOnChild;

	public RENNOTIA.PlayerAttr m_curSelCard;


	//cardgroup
	public GameObject m_cardListParent = null;
	public UIGrid m_grid;
	public UIScrollView m_scroll;
	public UIWidget m_touchContent;
	static public string skillItemPrefabPath = "UI/Prefabs/SkillZhuZhan/ZhuZhanSkillItem1";
	private int mCanZhaomucardNameIndex;
	/// <summary>
	/// Off-screen position given to items that ClearHeads releases.
	/// </summary>
	private Vector3 unuseCardItemPos = new Vector3(10000f, 10000f, 0f);
	/// <summary>
	/// loadCard measures the real cell size into a local variable of the same name, so this field
	/// keeps 160 x 154 and is the value that TweenPositionFinish reads.
	/// </summary>
	private Vector2 itemSize = new Vector2(160, 154);
	private List<ZhuZhanSkillItem> m_ZhuZhanSkillItemListUnuse = new List<ZhuZhanSkillItem>();
	private List<ZhuZhanSkillItem> m_ZhuZhanSkillItemList = new List<ZhuZhanSkillItem>();


	//zhong jing
	private Vector3 m_lastGridPos = Vector3.zero;
	private Transform curSelTransform;

	private BaseAttr m_curSelAttr = null;
	private GameObject lastClickObj;
	Configs.SkillDesc curSelSkill;
	Configs.SkillJoinAtkActive m_curRecord;

	//anim
	public UIWidget m_animTopParent; 

	void Awake()
	{
		//for test

		if (CardMgr.Instance.CardList.Count == 0) {
			CardMgr.Instance.initTestData();
		}
	}

	// Use this for initialization
	public override void Init() {
		base.Init();
	}

    /// <summary>
    /// The tab is read only in delayResetData at the end of the frame after enabling, so setting it
    /// after ShowPanel still takes effect.
    /// </summary>
    public static void showPanel(PannelNames panel)
    {
        MainPanelMgr.Instance.ShowPanel("PanelCardUpgrade");
		s_nextPanel = panel;
	}

	public void OnToggleAttr(){
		// Deferred so that FreshToggles reads the toggle values after the click has changed them.
		Invoke ("FreshToggles",0.01f);
	}

	public void OnToggleStarUp(){

		// Below the unlock level with the skill toggle on, a level tip is shown. Otherwise a tip
		// is shown if the selected skill has no server data. In both cases FreshToggles then moves
		// the view back to the attribute toggle.
		if( MainRole.Instance.level < UIConfig.LVL_ZhuZhan_SkillLvlUp && m_toggles[0].value ){
			Tips.SetTipsText( string.Format("{0}级开放!",UIConfig.LVL_ZhuZhan_SkillLvlUp), string.Empty );

		}
		else if( curSelSkill != null ){
            MsgData_stSkillJoinAtkInfo info = ZhuZhanMgr.Instance.localZhuZhanData.getSkillData(curSelSkill.ID);
			if( info == null ){
				Tips.SetTipsText( "技能还没有激活!", string.Empty );
			}
		}
	
		Invoke ("FreshToggles",0.01f);
	}

	/// <summary>
	/// Toggle 0 shows the star-up page and toggle 1 shows the attribute page. Toggle 1 is forced on
	/// when the player level is under the unlock level, or when toggle 0 is on for a skill with no
	/// server data. For example, at level 10 with an unlock level of 20, the attribute page is
	/// always shown.
	/// </summary>
	private void FreshToggles(){
		if( MainRole.Instance.level < UIConfig.LVL_ZhuZhan_SkillLvlUp ){
			m_toggles[1].value = true;
		}

        MsgData_stSkillJoinAtkInfo info = ZhuZhanMgr.Instance.localZhuZhanData.getSkillData(curSelSkill.ID);
		if( info != null ){
		}
		else if( m_toggles[0].value ){
			m_toggles[1].value = true;
		}

		m_attrParent.SetActive( m_toggles[1].value );
		m_starUpParent.SetActive( m_toggles[0].value );

		m_starCount.text = ZhuZhanMgr.Instance.localZhuZhanData.getStarCount().ToString();
	}

	public override string getPanelName() {
		return "升级";
	}

	public override void Show(bool enable) {
		base.Show(enable);


        StartCoroutine(AnimationEnter());
    }

	public override void Hide(bool disable) {
		base.Hide(disable);
	}

	// Use this for initialization
	void Start() {
		Init();

		m_centerOnChild = m_grid.GetComponent<UICenterOnChild>();
		// When the centering component changes page, the newly centered item is selected exactly
		// as if it had been clicked.
		m_centerOnChild.regPageChangeEvent( OnSkillPageChange );
	}

	public void OnScrollGoToNextPage( int index ){

	}

	public void OnScrollGoToPrePage( int index ){

	}

	private void OnSkillPageChange( int pageIndex ){
		onItemClick( m_centerOnChild.curCenterObj.gameObject);
	}

	void OnEnable(){
		// Each listener added here has a matching RemoveListener in OnDisable, which keeps
		// handlers from stacking across repeated enables.
		StartCoroutine ( delayResetData() );
		CoreEntry.gEventMgr.AddListener( GameEvent.GE_SKILL_JOIN_ATK_ACTIVE, on_GE_SKILL_JOIN_ATK_ACTIVE);
		CoreEntry.gEventMgr.AddListener( GameEvent.GE_SKILL_JOIN_ATK_SET, on_GE_SKILL_JOIN_ATK_SET);
		CoreEntry.gEventMgr.AddListener( GameEvent.GE_SKILL_JOIN_ATK_ACTIEVE, On_GE_SKILL_JOIN_ATK_ACTIEVE);
	}

	void OnDisable(){
		CoreEntry.gEventMgr.RemoveListener( GameEvent.GE_SKILL_JOIN_ATK_ACTIVE, on_GE_SKILL_JOIN_ATK_ACTIVE);
		CoreEntry.gEventMgr.RemoveListener( GameEvent.GE_SKILL_JOIN_ATK_SET, on_GE_SKILL_JOIN_ATK_SET);
		CoreEntry.gEventMgr.RemoveListener( GameEvent.GE_SKILL_JOIN_ATK_ACTIEVE, On_GE_SKILL_JOIN_ATK_ACTIEVE);

		// Clearing this makes the next loadCard read the current card from CardMgr again.
		CurSelAttr = null;


		ClearHeads();
		m_levelUpEffect.SetActive(false);
	}



	void On_GE_SKILL_JOIN_ATK_ACTIEVE(GameEvent ge, EventParameter para){

		Invoke("delayOn_GE_SKILL_JOIN_ATK_ACTIEVE",0.3f);

	}

	void delayOn_GE_SKILL_JOIN_ATK_ACTIEVE(){
		refreshHints();
	}

	void on_GE_SKILL_JOIN_ATK_ACTIVE(GameEvent ge, EventParameter para){
		// A non-zero result means the activation failed. On success the skill is recorded locally,
		// every item redraws, the matching item plays its activation effect, and the current
		// selection is applied again so that the child panels show the activated state.
		MsgData_sRetActiveSkillJA msgInfo = para.msgParameter as MsgData_sRetActiveSkillJA;

		if( msgInfo.result != 0 ){
			Tips.SetTipsText( "激活失败!",string.Empty);
			return;
		}

		ZhuZhanMgr.Instance.localZhuZhanData.AddActiveSkill( msgInfo.skillid );
		foreach(ZhuZhanSkillItem v in m_ZhuZhanSkillItemList)
		{
			v.refresh();
			if( v.skill.ID == msgInfo.skillid ){
				v.playEffect_active();
			}
		}

		OnSelSkill( curSelSkill, m_curRecord );

		for (int i = 0; i < m_panels.Length; i++) {
			m_panels[i].OnRefreshSkill( curSelSkill );
		}
		
	}

	public void refreshScroll(){
		foreach(ZhuZhanSkillItem v in m_ZhuZhanSkillItemList)
		{
			v.refresh();
		}

		m_starCount.text = ZhuZhanMgr.Instance.localZhuZhanData.getStarCount().ToString();

		OnSelSkill( curSelSkill, m_curRecord );
	}


	public void PlayerLvlUpEffect()
	{
		// Turning the effect off before turning it on restarts it even if it is already playing.
		m_levelUpEffect.SetActive(false);
		m_levelUpEffect.SetActive(true);
	}

	void on_GE_SKILL_JOIN_ATK_SET(GameEvent ge, EventParameter para){

		MsgData_sRetSetSkillJA msgInfo = para.msgParameter as MsgData_sRetSetSkillJA;
		
		if( msgInfo.result != 0 ){
			Tips.SetTipsText( "使用技能失败!",string.Empty);
			return;
		}
		
		// The equipped skill changes only after the server confirms it. Each item refreshes so the
		// equip state moves from the old skill to the new one.
		ZhuZhanMgr.Instance.localZhuZhanData.SetCurUsedSkill(msgInfo.skillid);
		foreach(ZhuZhanSkillItem v in m_ZhuZhanSkillItemList)
		{
			v.refresh();
			if( v.skill.ID == msgInfo.skillid ){

				v.playEffect_Equip();
			}
		}
	}

	public void OnBtnStarChengJiu(){
		LogMgr.UnityLog( "-------------------------  星级成就 " );

		// Star achievements share the unlock level used by the skill level-up page.
		if( MainRole.Instance.level < UIConfig.LVL_ZhuZhan_SkillLvlUp ){
			Tips.SetTipsText( string.Format("星级成就{0}级开放",UIConfig.LVL_ZhuZhan_SkillLvlUp),"OnBtnStarChengJiu ");
			return;
		}

		MainPanelMgr.Instance.ShowDialog( "DialogZhuZhanStarChengJiu" , true, 0);
	}
	
	IEnumerator delayResetData()
	{
		yield return new WaitForEndOfFrame();

		m_toggles[(int) s_nextPanel].value = true;

		for (int i = 0; i < m_toggles.Length; i++) {

			if( m_toggles[i] == null )continue;

			// Assigning onClick replaces any earlier handler, so repeated enables leave one
			// handler per toggle.
			UIEventListener.Get( m_toggles[i].gameObject ).onClick = OnToggleClick;
		}

		reloadCardList();

        GuidDataMgr.SendMsgToGuideMgr("PanelZhuZhanSkillUp");

    }

	void refreshToggleBtns(){

	}

	void OnToggleClick(GameObject go){
		Invoke ("refreshToggleBtns",0.001f);
	}
	/// <summary>
	/// Setting the card rebuilds the whole skill list through RefreshData.
	/// </summary>
	public PlayerAttr CurSelCard {
		get {
			return m_curSelCard;
		}
		set {
			m_curSelCard = value;
			
			RefreshData( m_curSelCard );
		}
	}

	public void OnCardDataChange(GameEvent ge, EventParameter paramter)
	{
		if( m_curSelCard != null && paramter.intParameter == m_curSelCard.ResID )
		{
			RefreshData( m_curSelCard );
		}
	}

	/// <summary>
	/// The attr argument is ignored, and the full list is reloaded from the table.
	/// </summary>
	public void RefreshData(PlayerAttr attr)
	{
		reloadCardList();
	}


	
	public void onBtnLeft(){

		LogMgr.UnityLog( "-------------------------  onBtnLeft " );
		m_grid.GetComponent<UICenterOnChild> ().gotoPrePage ();

	}
	
	public void onBtnRight(){
		LogMgr.UnityLog( "-------------------------  onBtnRight " );
		m_grid.GetComponent<UICenterOnChild> ().gotoNextPage ();
	}

	public void onBtnReturn() {
		StartCoroutine(AnimationLeave());
	}

	public override void OnReturnPrePanel(bool hasEffect)
	{
		onBtnReturn();
	}

	/// <summary>
	/// Each item is hidden, returned to the UI pool and parked off-screen, and the tracking list is
	/// then emptied.
	/// </summary>
	private void ClearHeads()
	{
		for (int i = 0; i < m_ZhuZhanSkillItemList.Count; i++) {
			m_ZhuZhanSkillItemList[i].gameObject.SetActive (false);
			CoreEntry.gUIPoolMgr.Destroy (m_ZhuZhanSkillItemList[i].gameObject);
			m_ZhuZhanSkillItemList[i].transform.localPosition = unuseCardItemPos;
		}
		m_ZhuZhanSkillItemList.Clear ();
	}

	public List<ZhuZhanSkillItem> getAllSkill(){
		return m_ZhuZhanSkillItemList;
	}

	/// <summary>
	/// A prototype item is created first only to measure the cell size from its collider at
	/// CARD_SCALE. Existing items are then released, and one pooled item per table record is
	/// parented to the grid, given its index for the centering component and hooked to onItemClick.
	/// </summary>
	public void loadCard( List<BaseAttr> cardList){
		
		UIPanel panel = m_scroll.GetComponent<UIPanel>();
		
		GameObject protoHead = CoreEntry.gUIPoolMgr.Instantiate (skillItemPrefabPath, null);
		GameObject head;
		float panelHeightHalf = panel.height;
		
		if (CurSelAttr == null) {
			CurSelAttr = CardMgr.Instance.getCard( CardMgr.Instance.CurCardItemID );
		}
		int cardListCount = 0;
		
		ClearHeads ();
		m_grid.RemoveAllChild ();
		m_grid.Reposition ();
		
		m_starCount.text = ZhuZhanMgr.Instance.localZhuZhanData.getStarCount().ToString();

		head = protoHead;
		head.transform.localScale = new Vector3 (CARD_SCALE, CARD_SCALE, CARD_SCALE);
		Vector2 itemSize = head.GetComponent<BoxCollider>().size;
		// Spacing is added before scaling. A collider of 200 x 180 with spacing 5 and scale 0.75
		// gives cells of 153.75 x 138.75.
		itemSize.x = (itemSize.x + spaceBetweenWidth) * CARD_SCALE;
		itemSize.y = (itemSize.y + spaceBetweenWidth) * CARD_SCALE;
		// With colMax 20 and a cell width of 153.75, this gives 1537.5 - 76.875 - 2 = 1458.625.
		float paddingW = itemSize.x * this.colMax / 2 - itemSize.x / 2 - 2; //中间一个卡片居中了来的
		
		m_grid.cellHeight = itemSize.y;
		m_grid.cellWidth = itemSize.x;
		
		
		List<GameObject> gridCardList = new List<GameObject> ();
		
		// Nothing in the loop below assigns this field, so after a rebuild the first item is the
		// one that gets selected.
		curSelTransform = null;

		CsvTable table = CsvMgr.Instance.getTable( "SkillJoinAtkActive");

		foreach(ZhuZhanSkillItem v in m_ZhuZhanSkillItemList)
		{
			CoreEntry.gUIPoolMgr.Destroy (v.gameObject);
			
		}
		m_ZhuZhanSkillItemList.Clear ();

		for (int i = 0; i < table.mList.Count; i++) {

			SkillJoinAtkActive record = table.mList[i] as SkillJoinAtkActive;			
			Configs.SkillDesc skillRecord = CsvLoader.GetRecordSkillDesc( record.id );

			GameObject h = CoreEntry.gUIPoolMgr.Instantiate (skillItemPrefabPath, null);
			h.name = string.Format("skillItem{0}", i);
			h.SetActive(false);
			NGUITools.SetChild( m_grid.gameObject , h);
			h.SetActive(true);
			// This index lets the centering component map pages back to items.
			h.GetComponent<UICenterOnClickScale1>().index = i;
			
			ZhuZhanSkillItem skillItem = h.GetComponent<ZhuZhanSkillItem>();
			
			MsgData_stSkillJoinAtkInfo skiillInfo = ZhuZhanMgr.Instance.localZhuZhanData.getSkillData( record.id );
			skillItem.init( skillRecord, record );
			h.transform.localScale = new Vector3 (CARD_SCALE, CARD_SCALE, CARD_SCALE);
			m_ZhuZhanSkillItemList.Add(  skillItem );
			UIEventListener.Get (h).onClick = onItemClick;

			m_grid.AddChild (h.transform);
		}	
		
		if( curSelTransform != null ){
			onItemClick( curSelTransform.gameObject );
		}
		else if( m_ZhuZhanSkillItemList.Count > 0 ){
			onItemClick( m_ZhuZhanSkillItemList[0].gameObject );

			// After 0.1 s the first item's centering click runs, which scrolls the grid so that
			// item is centered.
			Invoke("delayCenterChild", 0.1f);
		}
		
		m_grid.Reposition ();
		
		// The prototype was used only for measuring and is returned to the pool once the real
		// items exist.
		CoreEntry.gUIPoolMgr.Destroy (protoHead.gameObject); //销毁原型
		FreshToggles ();
		Invoke ("TweenPositionFinish", 0.001f);
	}

	void delayCenterChild(){

		UICenterOnClickScale1 itemOverScale = m_ZhuZhanSkillItemList[0].GetComponent<UICenterOnClickScale1>();
		itemOverScale.OnClick();
	}

	
	//收到card解锁信息 刷新界面
	public void OnDateChange(){
		refreshHints();
	}

	void TweenPositionFinish() {
		if( curSelTransform != null ){
			// For an item at local y -300 with a cell height of 154, posY = -(-300 + 77) = 223.
			// With a view height of 600 the stored y becomes 223 - 300 = -77.
			float posY = -( curSelTransform.localPosition.y + itemSize.y / 2f );
			m_lastGridPos.y = posY - m_scroll.GetComponent<UIPanel>().GetViewSize().y / 2f;
			m_scroll.transform.localPosition = m_lastGridPos;
			m_scroll.Scroll (0.01f);
		}
	}

	public BaseAttr CurSelAttr {
		get {
			return m_curSelAttr;
		}
		set {
			m_curSelAttr = value;
		}
	}

	void OnSelSkill( Configs.SkillDesc skill, Configs.SkillJoinAtkActive record ){
		curSelSkill = skill;
		m_curRecord = record;

		m_curSkillName.text = skill.name;
		// Quality maps to the colour table with an offset of 2, so quality 3 reads entry 1.
		m_curSkillName.color = NGUIMath.UIntToColor( AttrViewUtil.colorStarLevel[record.Qua - 2] );

		foreach(ZhuZhanSkillItem v in m_ZhuZhanSkillItemList)
		{
			// Only the item whose skill matches the selection shows its highlight.
			if( v.skill == skill ){
				v.m_light.gameObject.SetActive(true);
			}
			else{
				v.m_light.gameObject.SetActive( false );
			}
		}

		FreshToggles();

	}
	
	void onItemClick(GameObject go)
	{


		lastClickObj = go;
		ZhuZhanSkillItem item = go.GetComponent<ZhuZhanSkillItem> ();
		// Selection state is set first so that the child panels and hints below read the new
		// curSelSkill.
		OnSelSkill(item.skill,item.m_record);
		for (int i = 0; i < m_panels.Length; i++) {
			m_panels[i].OnRefreshSkill( curSelSkill );
		}

		refreshHints();

		Invoke ("refreshToggleBtns",0.001f);
	}


	public void refreshHints(){
		// The level-up hint follows the selected skill, and the achievement hint is global.
		m_levelupHint.SetActive( ToggleZhuZhanLevelUP.IsCanUp( curSelSkill ) );
		m_XingJiChengJiuHint.SetActive( DialogZhuZhanStarChengJiu.IsCanUp() );
	}


	/// <summary>
	/// Returns true at the first record that can level up, or at the first record that is not yet
	/// active while the player level has reached its Points. It returns false when no record
	/// qualifies, including when the table is empty.
	/// </summary>
	public static bool IsCanUp(){
		CsvTable table = CsvMgr.Instance.getTable( "SkillJoinAtkActive");
		for (int i = 0; i < table.mList.Count; i++) {
			
			SkillJoinAtkActive record = table.mList[i] as SkillJoinAtkActive;			
			Configs.SkillDesc skillRecord = CsvLoader.GetRecordSkillDesc( record.id );

			if( ToggleZhuZhanLevelUP.IsCanUp( skillRecord ) ){
				return true;
			}

			else{

                MsgData_stSkillJoinAtkInfo info = ZhuZhanMgr.Instance.localZhuZhanData.getSkillData(record.id);
				if( info == null ){
					Configs.SkillJoinAtkActive joinRecord = CsvLoader.GetRecordSkillJoinAtkActive( record.id );
					if( MainRole.Instance.level >= joinRecord.Points ){
						return true;
					}

				}
			}
		}

		return false;
	}

	public void ItemOnClick(BaseAttr cardAttr)
	{

	}

	//选择一个新的主公
	public void reloadCardList () {
		// This keeps the scroll view's current x and z values. TweenPositionFinish later
		// overwrites only y.
		m_lastGridPos = new Vector3( m_scroll.transform.localPosition.x ,m_scroll.transform.localPosition.y, m_scroll.transform.localPosition.z );
		loadCard (null);
	}


	IEnumerator AnimationEnter()
	{
		// The top bar starts one height above its rest position and slides down after 0.3 s. When
		// the tween finishes, the guide is notified.
		m_animTopParent.transform.localPosition = new Vector3(0, m_animTopParent.height, 0);
		
		yield return new WaitForSeconds(0.3f);
		
		TweenPosition tw = TweenPosition.Begin(m_animTopParent.gameObject, ANIM_TIME, Vector3.zero);

		EventDelegate.Add(tw.onFinished, delegate () {
			MsgToGuide();
		});
    }

    void MsgToGuide()
    {
        GuidDataMgr.SendMsgToGuideMgr("PanelCardInfo");
    }
	
	IEnumerator AnimationLeave()
	{
		TweenPosition.Begin(m_animTopParent.gameObject, ANIM_TIME, new Vector3(0, m_animTopParent.height, 0));
		
		yield return new WaitForSeconds(ANIM_TIME);
		
		// With no previous panel recorded, the main UI is shown instead of returning.
		if (MainPanelMgr.Instance.GetPrePanelName() == null)
		{
			MainPanelMgr.Instance.ShowPanel("PanelMainUI");
		}
		else
		{
			LogMgr.UnityLog("返回按钮:");
			MainPanelMgr.Instance.ReturnPrePanel();
		}
	}
}
