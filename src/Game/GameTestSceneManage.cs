/*
 * Handles UI button clicks in this scene by name, opening the unmasked popup "Panel_TestPop" when
 * the "TestPopup" button is clicked.
 */
using UnityEngine;
using ZenmeNia;
using System.Collections.Generic;



namespace Game
{
	public class GameTestSceneManage :TallenorGenericSceneBase
		{

		private static Dictionary<string,int> ayy;
	
		protected override void OnButtonClickWithButtonName(TallenorUINormalButton button, string buttonName)
		{
			base.OnButtonClickWithButtonName(button, buttonName);
			
			// Names other than "TestPopup" get only the base class handling above.
			switch (buttonName) 
			{
			case "TestPopup":
			{

				TallenorMainController.ShowPopup("Panel_TestPop", TabTale.IModalMaskType.NonMasked);
				break;
			}
				
			}
		
		}
	}
}
