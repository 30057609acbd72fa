/*
 * Holds one creature display record: model path, scale factors, icon, action and effect names, int
 * sound fields, timings and sbyte behavior flags. CopyData builds a separate record with the same
 * values, so a caller can change the copy without touching the source record.
 */
using System;
namespace Configs {
    /// <summary>
    /// The Serializable attribute lets serializers that honour it, such as Unity's or
    /// BinaryFormatter, read and write these public fields as one record.
    /// </summary>
    [System.Serializable]
    public class CreatureDisplayDesc {
		public int ID;                                			    //ID
		public string name;                                         //名称
		public string modelPath;    							    //模型文件
		public float sacle;    									    //缩放系数
		public string headIcon;    								    //头像
		public string nearAction;    							    //靠近动作
		public string enterAction;    							    //进入场景播放动作
		public string enterEfx;    								    //进入场景特效
		public string idleEfx;    								    //待机特效
		public string dieEfx;    								    //死亡特效
		public string FloatingAction;    						    //飘浮动作
		public int behitSound;    								    //受击声音
		public int behitVoice;    								    //受击音效
		public int idleVoice;    								    //待机音效
		public int dieVoice;    								    //死亡音效
		public float corpseKeepTime;    						    //尸体保留时间
		public float enterImmuneKeepTime;    					    //出生无敌时间
																    //看受击角色行为defindID 0:npc不能行动 1:看施加者 2:不检查
		public sbyte chIsBehitNotLookAtTarget;
																    //看攻击者爱你行为defindID 0:返回生成点 1:看去目标 2:待机
		public sbyte chIsAttackNotLookAtTarget;
		public sbyte IsStaticMonster;							    //是否静态士兵0：动态，1：静态
		public sbyte DieBroken;									    //消失机制0：渐隐，1：向上飘散
		public int skill1Voice;    								    //技能1音效
		public int skill2Voice;                                     //技能2音效
		public float UISacle;                                        //UI上的缩放系数
                /// <summary>
                /// Sets nothing, so a new record starts with null strings and zero numbers and
                /// flags until a loader or CopyData fills them.
                /// </summary>
                public CreatureDisplayDesc() {
                }
        /** 从样例拷贝此记录内容 */
        public CreatureDisplayDesc CopyData() {
            // Copies each field by plain assignment. The strings end up shared with the source,
            // but strings are immutable, so later edits to either record stay separate. A field
            // added to the class must also get a line here, or its copies keep the default value.
            CreatureDisplayDesc res = new CreatureDisplayDesc();
            res.ID = this.ID;
            res.name = this.name;
            res.modelPath = this.modelPath;
            res.sacle = this.sacle;
            res.headIcon = this.headIcon;
            res.nearAction = this.nearAction;
            res.enterAction = this.enterAction;
            res.enterEfx = this.enterEfx;
            res.idleEfx = this.idleEfx;
            res.dieEfx = this.dieEfx;
            res.FloatingAction = this.FloatingAction;
            res.behitSound = this.behitSound;
            res.behitVoice = this.behitVoice;
            res.idleVoice = this.idleVoice;
            res.dieVoice = this.dieVoice;
            res.corpseKeepTime = this.corpseKeepTime;
            res.enterImmuneKeepTime = this.enterImmuneKeepTime;
            res.chIsBehitNotLookAtTarget = this.chIsBehitNotLookAtTarget;
            res.chIsAttackNotLookAtTarget = this.chIsAttackNotLookAtTarget;
            res.IsStaticMonster = this.IsStaticMonster;
            res.DieBroken = this.DieBroken;
            res.skill1Voice = this.skill1Voice;
            res.skill2Voice = this.skill2Voice;
            res.UISacle = this.UISacle;
            return res;
        }
    }
}
