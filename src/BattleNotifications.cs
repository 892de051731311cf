/*
 * Holds notification name strings for the battle, map and elite views. Senders and listeners match
 * on the string value, not on the constant name.
 */
using UnityEngine;

public sealed class BattleNotifications
{
	public const string UPDATE_CHALLENGE_BOSS_TIMES = "UpdateChallengeBossTimes";
	public const string SHOW_CHAT_VIEW = "ShowChatView";
	public const string HIDE_CHAT_VIEW = "HideChatView";
	public const string CHALLENGE_BOSS = "ChallengeBoss";
	public const string UPDATE_MAP_LIST = "UpdateMapList";
	public const string START_BATTLE = "StartBattle";
	public const string SHOW_MAP = "ShowMap";
	public const string HIDE_MAP = "HideMap";
	public const string SHOW_ELIETE_VIEW = "ShowEliteViw";
	public const string HIDE_ELIETE_VIEW = "HideEliteView";
	public const string UPDATE_ELITE_FIGHT_TIMES = "UpdateEliteFightTimes";
}
