namespace ZenmeNia
{
	/// <summary>
	/// Lock and purchase state of dress, makeup and photo items.
	/// </summary>
	public class TallenorDressStateModel : TallenorLockableStateModel<TallenorDressStateData>
	{
	}
}
