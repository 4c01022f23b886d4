/*
 * Serializable record of the server XP and the unsynced data, saved together.
 */
using System;

[Serializable]
public class UnsyncedDataClass
{
	public int ServerXP;
	public GameConfig.UnsyncedServerData UnsyncedData;
}
