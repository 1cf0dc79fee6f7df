/*
 * Serializable player progress: game mode, location and score, with current, ended and maximum
 * levels both as single values and as per-index arrays.
 */
using System;

[Serializable]
public struct PlayerData
{
	public int GAMEMODE;

    public int LevelCurrent;

	public int[] LevelsCurrent;

    public int[] LevelsEnded;

	public int[] LevelsMax;

	public int Location;

    public int LevelEnded;

    public int LevelMax;

    public int Score;
}
