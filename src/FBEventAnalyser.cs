/// <summary>
/// Every method except Init sends exactly one Facebook event through GSDK.FBEvent, with a fixed
/// event name, one key and a string value. Numeric arguments are converted with ToString, so the
/// event payload is text. Init sends nothing.
/// </summary>
public class FBEventAnalyser : IEventAnalyser
{
    
	public void Init()
	{
	}
	
	public void Login(string roleId)
	{
        GSDK.instance.FBEvent("event_login", "role_id", roleId);
	}
	
	public void CreateRole(string roleId)
	{
        GSDK.instance.FBEvent("event_create_role", "role_id", roleId);
	}
	
	public void RoleLevel(int level)
	{
        GSDK.instance.FBEvent("event_level", "role_level", level.ToString());
	}
	
	public void RechargeSuccess(float money,int yuanbao)
	{
        GSDK.instance.FBEvent("event_recharge", "amount", money.ToString());
	}
	
	public void RechargeCancel(float money)
	{
        GSDK.instance.FBEvent("event_recharge_cancel", "amount", money.ToString());
	}
	
	public void VipLevel(int level)
	{
        GSDK.instance.FBEvent("event_vip", "vip_level", level.ToString());
	}

    public void GooglePlayID(string id)
    {
        GSDK.instance.FBEvent("event_googleplayId", "GP_id", id);
    }
}
