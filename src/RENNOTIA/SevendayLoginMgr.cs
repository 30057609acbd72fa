/*
 * Holds the seven-day login data received from the network and answers claim-state questions from
 * it. The list message replaces mData as a whole. A successful prize message sets one bit in
 * mData.state, so state is a bitmask where bit day-1 means that day was claimed. The singleton is
 * created on first access, and its handlers run only after RegisterNetMsg has subscribed them.
 */
using UnityEngine;
using RENNOTIA;
using Configs;
namespace RENNOTIA
{
    public class SevendayLoginMgr
    {
        public MsgData_sSevendayLoginList mData;
        static SevendayLoginMgr sInstance = null;

        public static SevendayLoginMgr Instance
        {
            get
            {
                if(sInstance == null)
                {
                    sInstance = new SevendayLoginMgr();
                }
                return sInstance;
            }
        }

        public static int StaticHintMainUI()
        {
            return Instance.HintMainUI();
        }

        /// <summary>
        /// Scans days 1 to 7 and decides on the first unclaimed day. It returns 2 if that day is
        /// within logindays and 3 if it is not yet reached. It returns 1 when all seven are
        /// claimed, and 3 when no data has arrived. Example: logindays 2 and state 1 leave day 2
        /// unclaimed but reached, so the result is 2.
        /// </summary>
        public int HintMainUI()
        {
                int result = 3;
                if (mData == null)
                {
                    return result;
                }
                for (int i = 1; i <= 7; i++)
                {
                    if (!GetLoginAward(i) && i <= mData.logindays)
                    {

                        result = 2;
                        return result;
                    }
                    else if (!GetLoginAward(i) && i > mData.logindays)
                    {
                        result = 3;
                        return result;
                    }
                }
                result = 1;
                return result;
        }
        //判断领取状态
        public bool GetLoginAward(int day)
        {
            if (mData == null)
            { 
            
            return false;
            }

            // Example: state 5 (binary 101) and day 3 shift to 1, giving true. Day 2 gives 0, so
            // false. With no data every day reads as unclaimed.
            return ((mData.state >> (day - 1)) & 1) > 0;
        }

        public void RegisterNetMsg()
        {
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SEVENDAY_LOGIN_LIST, GE_MSG_SEVENDAY_LOGIN_LIST);
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_SEVENDAY_LOGIN_PRIZE, GE_MSG_SEVENDAY_LOGIN_PRIZE);
        }

        public void unRegisterMsg()
        {
        }

        /// <summary>
        /// Maps 1 to 7 to Chinese numerals for the day labels. Any other value falls back to the
        /// numeral for one.
        /// </summary>
        public string GetCh(int day)
        {
            switch(day)
            {
                case 1:
                    return "一";
                case 2:
                    return "二";
                case 3:
                    return "三";
                case 4:
                    return "四";
                case 5:
                    return "五";
                case 6:
                    return "六";
                case 7:
                    return "七";
                default:
                    return "一";
            }
        }
        public void GE_MSG_SEVENDAY_LOGIN_LIST(GameEvent ge, EventParameter param)
        {
            mData = param.msgParameter as MsgData_sSevendayLoginList;
        }

        public void GE_MSG_SEVENDAY_LOGIN_PRIZE(GameEvent ge, EventParameter param)
        {
            MsgData_sSevendayLoginPrize result = param.msgParameter as MsgData_sSevendayLoginPrize;

            // A non-zero result leaves state unchanged. Example: days 3 ORs in 4 (1 << 2), marking
            // day 3 claimed.
            if (result.result == 0)
            {
                if (mData != null)
                {
                    mData.state = mData.state | (1 << (result.days - 1));
                }
            }
        }
    }
}
