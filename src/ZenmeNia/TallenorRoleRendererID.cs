/*
 * Ids for four of a role's renderers, from head to eyebrow.
 */
namespace ZenmeNia
{
	public enum TallenorRoleRendererID
	{
		Head,
		Eyelash,
		Eye,
		Eyebrow,
	}
}
