using System.Collections;
using strange.extensions.command.impl;
using UnityEngine;
using ZenmeNia;

/// <summary>
/// Pays for a gold buy: takes the price from the gold, and releases the item's lock once the gold
/// has flown to it.
/// </summary>
public class GoldBuyCommand : Command
{
	private const float GoldMoveTime = 0.5f;

	[Inject]
	public GameButtonStateControl button { get; set; }

	[Inject]
	public ReleaseGoldLockSignal releaseGoldLockSignal { get; set; }

	public override void Execute()
	{
		CharacterProfileData.Instance.GoldNum -= button.GetPrice();
		TallenorMainController.Instance.StartCoroutine(Release());
	}

	private IEnumerator Release()
	{
		yield return new WaitForSeconds(GoldMoveTime);
		releaseGoldLockSignal.Dispatch();
	}
}
