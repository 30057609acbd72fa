/*
 * On click, looks up the rule with m_RuleId and shows its name and text in RuleTips; an id with no
 * record does nothing.
 */
using UnityEngine;
using Configs;

public class ButtonRule : MonoBehaviour {

    public int m_RuleId;

	// Use this for initialization
	void Start () 
    {
        UIEventListener.Get(gameObject).onClick = OnRuleClick;
	}

    private void OnRuleClick(GameObject obj)
    {
        Rule rule = CsvLoader.GetRecordRule(m_RuleId);
        if (rule == null)
        {
            return;
        }

        RuleTips tps = MainPanelMgr.Instance.ShowDialog("RuleTips", true) as RuleTips;
        tps.m_LabelName.text = rule.name;
        // Turns literal backslash-n pairs from the config text into real line breaks.
        tps.m_LabelRule.text = rule.rule.Replace("\\n", "\n");
    }
}
