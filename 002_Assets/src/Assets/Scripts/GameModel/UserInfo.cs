/*
 * Holds, as one shared instance, the account id, server id, uuid and zone id, plus two strings
 * with preset values.
 */
using System;
using proto;
using UnityEngine;

public class UserInfo : mySingleton<UserInfo>
{
    public string accid;
    public int server_id;
	public string uuid;
	public int zoneId;
	public String timestamp = "123456";
	public String safecode = "SAFE_CODE_PLACEHOLDER";
}
