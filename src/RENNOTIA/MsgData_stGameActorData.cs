/*
 * Decodes the game-server messages that set up and update the player's own actor, and encodes the
 * game-login and heartbeat requests. The main actor creation message is built in layers. It first
 * reads a handle, map and scene ids and a first-login flag. It then passes the same reader to five
 * block decoders in turn: entity, creature stats, advanced stats, stored actor data and tail data.
 * Last come a display name, a guild timer and a counted list of team entries. Every block must
 * consume exactly its own fields, or every block after it misreads. The team entry both packs and
 * unpacks, using one shared field order.
 */
#region Header
using System.Collections.Generic;
#endregion
namespace RENNOTIA
{
    public class MsgData_cLoginGame : MsgData
    {
        public MsgData_cLoginGame()
        {
        }
        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }

        public override byte[] pack(NetWriteBuf buf)
        {
            // accountid is written before actorid, both as 32-bit ints.
            buf.writeInt32(accountid);
            buf.writeInt32(actorid);
            return buf.getBuf();
        }

        public int accountid;
        public int actorid;
    }// end
    public class MsgData_sEnterScene : MsgData
    {
        public MsgData_sEnterScene()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            // The 16-bit map and scene ids come first, followed by the position as two floats, x
            // then y.
            readBuf.readUInt16(out mapid);
            readBuf.readUInt16(out sceneid);
            readBuf.readFloat(out x);
            readBuf.readFloat(out y);
        }

        public ushort mapid;
        public ushort sceneid;
        public float x;
        public float y;
    }// end
    public class MsgData_stEntityData : MsgData
    {
        public MsgData_stEntityData()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            // Seven 32-bit fields in a fixed order. id and weapon are read unsigned, and the
            // position, model, icon and direction are read signed.
            readBuf.readUInt32(out id);
            readBuf.readInt32(out posx);
            readBuf.readInt32(out posy);
            readBuf.readInt32(out modelid);
            readBuf.readUInt32(out weapon);
            readBuf.readInt32(out icon);
            readBuf.readInt32(out dir);
        }

        public uint id;
        public int posx;
        public int posy;
        public int modelid;
        public uint weapon;
        public int icon;
        public int dir;
    }// end
    public class MsgData_stCreatureData : MsgData
    {
        public MsgData_stCreatureData()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            // Eighteen 32-bit fields that mix unsigned and signed reads. Each read call must match
            // its field's type, because an out argument must have exactly the parameter's type.
            // Changing a field's type therefore means changing its read call too.
            readBuf.readUInt32(out level);
            readBuf.readUInt32(out hp);
            readBuf.readUInt32(out mp);
            readBuf.readUInt32(out maxhp);
            readBuf.readUInt32(out maxmp);
            readBuf.readInt32(out attack);
            readBuf.readInt32(out sattack);
            readBuf.readInt32(out defence);
            readBuf.readInt32(out hitrate);
            readBuf.readInt32(out vitalrate);
            readBuf.readInt32(out dogerate);
            readBuf.readInt32(out ductility);
            readBuf.readInt32(out dogevital);
            readBuf.readUInt32(out movespeed);
            readBuf.readInt32(out attackspeed);
            readBuf.readInt32(out hp_recover);
            readBuf.readInt32(out mp_recover);
            readBuf.readUInt32(out lifestate);
        }

        public uint level;
        public uint hp;
        public uint mp;
        public uint maxhp;
        public uint maxmp;
        public int attack;
        public int sattack;
        public int defence;
        public int hitrate;
        public int vitalrate;
        public int dogerate;
        public int ductility;
        public int dogevital;
        public uint movespeed;
        public int attackspeed;
        public int hp_recover;
        public int mp_recover;
        public uint lifestate;
    }// end
    public class MsgData_stAdvCreatureData : MsgData
    {
        public MsgData_stAdvCreatureData()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            // Five unsigned 32-bit attributes, read in declaration order.
            readBuf.readUInt32(out strength);
            readBuf.readUInt32(out intellect);
            readBuf.readUInt32(out agile);
            readBuf.readUInt32(out physical);
            readBuf.readUInt32(out spirit);
        }

        public uint strength;
        public uint intellect;
        public uint agile;
        public uint physical;
        public uint spirit;
    }// end
    public class MsgData_stActorDBPartData : MsgData
    {
        public MsgData_stActorDBPartData()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            // A run of 36 32-bit fields. The five reserved ints are still read, so that
            // heropoints, which follows them, lands at the right position.
            readBuf.readUInt32(out sex);
            readBuf.readUInt32(out job);
            readBuf.readUInt32(out exp);
            readBuf.readUInt32(out gongchengpoint);
            readBuf.readUInt32(out petbattleidx);
            readBuf.readUInt32(out stopfreetimes);
            readBuf.readUInt32(out yuanbao);
            readBuf.readUInt32(out gold);
            readBuf.readUInt32(out huoli);
            readBuf.readUInt32(out xiyubi);
            readBuf.readUInt32(out gongchengbi);
            readBuf.readUInt32(out physical);
            readBuf.readUInt32(out guildid);
            readBuf.readUInt32(out rechargeyuanbao);
            // In this block viplevel, skyFame, skyTopRank, the reserved fields and heropoints are
            // the signed reads. All the others are unsigned.
            readBuf.readInt32(out viplevel);
            readBuf.readUInt32(out firstrechargecount);
            readBuf.readUInt32(out totalchargecount);
            readBuf.readUInt32(out activity);
            readBuf.readUInt32(out power);
            readBuf.readUInt32(out flag);
            readBuf.readUInt32(out firstlogintime);
            readBuf.readUInt32(out attackpower);
            readBuf.readUInt32(out caughtExpireTime);
            readBuf.readInt32(out skyFame);
            readBuf.readInt32(out skyTopRank);
            readBuf.readUInt32(out medal);
            readBuf.readUInt32(out campid);
            readBuf.readUInt32(out campcdendtime);
            readBuf.readUInt32(out xuezhanbi);
            readBuf.readUInt32(out toppower);
            readBuf.readInt32(out reserved1);
            readBuf.readInt32(out reserved2);
            readBuf.readInt32(out reserved3);
            readBuf.readInt32(out reserved4);
            readBuf.readInt32(out reserved5);
            readBuf.readInt32(out heropoints);
        }

        public uint sex;
        public uint job;
        public uint exp;
        public uint gongchengpoint;
        public uint petbattleidx;
        public uint stopfreetimes;
        public uint yuanbao;
        public uint gold;
        public uint huoli;
        public uint xiyubi;
        public uint gongchengbi;
        public uint physical;
        public uint guildid;
        public uint rechargeyuanbao;
        public int viplevel;
        public uint firstrechargecount;
        public uint totalchargecount;
        public uint activity;
        public uint power;
        public uint flag;
        public uint firstlogintime;
        public uint attackpower;
        public uint caughtExpireTime;
        public int skyFame;
        public int skyTopRank;
        public uint medal;
        public uint campid;
        public uint campcdendtime;
        public uint xuezhanbi;
        public uint toppower;
        public int reserved1;
        public int reserved2;
        public int reserved3;
        public int reserved4;
        public int reserved5;
        public int heropoints;
    }// end
    public class MsgData_stActorTailData : MsgData
    {
        public MsgData_stActorTailData()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            // Four signed 32-bit ints that close out the actor's fixed data blocks.
            readBuf.readInt32(out resUpLimit);
            readBuf.readInt32(out camplevel);
            readBuf.readInt32(out envoy);
            readBuf.readInt32(out line);
        }

        public int resUpLimit;
        public int camplevel;
        public int envoy;
        public int line;
    }// end
    public class MsgData_TeamItem : MsgData
    {
        public MsgData_TeamItem()
        {
        }
        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }

        /// <summary>
        /// Writes pos1, pos2, pos3 and power. The unpack below reads the same four fields in the
        /// same order, so a packed entry decodes back to equal values.
        /// </summary>
        public override byte[] pack(NetWriteBuf buf)
        {
            buf.writeInt32(pos1);
            buf.writeInt32(pos2);
            buf.writeInt32(pos3);
            buf.writeInt32(power);
            return buf.getBuf();
        }

        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readInt32(out pos1);
            readBuf.readInt32(out pos2);
            readBuf.readInt32(out pos3);
            readBuf.readInt32(out power);
        }

        public int pos1;
        public int pos2;
        public int pos3;
        public int power;
    }// end
    public class MsgData_sCreateMainActor : MsgData
    {
        public MsgData_sCreateMainActor()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            // The header comes first: a 64-bit handle, 16-bit map and scene ids, and a one-byte
            // first-login flag.
            readBuf.readUInt64(out handle);
            readBuf.readUInt16(out mapid);
            readBuf.readUInt16(out sceneid);
            readBuf.readUInt8(out isfirstlogin);
            // Each block below reads from the same reader and starts where the previous block
            // stopped, so the order of these calls is the wire order.
            entity_data = new MsgData_stEntityData();
            entity_data.unpack(readBuf);
            creature_data = new MsgData_stCreatureData();
            creature_data.unpack(readBuf);
            adv_creature_data = new MsgData_stAdvCreatureData();
            adv_creature_data.unpack(readBuf);
            actor_db_data = new MsgData_stActorDBPartData();
            actor_db_data.unpack(readBuf);
            actor_tail_data = new MsgData_stActorTailData();
            actor_tail_data.unpack(readBuf);
            // After the five blocks come the display name, the 32-bit guild timer and the team
            // count.
            readBuf.readString(out showname);
            readBuf.readUInt32(out leftGuildTime);
            // cnt is a byte, so there are at most 255 teams. With a cnt of 2 the loop reads eight
            // ints, four per team, and a cnt of 0 leaves teams empty.
            readBuf.readUInt8(out cnt);
            teams = new System.Collections.Generic.List<MsgData_TeamItem>();
            for (int i = 0; i < cnt; ++i)
            {
                MsgData_TeamItem data = new MsgData_TeamItem();
                data.unpack(readBuf);
                teams.Add(data);
            }
        }

        public ulong handle;
        public ushort mapid;
        public ushort sceneid;
        public byte isfirstlogin;
        /// <summary>
        /// These nested blocks stay null until unpack has run, because the constructor does not
        /// create them.
        /// </summary>
        public MsgData_stEntityData entity_data;
        public MsgData_stCreatureData creature_data;
        public MsgData_stAdvCreatureData adv_creature_data;
        public MsgData_stActorDBPartData actor_db_data;
        public MsgData_stActorTailData actor_tail_data;
        public string showname;
        public uint leftGuildTime;
        /// <summary>
        /// After unpack, cnt equals teams.Count, because the loop adds exactly cnt entries.
        /// </summary>
        public byte cnt;
        public System.Collections.Generic.List<MsgData_TeamItem> teams;
    }// end
    public class MsgData_sMainactorPropertyChange : MsgData
    {
        public MsgData_sMainactorPropertyChange()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            // The whole payload is a property set. NetPropSet does all the decoding, reading from
            // this same reader.
            props = new NetPropSet();
            props.unpack(readBuf);
        }

        public NetPropSet props;
    }// end
    public class MsgData_sTiliRecoveryTime : MsgData
    {
        public MsgData_sTiliRecoveryTime()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            // Two signed 32-bit values, single first and total second. The Huoli message below
            // uses the identical layout.
            readBuf.readInt32(out singlelefttime);
            readBuf.readInt32(out totallefttime);
        }

        public int singlelefttime;
        public int totallefttime;
    }// end
    public class MsgData_sHuoliRecoveryTime : MsgData
    {
        public MsgData_sHuoliRecoveryTime()
        {
        }
        public override void unpack(byte[] bytes, int index, int len)
        {
            NetReadBuf readBuf = new NetReadBuf(bytes, index, len);
            unpack(readBuf);
        }
        public override void unpack(NetReadBuf readBuf)
        {
            readBuf.readInt32(out singlelefttime);
            readBuf.readInt32(out totallefttime);
        }

        public int singlelefttime;
        public int totallefttime;
    }// end
    public class MsgData_cHeartbeat : MsgData
    {
        public MsgData_cHeartbeat()
        {
        }
        public override byte[] pack()
        {
            NetWriteBuf buf = new NetWriteBuf();
            return pack(buf);
        }

        /// <summary>
        /// Writes no fields and returns the buffer's bytes as they are, so a heartbeat built with
        /// the parameterless pack has an empty body.
        /// </summary>
        public override byte[] pack(NetWriteBuf buf)
        {
            return buf.getBuf();
        }
    }// end
}// namespace
