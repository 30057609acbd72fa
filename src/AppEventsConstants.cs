/// <summary>
/// Compile-time string identifiers for launch, login, role creation, recharge and cancel, level,
/// VIP and Google Play id events, giving callers one shared spelling.
/// </summary>
public class AppEventsConstants
{
	
	//account
	public const string EVENT_LAUNCH="event_launch";
	public const string EVENT_LOGIN="event_login";
	
	//role
	public const string EVENT_CREATEROLE="event_create_role";
	
	public const string EVENT_RECHARGE="event_recharge";
    public const string EVENT_RECHARGECANCEL = "event_recharge_cancel";

    public const string EVENT_LEVEL = "event_level";
    public const string EVENT_VIP = "event_vip";
    public const string EVENT_GP = "event_googleplayId";
	
}
