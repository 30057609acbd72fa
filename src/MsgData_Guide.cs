/// <summary>
/// Carries a panel name inside an event; neither unpack override reads any data.
/// </summary>
public class MsgData_Guide : RENNOTIA.MsgData
{
    public string PanelName;

	public MsgData_Guide()
		: base()
	{
	}

	public override void unpack(byte[] bytes, int index, int len)
	{
	}

    public override void unpack(RENNOTIA.NetReadBuf readBuf)
	{
	}
}
