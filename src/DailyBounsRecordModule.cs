/*
 * Calls DailyBounsData.RecordLeveTime when the app is paused (not on resume) and when it quits.
 */
using UnityEngine;
using strange.extensions.command.impl;
using Game;
using ZenmeNia;

public class DailyBounsRecordModule : TallenorModuleBase
{

		private void OnApplicationPause(bool paused)
		{
				if (paused)
				{
						DailyBounsData.Instance.RecordLeveTime();
				}
		}

		private void OnApplicationQuit()
		{
				DailyBounsData.Instance.RecordLeveTime();
		}
}
