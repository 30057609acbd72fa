/*
 * Holds one card's data: skill ID, level, resource ID, name, server ID and icon, each behind a
 * plain get/set property. initTestData fills the skill ID, name and icon from the JingNang config
 * record with the given id. In this class clone returns null and CopyTo leaves the target
 * unchanged; both are virtual.
 */
using UnityEngine;
using Configs;
/// <summary>
///     锦囊内容
/// </summary>
namespace RENNOTIA
{
    public class JinNangData
    {
        protected int m_resId;
        /** 唯一ID */
        protected int serverID;
        protected string m_name; //名字
        protected int m_skillID; ///技能ID
        protected int m_level; ///技能覆盖 强度
        protected uint exp;
        protected Card mCardRecord;
        private string m_icon;


        public int SkillID
        {
            set
            {
                m_skillID = value;
            }
            get
            {
                return m_skillID;
            }
        }

        public int Level
        {
            set
            {
                m_level = value;
            }
            get
            {
                return m_level;
            }
        }

        public int ResId
        {
            set
            {
                m_resId = value;
            }
            get
            {
                return m_resId;
            }
        }

        public string Name
        {
            set
            {
                m_name = value;
            }
            get
            {
                return m_name;
            }
        }

        public int ServerID
        {
            set
            {
                serverID = value;
            }
            get
            {
                return serverID;
            }
        }

        public virtual JinNangData clone()
        {
            return null;
        }

        public virtual void CopyTo( JinNangData targetObj )
        {
        }


        /// <summary>
        /// JinNangCard uses this as the sprite name of its icon.
        /// </summary>
        public string Icon
        {
            set
            {
                m_icon = value;
            }
            get
            {
                return m_icon;
            }
        }



        public void initTestData( int id )
        {
            // Only the skill ID, name and icon are copied; resource ID, server ID and level keep
            // their current values.
            Configs.JingNang jinnang = Configs.CsvLoader.GetRecordJingNang( id );
            m_skillID = jinnang.skillId;
            m_name = jinnang.name;
            m_icon = jinnang.icon;
        }
    }
}
