/*
 * Spawns a coin burst that credits the whole amount to the profile at once, then flies each coin
 * object to a target. The total is split into per-coin amounts kept in a FIFO queue. Each finished
 * tween dispatches GoldUpdateSignal with the next amount, and the last coin passes true. The
 * object then destroys itself.
 */
using UnityEngine;
using System.Collections;
using strange.extensions.mediation.impl;
using System.Collections.Generic;
using System;
using Game;
using TabTale;
using ZenmeNia;

public class DailyRewardCoinView : GameView {
    [SerializeField]
    private GameObject[] Allcoins;
    private Transform moveTarget;
    private int CoinNum;
    private int coinRemainNum;

    private Queue coinNumQueue;
		

		[Inject]
		public GoldUpdateSignal mGoldUpdateSignal { get; set; }

    public void InitUi(Transform target, int coinNum)
    {
        moveTarget = target;
        CoinNum = coinNum;
        coinRemainNum = coinNum;
				// Gold is credited here before any animation runs; the tween callbacks only report
				// amounts through the signal.
				CharacterProfileData.Instance.GoldNum += coinNum;
        StartCoroutine(moveToTarget());
    }

    IEnumerator moveToTarget()
    {
        // With no target, no amounts are dispatched and the object is not destroyed, although the
        // gold was already added.
        if (moveTarget == null)
        {
            yield break;
        }

		TallenorAudio.PlaySound(TallenorAudioID.Coins_Bling, false);
        int coinCount = Allcoins.Length;
        int randomNum = 0;
        if (coinNumQueue == null)
        {
            coinNumQueue = new Queue();
        }
        for (int i = 0; i < coinCount; i++)
        {
            // Null entries are skipped entirely, with no amount and no delay.
            if (Allcoins[i] != null)
            {

                if (i != coinCount - 1)//the last one just give the remain value.
                {
					// Integer Random.Range excludes the max. With 250 coins over 5 objects, each
					// of the first four gets 5 to 49, so the last gets at least 54. If the
					// quotient is below 5, min equals max and that quotient is returned.
					randomNum = UnityEngine.Random.Range(Mathf.Min(5, CoinNum / coinCount), CoinNum / coinCount);
                    coinRemainNum -= randomNum;
                }
                else
                {
                    randomNum = coinRemainNum;
                }

                coinNumQueue.Enqueue(randomNum);
                if (i != coinCount - 1)
                {
                    LeanTween.move(Allcoins[i], moveTarget.position, 0.3f).onComplete = () =>
                    {
                        // All tweens last 0.3 s and start 0.1 s apart, so they finish in start
                        // order and each dequeue matches its own enqueue.
                        mGoldUpdateSignal.Dispatch((int)coinNumQueue.Dequeue(), false);
                    };
                }
                else
                {
                    LeanTween.move(Allcoins[i], moveTarget.position, 0.3f).onComplete = () =>
                    {
                        mGoldUpdateSignal.Dispatch((int)coinNumQueue.Dequeue(), true);
                    };
                }
                yield return new WaitForSeconds(0.1f);
            }
        }
        // Waits for the last 0.3 s tween to finish before destroying, so its callback still fires.
        yield return new WaitForSeconds(0.3f);

        Destroy(gameObject);
    }
}
