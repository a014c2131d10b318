/*
 * Data shapes for server error entries: an array wrapper plus id-to-description records.
 */
using System;

#region Config
public class ServerErrorJSON
{
	public ServerErrorConfig[] errors;
}

[Serializable()]
public class ServerErrorConfig
{
	public int id;

	public string desc;
}
#endregion
