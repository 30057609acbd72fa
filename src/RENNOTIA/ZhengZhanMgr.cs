/*
 * Lazily created singleton that keeps the latest trial-activity data message from the server and
 * reports changes in its four participation counters to analytics. RegisterNetMsg binds onGetData
 * on the shared instance. Each incoming message is first compared with the stored one by DataEvent
 * and then replaces it.
 */
using System.Collections.Generic;

namespace RENNOTIA
{
    public class ZhengZhanMgr
    {
        private static ZhengZhanMgr mInstance;

        public MsgData_sZhengzhantianxiaData m_ZhengZhanData;
        public MsgData_sZhengzhantianxiaChallengeResult m_ChallengeResult;

        public ZhengZhanMgr() { }

        public static ZhengZhanMgr Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new ZhengZhanMgr();
                }

                return mInstance;
            }
        }

        public void RegisterNetMsg()
        {
            // The handler is bound through Instance, so incoming messages update the singleton
            // even when this method is called on another object.
            CoreEntry.gEventMgr.AddListener(GameEvent.GE_MSG_ZHENGZHANTIANXIA_DATA, Instance.onGetData);
        }

        public void onGetData(GameEvent ge, EventParameter parameter)
        {
            DataEvent(parameter);
            m_ZhengZhanData = parameter.msgParameter as MsgData_sZhengzhantianxiaData;
        }

        private void DataEvent(EventParameter parameter)
        {
            MsgData_sZhengzhantianxiaData data = parameter.msgParameter as MsgData_sZhengzhantianxiaData;
            // The first message finds no stored data, so it is only stored and not logged.
            if (this.m_ZhengZhanData == null)
            {
                return;
            }
            // A change in any one of the four counters sends a single event carrying all four new
            // values and the server time.
            if (this.m_ZhengZhanData.gongchenglueditimes != data.gongchenglueditimes
                || this.m_ZhengZhanData.taofaqunxiongtimes != data.taofaqunxiongtimes
                || this.m_ZhengZhanData.yuanzhengliaodongtimes != data.yuanzhengliaodongtimes
                || this.m_ZhengZhanData.jiguanmizhentimes != data.jiguanmizhentimes)
            {
                Dictionary<string, string> eventparam = new Dictionary<string, string>();
                eventparam["actorId"] = MainRole.Instance.actorid.ToString();
                eventparam["活动1参加次数"] = data.gongchenglueditimes.ToString();
                eventparam["活动2参加次数"] = data.taofaqunxiongtimes.ToString();
                eventparam["活动3参加次数"] = data.yuanzhengliaodongtimes.ToString();
                eventparam["活动4参加次数"] = data.jiguanmizhentimes.ToString();
                eventparam["更改时间"] = MainRole.Instance.GetServerCurTime().ToString("yyyy-MM-dd HH:mm:ss");
                DataAnalyser.instance.OnEvent("英雄试炼参加次数", eventparam);
            }
        }
    }
}
