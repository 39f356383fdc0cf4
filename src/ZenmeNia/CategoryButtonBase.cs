/*
 * Groups buttons radio-style. Each button adds itself to a static per-group list on Start, and one
 * static reference, shared by every group, tracks the selected button. A click deselects the
 * previous selection, selects this button and calls the overridable SelectAction. The selected
 * button refuses touches, and a button flagged defaultSelect selects itself on Start.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TabTale;
using ZenmeNia;

namespace ZenmeNia {
	public class CategoryButtonBase : TallenorUINormalButton
	{
		[SerializeField] private int Group;
		[SerializeField] private bool defaultSelect;

		[SerializeField] private GameObject normalState;
		[SerializeField] private GameObject selectState;

		/// <summary>
		/// Static, so it outlives scene loads. Entries whose objects were destroyed compare equal
		/// to null under Unity's overloaded operator, and CheckContainer prunes them.
		/// </summary>
		static private Dictionary<int, List<CategoryButtonBase>> CategoryButtonsContainer;
		static private CategoryButtonBase curSelectButton;

		protected override void Awake ()
		{
			base.Awake ();

			if(CategoryButtonsContainer == null) 
			{
				CategoryButtonsContainer = new Dictionary<int, List<CategoryButtonBase>>();
			}
			else
			{
				CheckContainer();
			}
		}

		static private void CheckContainer()
		{
			foreach(List<CategoryButtonBase> list in CategoryButtonsContainer.Values)
			{
				// Walks backwards so each removal does not shift entries that are still to be
				// visited.
				for (int i = list.Count -1; i >= 0; i--) {
					if(list[i] == null)
					{
						list.Remove(list[i]);
					}
				}
			}
		}

		protected override void OnUnRegister ()
		{
			CheckContainer();
			base.OnUnRegister ();
		}

		private void addButton()
		{
			if(!CategoryButtonsContainer.ContainsKey(Group))
			{
				CategoryButtonsContainer.Add(Group, new List<CategoryButtonBase>());
			}

			var list = CategoryButtonsContainer[Group];
			list.Add(this);
		}

		protected override void Start() {
			base.Start();

			addButton();
			
			if (defaultSelect)
			{
				SetSelect(true);
				curSelectButton = this;
				SelectAction();
			}
		}

		protected override bool IsTouchEnabled {
			get {
				// Returning false while this button is the selected one keeps repeated clicks from
				// running OnClick again.
				if (curSelectButton != null && curSelectButton == this)
				{
					return false;
				}
				return base.IsTouchEnabled;
			}
		}

		protected override void OnClick ()
		{
			base.OnClick ();
			if (curSelectButton != null)
			{
				curSelectButton.SetSelect(false);	
			}
			SetSelect(true);

			curSelectButton = this;
			SelectAction();
		}

		public virtual void SetSelect(bool isSelect)
		{
			normalState.SetActive(!isSelect);
			selectState.SetActive(isSelect);
		}

		protected virtual void SelectAction()
		{

		}
	}
}
