/*
 * Carries the id of the category that a dress-up tab button opens.
 */
namespace ZenmeNia
{
	public class TallenorDressupCategoryData
	{
		public string CategoryID;
	}
}
