/*
 * Guides the player from btnLianbaolu to the first equipment slot of SimpleEquipList and then to
 * btnStren10 on StrengthenView. When GuideManager.CheckFisrtTrigger is true, the button is
 * refreshed with UpdateButtonOpenStatus and shown with OpenFlyButtonGuide. On that path, the SDK's
 * CompleteTutorial is also called for one SDKType value. Otherwise a plain down hint is used, and
 * both branches hook AfterOpenEquipView the same way.
 */
using UnityEngine;
using Assets.Scripts.com.game.module.Role.Equip;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using Assets.Scripts.com.game.module.Alchemy;
using Assets.Scripts.com.game.module.Alchemy.Strengthen;
using SDKManager = Assets.Plugins.SDKManager;

namespace com.game.module.Guide.GuideLogic
{
	public class GuideEquipStren1 : GuideBase
	{
		public GuideEquipStren1 ()
		{
		}
	
		public override void BeginGuide ()
		{
			GuideOpenAlchemy();
		}
		
		private void GuideOpenAlchemy()
		{
			if (GuideManager.Instance.CheckFisrtTrigger())
			{
				// UpdateButtonOpenStatus runs only on the first-trigger path, before the button is
				// highlighted.
				com.game.module.test.Singleton<com.game.module.main.MainBottomRightView>.Instance.UpdateButtonOpenStatus(com.game.module.test.Singleton<com.game.module.main.MainBottomRightView>.Instance.btnLianbaolu);
				SetCurrentGuideButton(com.game.module.test.Singleton<com.game.module.main.MainBottomRightView>.Instance.btnLianbaolu,BeforeClickMainViewRoleButton);
				com.game.module.test.Singleton<GuideView>.Instance.OpenFlyButtonGuide(CurrentGuideButton.transform, string.Empty, true);
				// The comparison is on the string from SDKType.GetValue(); any other value skips
				// CompleteTutorial.
				if (SDKManager.SDKType.GetValue() == "001003")
				{
					EngAndroidSDKManager.GetInstance().CompleteTutorial();	
				}
			}
			else
			{
				SetCurrentGuideButton(com.game.module.test.Singleton<com.game.module.main.MainBottomRightView>.Instance.btnLianbaolu,BeforeClickMainViewRoleButton);
				com.game.module.test.Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, string.Empty);
			}
		}

		private void BeforeClickMainViewRoleButton()
		{
			// Here the hook is set before the hint closes, the reverse order of the other steps.
			com.game.module.test.Singleton<SimpleEquipList>.Instance.AfterOpenGuideDelegate = AfterOpenEquipView;
			com.game.module.test.Singleton<GuideView>.Instance.CloseView();
		}

		private void AfterOpenEquipView()
		{
			// The step ends without a hint if AlchemyView's GameObject is missing or inactive when
			// SimpleEquipList calls the hook.
			if(com.game.module.test.Singleton<AlchemyView>.Instance.gameObject == null || !com.game.module.test.Singleton<AlchemyView>.Instance.gameObject.activeInHierarchy)
			{
				return;
			}

			UIWidgetContainer container = com.game.module.test.Singleton<SimpleEquipList>.Instance.GetEquipByPos(1);
			if(container != null)
			{
				SetCurrentGuideButton(container,BeforeClickEquipItem);
				com.game.module.test.Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform,string.Empty);
			}
		}

		private void BeforeClickEquipItem()
		{
			com.game.module.test.Singleton<GuideView>.Instance.CloseView();

			// btnStren10 is highlighted only when its GameObject is active; otherwise the guide
			// ends after the equipment click.
			if(com.game.module.test.Singleton<StrengthenView>.Instance.btnStren10.gameObject.activeSelf)
			{
				// The four-argument form is used here too, with AfterClickCerButton in the third
				// slot, so closing the hint is the last step of this guide.
				SetCurrentGuideButton(com.game.module.test.Singleton<StrengthenView>.Instance.btnStren10,null,AfterClickCerButton,true);
				com.game.module.test.Singleton<GuideView>.Instance.OpenLeftGuide(CurrentGuideButton.transform,string.Empty);
			}
		}

		private void AfterClickCerButton()
		{
			com.game.module.test.Singleton<GuideView>.Instance.CloseView();
		}

		private void BeforeClickCloseButton()
		{
			com.game.module.test.Singleton<GuideView>.Instance.CloseView();
		}
	}
}
