using UnityEngine;

namespace RENNOTIA {
/// <summary>
/// Fixed length limits. These are const, so other assemblies bake the values in and must be rebuilt
/// after a change.
/// </summary>
public class gameMacros
{
	/// <summary>
	///极限技能名称长度
	/// </summary>
	public const int RES_SKILL_NAME_LEN  =32;
	/// <summary>
	///极限技能介绍长度
	/// </summary>
	public const int RES_SKILL_INTRODUCE_LEN  =128;
	/// <summary>
	///极限技能资源路径长度
	/// </summary>
	public const int RES_PATH_LEN  =256;
	/// <summary>
	/// Declares that specifies the special skill etc.
	/// </summary>
	public const int MAX_SPECIAL_SKILL_NUM  =5;
	/// <summary>
	///武将创名长度
	/// </summary>
	public const int RES_CREATE_NAME_LEN  =64;
	/// <summary>
	///连续技能长度
	/// </summary>
	public const int MAX_SKILL_COMBO_KEY_NUM  =5;
	
}
}
