/// <summary>
/// Contract for reporting game events: init, login, role creation, role and VIP levels, recharge
/// success or cancel, and a Google Play ID.
/// </summary>
public interface IEventAnalyser
{
    void Init();

    void Login(string roleId);

    void CreateRole(string roleId);

    void RoleLevel(int level);

    void RechargeSuccess(float money, int yuanbao);

    void RechargeCancel(float money);

    void VipLevel(int level);

    void GooglePlayID(string id);
}
