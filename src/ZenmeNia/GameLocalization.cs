/*
 * Texts come from one fixed English table built once. Get returns the key itself for any key not
 * in the table, so a missing text shows its key instead of throwing.
 */
using System.Collections.Generic;

namespace ZenmeNia
{
	/// <summary>
	/// The game's texts by key; a key with no text shows as itself.
	/// </summary>
	public static class GameLocalization
	{
		private static readonly Dictionary<string, string> s_Texts = new Dictionary<string, string>
		{
			{ "txt_dailybonus_cometomorrow", "Come back tomorrow for your next gift!" },
			{ "txt_dailybonus_pickgift", "Pick a gift!" },
			{ "txt_dailybonus_pickanothergift", "Pick another gift!" },
			{ "txt_dialybonus_chooseanothergift", "Choose another gift!" },
			{ "txt_dailybonus_day", "Day {0}" },
			{ "txt_win", "You win!" },
			{ "txt_contest_popup", "You are the star of the show!" },
			{ "txt_tryagain", "Try again" },
			{ "txt_contest_failed", "So close! Try again to win the crown." },
		};

		public static string Get(string key)
		{
			string text;
			// A null key still throws, because Dictionary rejects null keys.
			return s_Texts.TryGetValue(key, out text) ? text : key;
		}
	}
}
