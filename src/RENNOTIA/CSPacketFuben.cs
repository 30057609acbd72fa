/*
 * Defines the pet, level-change, dungeon (Fuben) and Bushido message bodies. Outgoing requests
 * fill their fields and call pack, which writes the fields into a NetWriteBuf in declaration
 * order. Incoming replies call unpack, which reads the same order back from a NetReadBuf. Each
 * byte[] overload of unpack wraps the given range in a new reader and passes it to the NetReadBuf
 * overload; nested types call that overload directly so one cursor moves through the whole
 * payload. Lists travel as a count field followed by that many element blocks, and the order of
 * writes and reads is the wire layout itself.
 */
namespace RENNOTIA{

//310 sPetTupo 宠物突破回复
public class MsgData_sPetTupo: MsgData{
    /// <summary>
    /// Signed, so it is read with readInt8 and holds -128 to 127, unlike the unsigned result bytes
    /// of several dungeon and Bushido replies further down.
    /// </summary>
    public sbyte result;
    public byte petuid;
    public byte oldtupo;
    public byte newtupo;
    
	public MsgData_sPetTupo(){
	}

    /// <summary>
    /// Builds a reader over len bytes starting at index and delegates, so both overloads decode the
    /// same way; code parsing a larger payload must call the NetReadBuf overload instead to keep
    /// its cursor position.
    /// </summary>
    public override void unpack(byte[] bytes, int index, int len)
    {
        NetReadBuf p = new NetReadBuf(bytes, index, len);
        unpack(p);
    }
     
    public override void unpack(NetReadBuf readBuf)
    {	
    	// Four single-byte reads in this fixed order; only a payload laid out as result, petuid,
    	// oldtupo, newtupo decodes correctly.
    	readBuf.readInt8(out result);
    	readBuf.readUInt8(out petuid);
    	readBuf.readUInt8(out oldtupo);
    	readBuf.readUInt8(out newtupo);
	}
}

//312 cPetSkillUpgrade 升级宠物技能请求
public class MsgData_cPetSkillUpgrade: MsgData{
    public byte petuid;
    public int skillid;
    public byte skillidx;
    
	public MsgData_cPetSkillUpgrade(){
	}

    /// <summary>
    /// Creates a fresh writer and returns what the pack(NetWriteBuf) overload produces; every
    /// request class here follows this two-step path.
    /// </summary>
    public override byte[] pack()
    {
        NetWriteBuf buf = new NetWriteBuf();
        return pack(buf);
    }

    public override byte[] pack(NetWriteBuf buf)
    {	
    	// The 32-bit skillid sits between two single bytes, so reordering these writes would move
    	// skillidx to a different offset.
    	buf.writeUInt8(petuid);
    	buf.writeInt32(skillid);
    	buf.writeUInt8(skillidx);
    	
    	return buf.getBuf();
	}
}

//313 sPetSkillUpgrade 升级宠物技能回复
public class MsgData_sPetSkillUpgrade: MsgData{
    public sbyte result;
    public byte petuid;
    public int skillid;
    public byte skillidx;
    public byte skilllevel;
    
	public MsgData_sPetSkillUpgrade(){
	}

    public override void unpack(byte[] bytes, int index, int len)
    {
        NetReadBuf p = new NetReadBuf(bytes, index, len);
        unpack(p);
    }
     
    public override void unpack(NetReadBuf readBuf)
    {	
    	// Same order as the request's fields after a leading signed result, with skilllevel
    	// appended as the last byte.
    	readBuf.readInt8(out result);
    	readBuf.readUInt8(out petuid);
    	readBuf.readInt32(out skillid);
    	readBuf.readUInt8(out skillidx);
    	readBuf.readUInt8(out skilllevel);
	}
}

//314 cPetLianhua 宠物炼化请求
public class MsgData_cPetLianhua: MsgData{
    public byte petuid;
    
	public MsgData_cPetLianhua(){
	}

    public override byte[] pack()
    {
        NetWriteBuf buf = new NetWriteBuf();
        return pack(buf);
    }

    public override byte[] pack(NetWriteBuf buf)
    {	
    	// This one unsigned byte is the whole request body.
    	buf.writeUInt8(petuid);
    	
    	return buf.getBuf();
	}
}

//315 sPetLianhua 宠物炼化回复
public class MsgData_sPetLianhua: MsgData{
    public byte petuid;
    public sbyte result;
    /// <summary>
    /// Taken from the wire and used as the loop bound; being a byte, it allows at most 255 items,
    /// and 0 leaves items empty.
    /// </summary>
    public byte count;
    public System.Collections.Generic.List<MsgData_sAwardItem> items;
    
	public MsgData_sPetLianhua(){
	}

    public override void unpack(byte[] bytes, int index, int len)
    {
        NetReadBuf p = new NetReadBuf(bytes, index, len);
        unpack(p);
    }
     
    public override void unpack(NetReadBuf readBuf)
    {	
    	// petuid is read before result here, the reverse of the other pet replies, so the fields
    	// cannot be reordered to match them.
    	readBuf.readUInt8(out petuid);
    	readBuf.readInt8(out result);
    	readBuf.readUInt8(out count);
    	// Allocated fresh on every unpack, so a second unpack replaces the list instead of
    	// appending; items is null only before the first unpack.
    	items = new System.Collections.Generic.List<MsgData_sAwardItem>();
    	for(int i = 0; i < count; ++i)
    	{
    		MsgData_sAwardItem item = new MsgData_sAwardItem();
    		// Each item reads from the same readBuf and leaves the cursor at the start of the next
    		// one; how far it moves depends on MsgData_sAwardItem's own unpack.
    		item.unpack(readBuf);
    		items.Add(item);
    	}
	}
}

//316 cPetChangeTeam 宠物调整战斗请求
public class MsgData_cPetChangeTeam: MsgData{
    public byte petuid;
    public byte oldteam;
    public byte oldteampos;
    public byte newteam;
    public byte newteampos;
    
	public MsgData_cPetChangeTeam(){
	}

    public override byte[] pack()
    {
        NetWriteBuf buf = new NetWriteBuf();
        return pack(buf);
    }

    public override byte[] pack(NetWriteBuf buf)
    {	
    	// The old team and position are written before the new pair, and the reply below echoes
    	// all five after a leading result byte.
    	buf.writeUInt8(petuid);
    	buf.writeUInt8(oldteam);
    	buf.writeUInt8(oldteampos);
    	buf.writeUInt8(newteam);
    	buf.writeUInt8(newteampos);
    	
    	return buf.getBuf();
	}
}

//317 sPetChangeTeam 宠物调整战斗回复
public class MsgData_sPetChangeTeam: MsgData{
    public sbyte result;
    public byte petuid;
    public byte oldteam;
    public byte oldteampos;
    public byte newteam;
    public byte newteampos;
    
	public MsgData_sPetChangeTeam(){
	}

    public override void unpack(byte[] bytes, int index, int len)
    {
        NetReadBuf p = new NetReadBuf(bytes, index, len);
        unpack(p);
    }
     
    public override void unpack(NetReadBuf readBuf)
    {	
    	// Six single-byte reads: signed result first, then the five values mirroring
    	// MsgData_cPetChangeTeam's request layout.
    	readBuf.readInt8(out result);
    	readBuf.readUInt8(out petuid);
    	readBuf.readUInt8(out oldteam);
    	readBuf.readUInt8(out oldteampos);
    	readBuf.readUInt8(out newteam);
    	readBuf.readUInt8(out newteampos);
	}
}

//318 sMainActorLevelChange 主角等级变化通知
public class MsgData_sMainActorLevelChange: MsgData{
    public int actorid;
    public int oldlevel;
    public int newlevel;
    
	public MsgData_sMainActorLevelChange(){
	}

    public override void unpack(byte[] bytes, int index, int len)
    {
        NetReadBuf p = new NetReadBuf(bytes, index, len);
        unpack(p);
    }
     
    public override void unpack(NetReadBuf readBuf)
    {	
    	// Three 32-bit reads with no count prefix give this block a fixed size, which lets
    	// MsgData_sActorAndPetLevelChange embed it without a length.
    	readBuf.readInt32(out actorid);
    	readBuf.readInt32(out oldlevel);
    	readBuf.readInt32(out newlevel);
	}
}

//319 sPetLevelChange 宠物等级变化通知
public class MsgData_sPetLevelChange: MsgData{
    public byte petuid;
    public int oldlevel;
    public int newlevel;
    
	public MsgData_sPetLevelChange(){
	}

    public override void unpack(byte[] bytes, int index, int len)
    {
        NetReadBuf p = new NetReadBuf(bytes, index, len);
        unpack(p);
    }
     
    public override void unpack(NetReadBuf readBuf)
    {	
    	// One byte for petuid followed by two 32-bit levels; list readers call this method once
    	// per element back to back.
    	readBuf.readUInt8(out petuid);
    	readBuf.readInt32(out oldlevel);
    	readBuf.readInt32(out newlevel);
	}
}

//320 sActorAndPetLevelChange 角色和随从等级变化通知
public class MsgData_sActorAndPetLevelChange: MsgData{
    public MsgData_sMainActorLevelChange actorlevelchange;
    public byte count;
    public System.Collections.Generic.List<MsgData_sPetLevelChange> petlevelchangelist;
    
	public MsgData_sActorAndPetLevelChange(){
	}

    public override void unpack(byte[] bytes, int index, int len)
    {
        NetReadBuf p = new NetReadBuf(bytes, index, len);
        unpack(p);
    }
     
    public override void unpack(NetReadBuf readBuf)
    {	
		// The actor block is read first with no length prefix; its three fixed reads must finish
		// before count, or count would be taken from inside the actor data.
		actorlevelchange = new MsgData_sMainActorLevelChange();
		actorlevelchange.unpack(readBuf);
    	// A byte, so at most 255 pet entries follow.
    	readBuf.readUInt8(out count);
    	petlevelchangelist = new System.Collections.Generic.List<MsgData_sPetLevelChange>();
    	// Example: count 2 parses two pet blocks in a row, each one byte plus two 32-bit values,
    	// leaving the cursor just past the second pet.
    	for(int i = 0; i < count; ++i)
    	{
    		MsgData_sPetLevelChange item = new MsgData_sPetLevelChange();
    		item.unpack(readBuf);
    		petlevelchangelist.Add(item);
    	}
	}
}

//324 cPetSmriti 宠物继承方法请求
public class MsgData_cPetSmriti: MsgData{
    /// <summary>
    /// Signed byte, written with writeInt8, so only IDs from -128 to 127 fit.
    /// </summary>
    public sbyte MasterPetID;
    public sbyte PupilPetID;
    
	public MsgData_cPetSmriti(){
	}

    public override byte[] pack()
    {
        NetWriteBuf buf = new NetWriteBuf();
        return pack(buf);
    }

    public override byte[] pack(NetWriteBuf buf)
    {	
    	// Master is written before pupil, and the reply reads them back in that same order.
    	buf.writeInt8(MasterPetID);
    	buf.writeInt8(PupilPetID);
    	
    	return buf.getBuf();
	}
}

//325 sPetSmriti 宠物继承方法回应
public class MsgData_sPetSmriti: MsgData{
    public sbyte MasterPetID;
    public sbyte PupilPetID;
    public sbyte Result;
    
	public MsgData_sPetSmriti(){
	}

    public override void unpack(byte[] bytes, int index, int len)
    {
        NetReadBuf p = new NetReadBuf(bytes, index, len);
        unpack(p);
    }
     
    public override void unpack(NetReadBuf readBuf)
    {	
    	// Result comes last here, after the two echoed IDs, unlike replies that lead with their
    	// result.
    	readBuf.readInt8(out MasterPetID);
    	readBuf.readInt8(out PupilPetID);
    	readBuf.readInt8(out Result);
	}
}

//328 cPetChangeItem 宠物继承请求
public class MsgData_cPetChangeItem: MsgData{
    public sbyte MasterPetID;
    public sbyte PupilPetID;
    
	public MsgData_cPetChangeItem(){
	}

    public override byte[] pack()
    {
        NetWriteBuf buf = new NetWriteBuf();
        return pack(buf);
    }

    public override byte[] pack(NetWriteBuf buf)
    {	
    	// Same two signed bytes as MsgData_cPetSmriti, so equal field values give identical
    	// bodies; only the message class tells the two requests apart.
    	buf.writeInt8(MasterPetID);
    	buf.writeInt8(PupilPetID);
    	
    	return buf.getBuf();
	}
}

//329 sPetChangeItem 宠物继承回应
public class MsgData_sPetChangeItem: MsgData{
    public sbyte MasterPetID;
    public sbyte PupilPetID;
    public sbyte Result;
    
	public MsgData_sPetChangeItem(){
	}

    public override void unpack(byte[] bytes, int index, int len)
    {
        NetReadBuf p = new NetReadBuf(bytes, index, len);
        unpack(p);
    }
     
    public override void unpack(NetReadBuf readBuf)
    {	
    	// Same three-byte layout as MsgData_sPetSmriti, result last.
    	readBuf.readInt8(out MasterPetID);
    	readBuf.readInt8(out PupilPetID);
    	readBuf.readInt8(out Result);
	}
}

//330 sPetDataUpdate 宠物数据同步
public class MsgData_sPetDataUpdate: MsgData{
    public byte count;
    public System.Collections.Generic.List<MsgData_stPetData> petdata;
    
	public MsgData_sPetDataUpdate(){
	}

    public override void unpack(byte[] bytes, int index, int len)
    {
        NetReadBuf p = new NetReadBuf(bytes, index, len);
        unpack(p);
    }
     
    public override void unpack(NetReadBuf readBuf)
    {	
    	// Byte count, so at most 255 pet records per update.
    	readBuf.readUInt8(out count);
    	petdata = new System.Collections.Generic.List<MsgData_stPetData>();
    	for(int i = 0; i < count; ++i)
    	{
    		MsgData_stPetData item = new MsgData_stPetData();
    		// Element layout comes entirely from MsgData_stPetData.unpack; if it consumes a
    		// different number of bytes than were written, every later pet in the list is
    		// misparsed.
    		item.unpack(readBuf);
    		petdata.Add(item);
    	}
	}
}

//334 cResetFubenTimes 关卡重置通关次数
public class MsgData_cResetFubenTimes: MsgData{
    public int mapid;
    
	public MsgData_cResetFubenTimes(){
	}

    public override byte[] pack()
    {
        NetWriteBuf buf = new NetWriteBuf();
        return pack(buf);
    }

    public override byte[] pack(NetWriteBuf buf)
    {	
    	// The body is a single 32-bit map ID, the same layout as MsgData_cEnterFuben and
    	// MsgData_cReqHeroToSignUp.
    	buf.writeInt32(mapid);
    	
    	return buf.getBuf();
	}
}

//335 sResetFubenTimes 关卡重置通关次数返回
public class MsgData_sResetFubenTimes: MsgData{
    public byte result;
    public int mapid;
    public byte passtimes;
    public byte resettimes;
    
	public MsgData_sResetFubenTimes(){
	}

    public override void unpack(byte[] bytes, int index, int len)
    {
        NetReadBuf p = new NetReadBuf(bytes, index, len);
        unpack(p);
    }
     
    public override void unpack(NetReadBuf readBuf)
    {	
    	// Unsigned here, read with readUInt8, unlike the signed result of the pet replies.
    	readBuf.readUInt8(out result);
    	readBuf.readInt32(out mapid);
    	// passtimes and resettimes are single bytes after the 32-bit mapid, so each ranges 0 to
    	// 255.
    	readBuf.readUInt8(out passtimes);
    	readBuf.readUInt8(out resettimes);
	}
}

//337 cSweepFuben 精英本扫荡
public class MsgData_cSweepFuben: MsgData{
    public int mapid;
    public byte type;
    public int activeid;
    
	public MsgData_cSweepFuben(){
	}

    public override byte[] pack()
    {
        NetWriteBuf buf = new NetWriteBuf();
        return pack(buf);
    }

    public override byte[] pack(NetWriteBuf buf)
    {	
    	buf.writeInt32(mapid);
    	// type is packed between two 32-bit fields, so changing its width would shift activeid.
    	buf.writeUInt8(type);
    	buf.writeInt32(activeid);
    	
    	return buf.getBuf();
	}
}

//339 cCheckPropItem 交验属性项
public class MsgData_cCheckPropItem: MsgData{
    public byte ntype;
    public uint nvalue;
    
	public MsgData_cCheckPropItem(){
	}

    public override byte[] pack()
    {
        NetWriteBuf buf = new NetWriteBuf();
        return pack(buf);
    }

    public override byte[] pack(NetWriteBuf buf)
    {	
    	// One byte then an unsigned 32-bit value; when nested, the caller ignores the returned
    	// array and only the bytes appended to buf matter.
    	buf.writeUInt8(ntype);
    	buf.writeUInt32(nvalue);
    	
    	return buf.getBuf();
	}
}

//340 cCheckBuffItem 交验BUFF项
public class MsgData_cCheckBuffItem: MsgData{
    public uint buffid;
    public byte level;
    public byte count;
    
	public MsgData_cCheckBuffItem(){
	}

    public override byte[] pack()
    {
        NetWriteBuf buf = new NetWriteBuf();
        return pack(buf);
    }

    public override byte[] pack(NetWriteBuf buf)
    {	
    	// The unsigned 32-bit buffid goes first, followed by two single bytes.
    	buf.writeUInt32(buffid);
    	buf.writeUInt8(level);
    	buf.writeUInt8(count);
    	
    	return buf.getBuf();
	}
}

//341 cCheckProp 交验属性
public class MsgData_cCheckProp: MsgData{
    public ushort petid;
    /// <summary>
    /// Both count fields are independent of their lists' lengths, and pack trusts them: propscount
    /// must not exceed props.Count, and props must be non-null whenever propscount is above zero;
    /// the same holds for count and buffs.
    /// </summary>
    public byte propscount;
    public System.Collections.Generic.List<MsgData_cCheckPropItem> props;
    public byte count;
    public System.Collections.Generic.List<MsgData_cCheckBuffItem> buffs;
    
	public MsgData_cCheckProp(){
	}

    public override byte[] pack()
    {
        NetWriteBuf buf = new NetWriteBuf();
        return pack(buf);
    }

    public override byte[] pack(NetWriteBuf buf)
    {	
    	buf.writeUInt16(petid);
    	buf.writeUInt8(propscount);
    	// Loops on propscount, not props.Count; extra list entries beyond the count are not
    	// written, and propscount 3 with two entries makes props[2] throw
    	// ArgumentOutOfRangeException.
    	for(int i = 0; i < propscount; ++i)
    	{
    		MsgData_cCheckPropItem item = props[i];
    		// Each item appends into the same buf; its returned array is discarded because only
    		// the outermost getBuf result goes back to the caller.
    		item.pack(buf);
    	}
    	// The buff count is written only after every prop item, so a reader must consume the whole
    	// prop list before it reaches this byte.
    	buf.writeUInt8(count);
    	for(int i = 0; i < count; ++i)
    	{
    		MsgData_cCheckBuffItem item = buffs[i];
    		// Each buff item adds its own six bytes to buf in turn, in list order.
    		item.pack(buf);
    	}
    	
    	return buf.getBuf();
	}
}

//342 cFinishFuben 副本战斗完成交验
public class MsgData_cFinishFuben: MsgData{
    public int mapid;
    public int param1;
    public byte count;
    public System.Collections.Generic.List<MsgData_cCheckProp> items;
    
	public MsgData_cFinishFuben(){
	}

    public override byte[] pack()
    {
        NetWriteBuf buf = new NetWriteBuf();
        return pack(buf);
    }

    public override byte[] pack(NetWriteBuf buf)
    {	
    	// Nesting reaches three levels: this message, each MsgData_cCheckProp, and their prop and
    	// buff items, all writing in sequence into the one buf passed down.
    	buf.writeInt32(mapid);
    	buf.writeInt32(param1);
    	buf.writeUInt8(count);
    	// Example: count 1 with one check prop holding 2 props and 1 buff writes mapid, param1,
    	// byte 1, then petid, byte 2, two five-byte prop items, byte 1 and one six-byte buff item.
    	for(int i = 0; i < count; ++i)
    	{
    		MsgData_cCheckProp item = items[i];
    		item.pack(buf);
    	}
    	
    	return buf.getBuf();
	}
}

//343 cJiaoyan 装备锻造交验属性
public class MsgData_cJiaoyan: MsgData{
    public byte count;
    public System.Collections.Generic.List<MsgData_cCheckProp> items;
    
	public MsgData_cJiaoyan(){
	}

    public override byte[] pack()
    {
        NetWriteBuf buf = new NetWriteBuf();
        return pack(buf);
    }

    public override byte[] pack(NetWriteBuf buf)
    {	
    	// Same list encoding as MsgData_cFinishFuben without the mapid and param1 header; count
    	// bounds access to items the same way.
    	buf.writeUInt8(count);
    	for(int i = 0; i < count; ++i)
    	{
    		MsgData_cCheckProp item = items[i];
    		item.pack(buf);
    	}
    	
    	return buf.getBuf();
	}
}

//344 cEnterFuben 进入副本
public class MsgData_cEnterFuben: MsgData{
    public int mapid;
    
	public MsgData_cEnterFuben(){
	}

    public override byte[] pack()
    {
        NetWriteBuf buf = new NetWriteBuf();
        return pack(buf);
    }

    public override byte[] pack(NetWriteBuf buf)
    {	
    	// One 32-bit map ID is the whole body.
    	buf.writeInt32(mapid);
    	
    	return buf.getBuf();
	}
}

//345 cCompleteFubenTarget 完成副本的某项星级评价(仅用于武士道)
public class MsgData_cCompleteFubenTarget: MsgData{
    public int mapid;
    public byte targetNo;
    public byte iscomplete;
    
	public MsgData_cCompleteFubenTarget(){
	}

    public override byte[] pack()
    {
        NetWriteBuf buf = new NetWriteBuf();
        return pack(buf);
    }

    public override byte[] pack(NetWriteBuf buf)
    {	
    	buf.writeInt32(mapid);
    	buf.writeUInt8(targetNo);
    	// iscomplete is packed as a raw byte, not a bool, so any value 0 to 255 goes out as given.
    	buf.writeUInt8(iscomplete);
    	
    	return buf.getBuf();
	}
}

//350 stFuBenAwardItem 副本奖品物品信息
public class MsgData_stFuBenAwardItem: MsgData{
    public int itemid;
    public int count;
    
	public MsgData_stFuBenAwardItem(){
	}

    public override void unpack(byte[] bytes, int index, int len)
    {
        NetReadBuf p = new NetReadBuf(bytes, index, len);
        unpack(p);
    }
     
    public override void unpack(NetReadBuf readBuf)
    {	
    	// Both fields are 32-bit, making each award entry a fixed eight bytes, which lets the list
    	// readers below parse entries back to back.
    	readBuf.readInt32(out itemid);
    	readBuf.readInt32(out count);
	}
}

//351 sSynFuBenResult 副本结果同步
public class MsgData_sSynFuBenResult: MsgData{
    public ushort fbid;
    public byte grade;
    public uint usetime;
    public ushort killMonst;
    public ushort death;
    public int exp;
    public ushort exppower;
    public int yuanbao;
    public int cardexp;
    public int gold;
    public int huoli;
    public int xiyubi;
    public int wood;
    /// <summary>
    /// itemnum bounds item and sweepitemnum bounds sweepitem; both are bytes, so each list holds at
    /// most 255 entries.
    /// </summary>
    public byte itemnum;
    public System.Collections.Generic.List<MsgData_stFuBenAwardItem> item;
    public byte sweepitemnum;
    public System.Collections.Generic.List<MsgData_stFuBenAwardItem> sweepitem;
    
	public MsgData_sSynFuBenResult(){
	}

    public override void unpack(byte[] bytes, int index, int len)
    {
        NetReadBuf p = new NetReadBuf(bytes, index, len);
        unpack(p);
    }
     
    public override void unpack(NetReadBuf readBuf)
    {	
    	// The fixed header runs from fbid through wood: by type widths 2+1+4+2+2+4+2 bytes plus
    	// six 32-bit values, 41 bytes, before itemnum.
    	readBuf.readUInt16(out fbid);
    	readBuf.readUInt8(out grade);
    	readBuf.readUInt32(out usetime);
    	readBuf.readUInt16(out killMonst);
    	readBuf.readUInt16(out death);
    	readBuf.readInt32(out exp);
    	readBuf.readUInt16(out exppower);
    	readBuf.readInt32(out yuanbao);
    	readBuf.readInt32(out cardexp);
    	readBuf.readInt32(out gold);
    	readBuf.readInt32(out huoli);
    	readBuf.readInt32(out xiyubi);
    	readBuf.readInt32(out wood);
    	// Example: itemnum 2 consumes 16 bytes of award entries, and only then is sweepitemnum
    	// read from the following byte.
    	readBuf.readUInt8(out itemnum);
    	item = new System.Collections.Generic.List<MsgData_stFuBenAwardItem>();
    	for(int i = 0; i < itemnum; ++i)
    	{
    		MsgData_stFuBenAwardItem awardItem = new MsgData_stFuBenAwardItem();
    		awardItem.unpack(readBuf);
    		item.Add(awardItem);
    	}
    	// The sweep count follows the last regular award entry, so the two lists must be read in
    	// this order even when the first is empty.
    	readBuf.readUInt8(out sweepitemnum);
    	sweepitem = new System.Collections.Generic.List<MsgData_stFuBenAwardItem>();
    	for(int i = 0; i < sweepitemnum; ++i)
    	{
    		MsgData_stFuBenAwardItem awardItem = new MsgData_stFuBenAwardItem();
    		awardItem.unpack(readBuf);
    		sweepitem.Add(awardItem);
    	}
	}
}

//352 sSynJiaoyanResult 装备锻造结果同步
public class MsgData_sSynJiaoyanResult: MsgData{
    public int result;
    
	public MsgData_sSynJiaoyanResult(){
	}

    public override void unpack(byte[] bytes, int index, int len)
    {
        NetReadBuf p = new NetReadBuf(bytes, index, len);
        unpack(p);
    }
     
    public override void unpack(NetReadBuf readBuf)
    {	
    	// The result here is a full signed 32-bit value rather than a single byte.
    	readBuf.readInt32(out result);
	}
}

//353 sSweepFuben 精英副本扫荡返回
public class MsgData_sSweepFuben: MsgData{
    public byte count;
    public System.Collections.Generic.List<MsgData_sSynFuBenResult> items;
    
	public MsgData_sSweepFuben(){
	}

    public override void unpack(byte[] bytes, int index, int len)
    {
        NetReadBuf p = new NetReadBuf(bytes, index, len);
        unpack(p);
    }
     
    public override void unpack(NetReadBuf readBuf)
    {	
    	// Byte count, so at most 255 results per sweep reply.
    	readBuf.readUInt8(out count);
    	items = new System.Collections.Generic.List<MsgData_sSynFuBenResult>();
    	for(int i = 0; i < count; ++i)
    	{
    		MsgData_sSynFuBenResult item = new MsgData_sSynFuBenResult();
    		// Each element is a complete MsgData_sSynFuBenResult with both of its own award lists,
    		// so element sizes vary and are known only by parsing; one wrong count inside an
    		// element shifts every later one.
    		item.unpack(readBuf);
    		items.Add(item);
    	}
	}
}

//354 sSynFuBenResultAndLevelChange 副本结果 及 角色和随从等级变化通知
public class MsgData_sSynFuBenResultAndLevelChange: MsgData{
    public MsgData_sSynFuBenResult award;
    public MsgData_sActorAndPetLevelChange levelchange;
    
	public MsgData_sSynFuBenResultAndLevelChange(){
	}

    public override void unpack(byte[] bytes, int index, int len)
    {
        NetReadBuf p = new NetReadBuf(bytes, index, len);
        unpack(p);
    }
     
    public override void unpack(NetReadBuf readBuf)
    {	
    	// award is parsed fully, including its two lists, before levelchange starts; the parts sit
    	// back to back with no separator or length.
    	award = new MsgData_sSynFuBenResult();
		award.unpack(readBuf);
		levelchange = new MsgData_sActorAndPetLevelChange();
		levelchange.unpack(readBuf);
	}
}

//355 sGetAwardResult 副本战斗领取副本奖励返回
public class MsgData_sGetAwardResult: MsgData{
    public ushort fbid;
    public byte dailytimes;
    public byte result;
    
	public MsgData_sGetAwardResult(){
	}

    public override void unpack(byte[] bytes, int index, int len)
    {
        NetReadBuf p = new NetReadBuf(bytes, index, len);
        unpack(p);
    }
     
    public override void unpack(NetReadBuf readBuf)
    {	
    	// fbid, dailytimes and result, with result read last.
    	readBuf.readUInt16(out fbid);
    	readBuf.readUInt8(out dailytimes);
    	readBuf.readUInt8(out result);
	}
}

//356 sFuBenPassGrade 副本评分数据
public class MsgData_sFuBenPassGrade: MsgData{
    public ushort fbid;
    public byte grade;
    public byte passtimes;
    public byte resettimes;
    public byte totaltimes;
    public ushort score;
    public byte passprize;
    
	public MsgData_sFuBenPassGrade(){
	}

    public override void unpack(byte[] bytes, int index, int len)
    {
        NetReadBuf p = new NetReadBuf(bytes, index, len);
        unpack(p);
    }
     
    public override void unpack(NetReadBuf readBuf)
    {	
    	// Each grade record is a fixed nine bytes by type widths: two ushorts and five single
    	// bytes.
    	readBuf.readUInt16(out fbid);
    	readBuf.readUInt8(out grade);
    	readBuf.readUInt8(out passtimes);
    	readBuf.readUInt8(out resettimes);
    	readBuf.readUInt8(out totaltimes);
    	readBuf.readUInt16(out score);
    	readBuf.readUInt8(out passprize);
	}
}

//357 sFuBenPassData 副本评分
public class MsgData_sFuBenPassData: MsgData{
    public ushort jingyingcount;
    public ushort normalcount;
    public ushort bushidosweep;
    public ushort count;
    public System.Collections.Generic.List<MsgData_sFuBenPassGrade> data;
    
	public MsgData_sFuBenPassData(){
	}

    public override void unpack(byte[] bytes, int index, int len)
    {
        NetReadBuf p = new NetReadBuf(bytes, index, len);
        unpack(p);
    }
     
    public override void unpack(NetReadBuf readBuf)
    {	
    	readBuf.readUInt16(out jingyingcount);
    	readBuf.readUInt16(out normalcount);
    	readBuf.readUInt16(out bushidosweep);
    	// count is a ushort here, so up to 65535 grade records can be listed; with count 3 the
    	// loop reads three nine-byte records, 27 bytes.
    	readBuf.readUInt16(out count);
    	data = new System.Collections.Generic.List<MsgData_sFuBenPassGrade>();
    	for(int i = 0; i < count; ++i)
    	{
    		MsgData_sFuBenPassGrade item = new MsgData_sFuBenPassGrade();
    		item.unpack(readBuf);
    		data.Add(item);
    	}
	}
}

//358 cTakeChapterAward 领取章节奖励
public class MsgData_cTakeChapterAward: MsgData{
    public byte chapterid;
    public byte starno;
    
	public MsgData_cTakeChapterAward(){
	}

    public override byte[] pack()
    {
        NetWriteBuf buf = new NetWriteBuf();
        return pack(buf);
    }

    public override byte[] pack(NetWriteBuf buf)
    {	
    	// Two single bytes, chapter first, then star number.
    	buf.writeUInt8(chapterid);
    	buf.writeUInt8(starno);
    	
    	return buf.getBuf();
	}
}

//359 sTakeChapterAward 领取章节奖励返回
public class MsgData_sTakeChapterAward: MsgData{
    public byte result;
    public byte chapterid;
    public byte starno;
    public byte count;
    public System.Collections.Generic.List<MsgData_stFuBenAwardItem> items;
    
	public MsgData_sTakeChapterAward(){
	}

    public override void unpack(byte[] bytes, int index, int len)
    {
        NetReadBuf p = new NetReadBuf(bytes, index, len);
        unpack(p);
    }
     
    public override void unpack(NetReadBuf readBuf)
    {	
    	// result, chapterid and starno precede the count, so the award list is the tail of the
    	// message.
    	readBuf.readUInt8(out result);
    	readBuf.readUInt8(out chapterid);
    	readBuf.readUInt8(out starno);
    	readBuf.readUInt8(out count);
    	items = new System.Collections.Generic.List<MsgData_stFuBenAwardItem>();
    	for(int i = 0; i < count; ++i)
    	{
    		MsgData_stFuBenAwardItem item = new MsgData_stFuBenAwardItem();
    		item.unpack(readBuf);
    		// Entries use the eight-byte MsgData_stFuBenAwardItem layout, the same one as the
    		// dungeon result lists.
    		items.Add(item);
    	}
	}
}

//360 sGetChapterInfo 获取章节信息返回
public class MsgData_sGetChapterInfo: MsgData{
    public byte count;
    public System.Collections.Generic.List<byte> data;
    
	public MsgData_sGetChapterInfo(){
	}

    public override void unpack(byte[] bytes, int index, int len)
    {
        NetReadBuf p = new NetReadBuf(bytes, index, len);
        unpack(p);
    }
     
    public override void unpack(NetReadBuf readBuf)
    {	
    	// Elements are bare unsigned bytes read one at a time, not message objects; count 0 yields
    	// an empty list.
    	readBuf.readUInt8(out count);
    	data = new System.Collections.Generic.List<byte>();
    	for(int i = 0; i < count; ++i)
    	{
    		byte item;
    		readBuf.readUInt8(out item);
    		data.Add(item);
    	}
	}
}

//361 cGetFubenAwardInfo 获取副本奖励通关进度信息
public class MsgData_cGetFubenAwardInfo: MsgData{
    public int param1;
    
	public MsgData_cGetFubenAwardInfo(){
	}

    public override byte[] pack()
    {
        NetWriteBuf buf = new NetWriteBuf();
        return pack(buf);
    }

    public override byte[] pack(NetWriteBuf buf)
    {	
    	// A single signed 32-bit value is the whole body.
    	buf.writeInt32(param1);
    	
    	return buf.getBuf();
	}
}

//364 cReqHeroToSignUp 请求报名英雄大会
public class MsgData_cReqHeroToSignUp: MsgData{
    public int mapid;
    
	public MsgData_cReqHeroToSignUp(){
	}

    public override byte[] pack()
    {
        NetWriteBuf buf = new NetWriteBuf();
        return pack(buf);
    }

    public override byte[] pack(NetWriteBuf buf)
    {	
    	buf.writeInt32(mapid);
    	
    	return buf.getBuf();
	}
}

//365 sSynToSignUpInfo 获取报名信息
public class MsgData_sSynToSignUpInfo: MsgData{
    public int mapid;
    
	public MsgData_sSynToSignUpInfo(){
	}

    public override void unpack(byte[] bytes, int index, int len)
    {
        NetReadBuf p = new NetReadBuf(bytes, index, len);
        unpack(p);
    }
     
    public override void unpack(NetReadBuf readBuf)
    {	
    	// The whole reply is one 32-bit map ID.
    	readBuf.readInt32(out mapid);
	}
}

//368 cBushidoScore 武士道得分
public class MsgData_cBushidoScore: MsgData{
    public int mapid;
    public ushort score;
    
	public MsgData_cBushidoScore(){
	}

    public override byte[] pack()
    {
        NetWriteBuf buf = new NetWriteBuf();
        return pack(buf);
    }

    public override byte[] pack(NetWriteBuf buf)
    {	
    	buf.writeInt32(mapid);
    	// score is written as unsigned 16-bit, so only 0 to 65535 can be sent.
    	buf.writeUInt16(score);
    	
    	return buf.getBuf();
	}
}

//369 cBushidoSweepFuben 武士道扫荡副本
public class MsgData_cBushidoSweepFuben: MsgData{
    
	public MsgData_cBushidoSweepFuben(){
	}

    public override byte[] pack()
    {
        NetWriteBuf buf = new NetWriteBuf();
        return pack(buf);
    }

    /// <summary>
    /// Writes nothing, so the body is whatever the buffer already held; through pack() that is a
    /// freshly created NetWriteBuf.
    /// </summary>
    public override byte[] pack(NetWriteBuf buf)
    {	
    	
    	return buf.getBuf();
	}
}

//370 sBushidoSweepResult 武士道副本扫荡结果
public class MsgData_sBushidoSweepResult: MsgData{
    public ushort count;
    public System.Collections.Generic.List<MsgData_sSynFuBenResult> items;
    
	public MsgData_sBushidoSweepResult(){
	}

    public override void unpack(byte[] bytes, int index, int len)
    {
        NetReadBuf p = new NetReadBuf(bytes, index, len);
        unpack(p);
    }
     
    public override void unpack(NetReadBuf readBuf)
    {	
    	// A ushort count, wider than the byte count of MsgData_sSweepFuben, though each element
    	// has the same full result layout.
    	readBuf.readUInt16(out count);
    	items = new System.Collections.Generic.List<MsgData_sSynFuBenResult>();
    	for(int i = 0; i < count; ++i)
    	{
    		MsgData_sSynFuBenResult item = new MsgData_sSynFuBenResult();
    		item.unpack(readBuf);
    		items.Add(item);
    	}
	}
}

//371 cBushidoState 武士道数据请求
public class MsgData_cBushidoState: MsgData{
    
	public MsgData_cBushidoState(){
	}

    public override byte[] pack()
    {
        NetWriteBuf buf = new NetWriteBuf();
        return pack(buf);
    }

    /// <summary>
    /// Another empty body, handled like MsgData_cBushidoSweepFuben.
    /// </summary>
    public override byte[] pack(NetWriteBuf buf)
    {	
    	
    	return buf.getBuf();
	}
}

//372 sBushidoState 武士道数据返回
public class MsgData_sBushidoState: MsgData{
    public byte state;
    public ushort rank;
    public byte resetnum;
    public uint totalscore;
    
	public MsgData_sBushidoState(){
	}

    public override void unpack(byte[] bytes, int index, int len)
    {
        NetReadBuf p = new NetReadBuf(bytes, index, len);
        unpack(p);
    }
     
    public override void unpack(NetReadBuf readBuf)
    {	
    	// state, rank, resetnum and totalscore in that order; their widths of 1, 2, 1 and 4 bytes
    	// make an eight-byte body.
    	readBuf.readUInt8(out state);
    	readBuf.readUInt16(out rank);
    	readBuf.readUInt8(out resetnum);
    	readBuf.readUInt32(out totalscore);
	}
}

//373 cGetBushidoRankPrize 武士道领取排名奖励请求
public class MsgData_cGetBushidoRankPrize: MsgData{
    
	public MsgData_cGetBushidoRankPrize(){
	}

    public override byte[] pack()
    {
        NetWriteBuf buf = new NetWriteBuf();
        return pack(buf);
    }

    /// <summary>
    /// Empty body, as with the other Bushido requests that carry no fields.
    /// </summary>
    public override byte[] pack(NetWriteBuf buf)
    {	
    	
    	return buf.getBuf();
	}
}

//374 stPrizeItem 武士道领取排名奖励返回物品信息
public class MsgData_stPrizeItem: MsgData{
    public int itemid;
    public ushort count;
    
	public MsgData_stPrizeItem(){
	}

    public override void unpack(byte[] bytes, int index, int len)
    {
        NetReadBuf p = new NetReadBuf(bytes, index, len);
        unpack(p);
    }
     
    public override void unpack(NetReadBuf readBuf)
    {	
    	// Six bytes per entry, a 32-bit itemid and a 16-bit count, narrower than the eight-byte
    	// MsgData_stFuBenAwardItem, so the two layouts are not interchangeable.
    	readBuf.readInt32(out itemid);
    	readBuf.readUInt16(out count);
	}
}

//375 sBushidoRankPrizeResult 武士道领取排名奖励返回
public class MsgData_sBushidoRankPrizeResult: MsgData{
    public byte state;
    public ushort rank;
    public ushort count;
    public System.Collections.Generic.List<MsgData_stPrizeItem> items;
    
	public MsgData_sBushidoRankPrizeResult(){
	}

    public override void unpack(byte[] bytes, int index, int len)
    {
        NetReadBuf p = new NetReadBuf(bytes, index, len);
        unpack(p);
    }
     
    public override void unpack(NetReadBuf readBuf)
    {	
    	readBuf.readUInt8(out state);
    	readBuf.readUInt16(out rank);
    	// Example: count 2 reads two six-byte prize entries after the five-byte header of state,
    	// rank and count.
    	readBuf.readUInt16(out count);
    	items = new System.Collections.Generic.List<MsgData_stPrizeItem>();
    	for(int i = 0; i < count; ++i)
    	{
    		MsgData_stPrizeItem item = new MsgData_stPrizeItem();
    		item.unpack(readBuf);
    		items.Add(item);
    	}
	}
}

//376 cBushidoReset 武士道重置请求
public class MsgData_cBushidoReset: MsgData{
    
	public MsgData_cBushidoReset(){
	}

    public override byte[] pack()
    {
        NetWriteBuf buf = new NetWriteBuf();
        return pack(buf);
    }

    public override byte[] pack(NetWriteBuf buf)
    {	
    	
    	// Empty body; the request carries no fields.
    	return buf.getBuf();
	}
}

//377 sBushidoReset 武士道重置返回
public class MsgData_sBushidoReset: MsgData{
    public byte result;
    
	public MsgData_sBushidoReset(){
	}

    public override void unpack(byte[] bytes, int index, int len)
    {
        NetReadBuf p = new NetReadBuf(bytes, index, len);
        unpack(p);
    }
     
    public override void unpack(NetReadBuf readBuf)
    {	
    	// A single unsigned byte is the whole reply.
    	readBuf.readUInt8(out result);
	}
}

//378 cGetBushidoPassPrize 武士道领取通关奖励请求
public class MsgData_cGetBushidoPassPrize: MsgData{
    public ushort fbid;
    
	public MsgData_cGetBushidoPassPrize(){
	}

    public override byte[] pack()
    {
        NetWriteBuf buf = new NetWriteBuf();
        return pack(buf);
    }

    public override byte[] pack(NetWriteBuf buf)
    {	
    	// The body is only the 16-bit fbid.
    	buf.writeUInt16(fbid);
    	
    	return buf.getBuf();
	}
}

//379 sBushidoPassPrizeResult 武士道领取通关奖励请求返回
public class MsgData_sBushidoPassPrizeResult: MsgData{
    public ushort fbid;
    public byte result;
    public ushort count;
    public System.Collections.Generic.List<MsgData_stPrizeItem> items;
    
	public MsgData_sBushidoPassPrizeResult(){
	}

    public override void unpack(byte[] bytes, int index, int len)
    {
        NetReadBuf p = new NetReadBuf(bytes, index, len);
        unpack(p);
    }
     
    public override void unpack(NetReadBuf readBuf)
    {	
    	// Mirrors MsgData_sBushidoRankPrizeResult but puts fbid and result before the ushort
    	// count; both use MsgData_stPrizeItem entries.
    	readBuf.readUInt16(out fbid);
    	readBuf.readUInt8(out result);
    	readBuf.readUInt16(out count);
    	items = new System.Collections.Generic.List<MsgData_stPrizeItem>();
    	for(int i = 0; i < count; ++i)
    	{
    		MsgData_stPrizeItem item = new MsgData_stPrizeItem();
    		item.unpack(readBuf);
    		items.Add(item);
    	}
	}
}

//380 sC2SBushidoTeamInfo 武士道队伍设置
public class MsgData_sC2SBushidoTeamInfo: MsgData{
    public byte petuid;
    public uint hp;
    
	public MsgData_sC2SBushidoTeamInfo(){
	}

    public override byte[] pack()
    {
        NetWriteBuf buf = new NetWriteBuf();
        return pack(buf);
    }

    public override byte[] pack(NetWriteBuf buf)
    {	
    	// Writes the same byte-then-uint32 layout that MsgData_sS2CBushidoTeamInfo reads, five
    	// bytes per member.
    	buf.writeUInt8(petuid);
    	buf.writeUInt32(hp);
    	
    	return buf.getBuf();
	}
}

//381 sS2CBushidoTeamInfo 武士道队伍设置
public class MsgData_sS2CBushidoTeamInfo: MsgData{
    public byte petuid;
    public uint hp;
    
	public MsgData_sS2CBushidoTeamInfo(){
	}

    public override void unpack(byte[] bytes, int index, int len)
    {
        NetReadBuf p = new NetReadBuf(bytes, index, len);
        unpack(p);
    }
     
    public override void unpack(NetReadBuf readBuf)
    {	
    	// Reads exactly what MsgData_sC2SBushidoTeamInfo writes: petuid, then hp as unsigned
    	// 32-bit.
    	readBuf.readUInt8(out petuid);
    	readBuf.readUInt32(out hp);
	}
}

//382 cBushidoTeamSet 武士道队伍设置
public class MsgData_cBushidoTeamSet: MsgData{
    public byte opt;
    public ushort fbid;
    public byte cnt;
    public System.Collections.Generic.List<MsgData_sC2SBushidoTeamInfo> items;
    
	public MsgData_cBushidoTeamSet(){
	}

    public override byte[] pack()
    {
        NetWriteBuf buf = new NetWriteBuf();
        return pack(buf);
    }

    public override byte[] pack(NetWriteBuf buf)
    {	
    	buf.writeUInt8(opt);
    	buf.writeUInt16(fbid);
    	buf.writeUInt8(cnt);
    	// cnt bounds the loop and must not exceed items.Count. Example: opt, fbid, cnt 3 and three
    	// five-byte member entries make 19 bytes in all.
    	for(int i = 0; i < cnt; ++i)
    	{
    		MsgData_sC2SBushidoTeamInfo item = items[i];
    		item.pack(buf);
    	}
    	
    	return buf.getBuf();
	}
}

//383 sBushidoTeamSetResult 武士道队伍设置返回
public class MsgData_sBushidoTeamSetResult: MsgData{
    public byte result;
    
	public MsgData_sBushidoTeamSetResult(){
	}

    public override void unpack(byte[] bytes, int index, int len)
    {
        NetReadBuf p = new NetReadBuf(bytes, index, len);
        unpack(p);
    }
     
    public override void unpack(NetReadBuf readBuf)
    {	
    	// A single unsigned result byte is the whole reply.
    	readBuf.readUInt8(out result);
	}
}
}
