/*
 * Plain data holder for one game role's id, name, career, race, level and server; it has no
 * behaviour.
 */
using UnityEngine;

public class DARole  {

	/**
	 * 角色Id
	 */
	public DARole(string roleId, string gameServer) {
		// The other properties stay null, or 0 for level, until assigned.
		this.roleId = roleId;
		this.gameServer = gameServer;
	}
	/**
	 * 角色Id
	 */
	public string roleId{ set; get;}
	/**
	 *角色名 
	 */
	public string roleName  { set; get;}
	/**
	 * 角色职业，剑客，法师，无职业等等
	 */
	public string roleCareer { set; get;}
	/**
	 * 角色种族，半神，恶魔，无种族等等
	 */
	public string roleRace { set; get;}
	/**
	 * 角色等级
	 */
	public int roleLevel{ set; get;}
	/**
	 * 服务器Id	
	 */
	public string gameServer{ set; get;}
}
