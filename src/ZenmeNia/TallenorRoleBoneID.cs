/*
 * Bone ids of a role. Head is the only value.
 */
namespace ZenmeNia
{
	public enum TallenorRoleBoneID
	{
		Head,
	}
}
