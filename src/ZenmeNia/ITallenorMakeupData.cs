/*
 * Reads the makeup catalogue either whole, as a list, or one category at a time by its enum value.
 */
using System.Collections.Generic;

namespace ZenmeNia
{
	/// <summary>
	/// The makeup catalogue.
	/// </summary>
	public interface ITallenorMakeupData
	{
		List<TallenorMakeupCategoryData> CategoryList();

		TallenorMakeupCategoryData GetCategoryData(TallenorMakeupCategory pCategory);
	}
}
