/*
 * Global sound and music switches, both on by default.
 */
using System;
using UnityEngine;

[Serializable]
public class GameSetting
{
	[NonSerialized] public static bool bSoundOn = true;
	[NonSerialized] public static bool bMusicOn = true;
}
