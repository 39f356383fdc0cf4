// Stand-in for the TabTale publisher framework's billing: nothing is purchased unless a test says so.
using System.Collections.Generic;
using UnityEngine;

namespace TabTale
{
	public interface IBillingService
	{
		bool IsPurchased(string iapId);
	}

	public class BillingService : IBillingService
	{
		public static readonly HashSet<string> Purchased = new HashSet<string>();

		static BillingService() { EngineLoop.Resetting += () => Purchased.Clear(); }

		public bool IsPurchased(string iapId)
		{
			bool purchased = Purchased.Contains(iapId);
			Debug.Log("Billing: " + iapId + " purchased? " + purchased);
			return purchased;
		}
	}
}
