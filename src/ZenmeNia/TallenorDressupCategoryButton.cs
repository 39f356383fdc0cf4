namespace ZenmeNia
{
	/// <summary>
	/// A category tab of the dress-up panel.
	/// </summary>
	public class TallenorDressupCategoryButton : TallenorUINormalButton
	{
		[Inject]
		public TallenorDressupCategoryBtnClickSignal categoryBtnClickSignal { get; set; }

		public TallenorDressupCategoryData DressupCategoryData { get; set; }

		protected override void OnClick()
		{
			base.OnClick();
			categoryBtnClickSignal.Dispatch(this);
		}
	}
}
