/// <summary>
/// Holds the player's beauty data: a count, a list of beauty ids, and level, exp and skillindex
/// properties that read and write through separate IntSwith objects, casting between int and each
/// property's declared type.
/// </summary>
public class MsgData_sRetBeautyInfo_HideMemory
{
	public ushort count;
	public System.Collections.Generic.List<uint> beautyid = new System.Collections.Generic.List<uint>();
	
	IntSwith LevelSwith = new IntSwith();
	public ushort level
	{
		get
		{
			return (ushort)LevelSwith.Get();
		}
		set
		{
			LevelSwith.Set(value);
		}
	}
	
	IntSwith ExpSwith = new IntSwith();
	public uint exp
	{
		get
		{
			return (uint)ExpSwith.Get();
		}
		set
		{
			ExpSwith.Set((int)value);
		}
	}

	IntSwith SkillIndexSwith = new IntSwith();
	public short skillindex
	{
		get
		{
			return (short)SkillIndexSwith.Get();
		}
		set
		{
			SkillIndexSwith.Set(value);
		}
	}
}
