/*
 * Holds one stage's pass record from the server: stars, challenge counts, resets, score and box
 * state. Setting Grade stores the objective value and recomputes starCount through
 * MainRole.getFubenCompleteCnt, so the two match unless starCount is assigned afterwards.
 */
using UnityEngine;
using Configs;
namespace RENNOTIA
{
    /// <summary>
    /// 存储服务器传过来的单个战役已通过数据
    /// </summary>
    public class PassData
    {
        private int mapID;

        /// <summary>
        /// 通关星级数量
        /// </summary>
        public int starCount = 0;

        /// <summary>
        /// 已经挑战次数
        /// </summary>
        public int times = 0;

        /// <summary>
        /// 总挑战次数
        /// </summary>
        public int totalTimes = 0;

        /// <summary>
        /// 已重置挑战次数
        /// </summary>
        public int resettimes;

        /// <summary>
        /// Raw objective value; DialogStageDetail tests each objective against it through
        /// MainRole.isCompleteTarget.
        /// </summary>
        private byte grade = 0;
        /// <summary>
        /// 通过时达成的通关条件(例:1/2/4)。
        /// </summary>
        public byte Grade
        {
            // Assigning Grade replaces any starCount set earlier with the count derived from the
            // new value.
            set
            {
                grade = value;
                starCount = MainRole.getFubenCompleteCnt(value);
            }

            get
            {
                return grade;
            }


        }

        /// <summary>
        /// 服务器上的积分
        /// </summary>
        public int score = 0;

        public bool bBoxGet = false;

        public int MapID
        {
            set
            {
                mapID = value;
            }
            get
            {
                return mapID;
            }
        }
    }
}
