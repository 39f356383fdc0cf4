/*
 * The counter's number comes from CharacterProfileData, so Add both saves the new value and
 * redraws it. Subclasses choose coins or fans through IsFans. Every counter hears the same
 * GenerateStarSingal and acts only when the signal's fans flag matches its own. It then spawns the
 * stars one by one, tweens each to its own position, and announces the amount once the last star
 * has had time to land. Stars in flight are tracked so that DestoryStarSingal can remove them.
 */
using System.Collections;
using System.Collections.Generic;
using TabTale;
using UnityEngine;
using UnityEngine.UI;
using ZenmeNia;

namespace Game
{
	/// <summary>
	/// A counter of the player's coins or fans. Coins (or stars, for fans) that GenerateStarSingal
	/// asks for start along the bottom of its panel and fly to it; once the last has landed,
	/// GoldMoveFinishSignal brings their amount. DestoryStarSingal clears those still flying.
	/// </summary>
	public abstract class GameCounterControl : GameView
	{
		private const float StarInterval = 0.05f;
		private const float StarFlyTime = 0.8f;

		[SerializeField]
		private Text m_NumText;

		private readonly List<GameObject> m_Stars = new List<GameObject>();

		[Inject]
		public GenerateStarSingal generateStarSignal { get; set; }

		[Inject]
		public DestoryStarSingal destoryStarSignal { get; set; }

		[Inject]
		public GoldMoveFinishSignal moveFinishSignal { get; set; }

		protected abstract bool IsFans { get; }

		private int Count
		{
			// Reading picks the fans or the gold field. Writing goes through the model's setter,
			// which saves at once.
			get { return IsFans ? CharacterProfileData.Instance.FunsNum : CharacterProfileData.Instance.GoldNum; }
			set
			{
				if (IsFans)
				{
					CharacterProfileData.Instance.FunsNum = value;
				}
				else
				{
					CharacterProfileData.Instance.GoldNum = value;
				}
			}
		}

		protected override void Start()
		{
			base.Start();
			m_NumText.text = Count.ToString();
		}

		protected override void AddListeners()
		{
			base.AddListeners();
			generateStarSignal.AddListener(OnGenerateStar);
			destoryStarSignal.AddListener(OnDestoryStar);
		}

		protected override void RemoveListeners()
		{
			// Unhooks before the base teardown, the reverse of the order in AddListeners.
			generateStarSignal.RemoveListener(OnGenerateStar);
			destoryStarSignal.RemoveListener(OnDestoryStar);
			base.RemoveListeners();
		}

		protected void Add(int count)
		{
			Count += count;
			m_NumText.text = Count.ToString();
		}

		private void OnGenerateStar(Vector2[] xRanges, int starCount, int amount, bool fans)
		{
			if (fans == IsFans)
			{
				StartCoroutine(FlyStars(xRanges, starCount, amount));
			}
		}

		private IEnumerator FlyStars(Vector2[] xRanges, int starCount, int amount)
		{
			for (int i = 0; i < starCount; i++)
			{
				// Ranges are used in turn: with two ranges, stars 0, 2 and 4 start in the first.
				// xRanges must not be empty, because i % 0 throws.
				Vector2 range = xRanges[i % xRanges.Length];
				GameObject star = TallenorLoad.Instantiate(IsFans ? "Contest_Star" : "Contest_Coin", transform.parent, TallenorLoad.TransStayOption.Non);
				// The star is a sibling of the counter, so this x is in the parent's space, at y
				// 0.
				star.transform.localPosition = new Vector3(Random.Range(range.x, range.y), 0, 0);
				m_Stars.Add(star);
				// Each star takes itself out of m_Stars when it lands, so the list holds only
				// stars still in flight.
				LeanTween.move(star, transform.position, StarFlyTime).setOnComplete(() =>
				{
					m_Stars.Remove(star);
					Destroy(star);
				});
				yield return new WaitForSeconds(StarInterval);
			}
			// This wait covers the last star's flight. With five stars, the last one leaves at 0.2
			// s and lands at 1.0 s, and the signal fires at 1.05 s.
			yield return new WaitForSeconds(StarFlyTime);
			moveFinishSignal.Dispatch(amount, IsFans);
		}

		private void OnDestoryStar()
		{
			// Destroys the stars still in flight but does not stop FlyStars, so stars not yet
			// spawned still appear and the finish signal still comes.
			m_Stars.ForEach(Destroy);
			m_Stars.Clear();
		}
	}
}
