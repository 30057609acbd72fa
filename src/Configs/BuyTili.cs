/*
 * Holds one row of prices paid in yuanbao, as the field comments describe. These cover resets of
 * several activities, stamina and vigour purchases with the amounts granted, shop refreshes and
 * extra boss attempts. Four goldscale/addgold pairs cover buying gold. CopyData copies every int
 * field into a new instance, giving a copy that can be changed without affecting this row.
 */
using System;

namespace Configs{

    /// <summary>
    /// Marked serializable so formatters honouring the attribute can persist its public fields.
    /// </summary>
    [Serializable]
    public class BuyTili{
        /// <summary>任务id</summary>
        public int id;
        /// <summary>重置元素副本消耗元宝</summary>
        public int resetElleFuben_yuanbao;
        /// <summary>补充的体力</summary>
        public int addtili;
        /// <summary>补充体力消耗元宝</summary>
        public int addtili_yuanbao;
        /// <summary>补充的活力</summary>
        public int addhuoli;
        /// <summary>补充活力消耗元宝</summary>
        public int addhuoli_yuanbao;
        /// <summary>补充的按元宝购买金币获得</summary>
        public int addgold_yuanbao;
        /// <summary>比例</summary>
        public int goldscale_0;
        /// <summary>数量</summary>
        public int addgold_0;
        /// <summary>比例</summary>
        public int goldscale_1;
        /// <summary>数量</summary>
        public int addgold_1;
        /// <summary>比例</summary>
        public int goldscale_2;
        /// <summary>数量</summary>
        public int addgold_2;
        /// <summary>比例</summary>
        public int goldscale_3;
        /// <summary>数量</summary>
        public int addgold_3;
        /// <summary>重置竞技场消耗元宝</summary>
        public int resetJingJiChang_yuanbao;
        /// <summary>重置征战之仙森返回的元宝</summary>
        public int resetZhengZhanZianXia_yuanbao;
        /// <summary>重置候选人消耗元宝</summary>
        public int resetDianJiangTai_yuanbao;
        /// <summary>刷新商店消耗元宝</summary>
        public int ShopRefresh;
        /// <summary>重置南蛮系数消耗元宝</summary>
        public int resetNanManRuQin_yuanbao;
        /// <summary>重置征战之仙林次数消耗元宝</summary>
        public int resetZhengZhanTianXia_yuanbao;
        /// <summary>世界领主挑战次数不足可用元宝购买</summary>
        public int worldbossbuy_yuanbao;
        /// <summary>刷新神兽店消耗元宝</summary>
        public int ShenShouDian_yuanbao;
        /// <summary>浅拷贝</summary>
        public BuyTili CopyData()
        {
            // Each field is assigned explicitly; a field added to the class and not listed here
            // will be zero in the copy.
            BuyTili copy = new BuyTili();
            copy.id = this.id;
            copy.resetElleFuben_yuanbao = this.resetElleFuben_yuanbao;
            copy.addtili = this.addtili;
            copy.addtili_yuanbao = this.addtili_yuanbao;
            copy.addhuoli = this.addhuoli;
            copy.addhuoli_yuanbao = this.addhuoli_yuanbao;
            copy.addgold_yuanbao = this.addgold_yuanbao;
            // The four goldscale_N/addgold_N pairs are copied with the same suffix on both sides,
            // so each ratio stays with its own amount.
            copy.goldscale_0 = this.goldscale_0;
            copy.addgold_0 = this.addgold_0;
            copy.goldscale_1 = this.goldscale_1;
            copy.addgold_1 = this.addgold_1;
            copy.goldscale_2 = this.goldscale_2;
            copy.addgold_2 = this.addgold_2;
            copy.goldscale_3 = this.goldscale_3;
            copy.addgold_3 = this.addgold_3;
            // resetZhengZhanZianXia_yuanbao and resetZhengZhanTianXia_yuanbao differ by one letter
            // but are separate fields, each copied to itself.
            copy.resetJingJiChang_yuanbao = this.resetJingJiChang_yuanbao;
            copy.resetZhengZhanZianXia_yuanbao = this.resetZhengZhanZianXia_yuanbao;
            copy.resetDianJiangTai_yuanbao = this.resetDianJiangTai_yuanbao;
            copy.ShopRefresh = this.ShopRefresh;
            copy.resetNanManRuQin_yuanbao = this.resetNanManRuQin_yuanbao;
            copy.resetZhengZhanTianXia_yuanbao = this.resetZhengZhanTianXia_yuanbao;
            copy.worldbossbuy_yuanbao = this.worldbossbuy_yuanbao;
            copy.ShenShouDian_yuanbao = this.ShenShouDian_yuanbao;
             // All fields are ints, so the returned object shares no state with this one.
             return copy;
        }

    }
}
