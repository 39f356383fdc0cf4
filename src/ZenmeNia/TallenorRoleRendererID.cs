namespace ZenmeNia
{
	public enum TallenorRoleRendererID
	{
		Head,
		Eyelash,
	}
}
