namespace RENNOTIA
{
    /// <summary>
    /// The role's currencies under the ids of its properties (NetPropSet.PropId): an exchange
    /// item's smallCategory names the property that it adds to.
    /// </summary>
    public enum Role
    {
        yuanBao = NetPropSet.PropId.yuanbao,
        money = NetPropSet.PropId.money,
        xiyubi = NetPropSet.PropId.xiyubi,
        gongchengbi = NetPropSet.PropId.gongchengbi,
        xuezhanbi = NetPropSet.PropId.xuezhanbi,
        gongxun = NetPropSet.PropId.gongxun,
        juntuanbi = NetPropSet.PropId.juntuanbi,
        skyLadderFame = NetPropSet.PropId.skyladderFame,
    }
}
