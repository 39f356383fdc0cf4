namespace ZenmeNia
{
	/// <summary>
	/// An item of the dress-up panel: a click puts it on the current role.
	/// </summary>
	public class TallenorDressupItemButton : TallenorUINormalButton
	{
		[Inject]
		public TallenorRoleControl roleControl { get; set; }

		[Inject]
		public TallenorDressupItemBtnClickSignal itemBtnClickSignal { get; set; }

		public TallenorRoleDressItemHolder DressupItemData { get; set; }

		protected override void OnClick()
		{
			base.OnClick();
			roleControl.CurRole.Dress.AddDressItem(DressupItemData.LinkedDressItemHolder.id);
			itemBtnClickSignal.Dispatch(this);
		}
	}
}
