/*
 * Wraps one entry GameObject of the weapon list. The constructor binds the child widgets and hooks
 * the toggle. setVo fills the icon and name from a config entry, and update() sets the frame
 * colour, lock and tip from the player's owned weapon in WeaponModel. When the toggle turns on,
 * the item sends SELECT_ITEM with its vo id to WeaponModel, so setVo has to run before selectItem
 * or any user click.
 */
using Assets.Scripts.com.game.consts;
using com.game.data;
using com.game.Public.UICommon;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Manager;
using com.game.utils;

namespace Assets.Scripts.com.game.module.Weapon{
    public class WeaponItem  {

        private UnityEngine.GameObject go;
        private UIToggle toggle;
		private UISprite tip;
		private ItemContainer icon;
		private UISprite lockIcon;
		private UILabel name;
		private UILabel fightScore;
		private UILabel fightScoreLabel;
		private SysWeaponChangeVo vo;

		public WeaponItem (UnityEngine.GameObject go){
			this.go = go;
			this.toggle = this.go.FindInChild<UIToggle>();
			// onStateChanged reads this.vo, which stays unset until setVo is called.
			EventDelegate.Add(this.toggle.onChange, onStateChanged);
			this.icon = NGUITools.FindChild(this.go,"icon").AddMissingComponent<ItemContainer>().initContainer();
			this.lockIcon = this.go.FindInChild<UISprite>("lock");
			this.name = this.go.FindInChild<UILabel>("name");
			this.fightScore = this.go.FindInChild<UILabel>("fightScore");
			this.fightScoreLabel = this.go.FindInChild<UILabel>("fightScoreLabel");
			this.tip = this.go.FindInChild<UISprite>("tips");
			this.icon.spriteColorBorder.atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
		    // Both fight score labels start hidden, and nothing in this class shows them again.
		    this.fightScore.SetActive(false);
		    this.fightScoreLabel.SetActive(false);
        }
        public bool isSelected()
        {
            return this.toggle.value;
        }
		private void onStateChanged(){
			// Only a change to on is reported. Turning off sends nothing, so one selection gives
			// one notification.
			if(this.toggle.value){
				Singleton<WeaponModel>.Instance.DataUpdateWithParam(WeaponModel.SELECT_ITEM,this.vo.id);
			}
		}
		public void setActive(bool value){
			this.go.SetActive(value);
		}
		
		public void setVo(SysWeaponChangeVo vo){
			this.vo = vo;
			this.icon.spriteIcon.SetItemIcon(vo.icon);
			this.name.text = vo.name;
			this.update();
		
		}

	    public SysWeaponChangeVo getVo()
	    {
	        return this.vo;
	    }
		
		public void update(){
			 var w = Singleton<WeaponModel>.Instance.getPWeaponById(vo.id);

			 // An unowned weapon gets frame colour 1 and an owned one gets grade + 1. For example,
			 // grade 2 gives frame colour 3.
			 this.icon.spriteColorBorder.spriteName = UIUtils.getItemFrameNameByColor(w == null ? 1 : w.grade + 1);
		     this.lockIcon.SetActive(w == null);
			 // Uses the same test as WeaponModel.checkActiveCondition: the weapon is not owned and
			 // the bag holds enough souls.
			 this.tip.SetActive(w == null && Singleton<WeaponModel>.Instance.checkSoulIsEnough(this.vo));
		}
		
		public void selectItem(){
			this.toggle.value = true;
		}
    }
}
