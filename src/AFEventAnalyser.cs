using System.Collections.Generic;

/// <summary>
/// Sends each event to AppsFlyer as one name plus one key/value pair, the same events that
/// FBEventAnalyser sends. Numbers are sent as strings.
/// </summary>
public class AFEventAnalyser : IEventAnalyser
{
	public void Init()
	{
	}

	public void Login(string roleId)
	{
		Send("event_login", "role_id", roleId);
	}

	public void CreateRole(string roleId)
	{
		Send("event_create_role", "role_id", roleId);
	}

	public void RoleLevel(int level)
	{
		Send("event_level", "role_level", level.ToString());
	}

	public void RechargeSuccess(float money, int yuanbao)
	{
		Send("event_recharge", "amount", money.ToString());
	}

	public void RechargeCancel(float money)
	{
		Send("event_recharge_cancel", "amount", money.ToString());
	}

	public void VipLevel(int level)
	{
		Send("event_vip", "vip_level", level.ToString());
	}

	public void GooglePlayID(string id)
	{
		Send("event_googleplayId", "GP_id", id);
	}

	private void Send(string eventName, string key, string value)
	{
		Dictionary<string, string> values = new Dictionary<string, string>();
		values[key] = value;
		AppsFlyer.trackRichEvent(eventName, values);
	}
}
