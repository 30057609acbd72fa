/// <summary>
/// What the analysers are told about where this client comes from: the channel id that is put in
/// front of every analytics account id, and the account type that a new role is reported with.
/// The channel is the one that GAnalyser hands to the third-party SDK.
/// </summary>
public static class ThirdPartyEntry
{
	public static string ChannelID = "1000";

	public static string AccountType = DAAccountType.DA_Registered.ToString();
}
