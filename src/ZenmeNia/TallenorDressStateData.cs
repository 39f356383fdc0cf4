/*
 * Lockable state for dress items, saved under the name dressStateData. Create returns a fresh
 * instance of this type.
 */
namespace ZenmeNia
{
	public class TallenorDressStateData : TallenorLockableStateData
	{
		public override string GetStateName()
		{
			return "dressStateData";
		}

		public override TallenorLockableStateData Create()
		{
			return new TallenorDressStateData();
		}
	}
}
