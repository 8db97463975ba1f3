/*
 * Holds guide state shared across the guide code: whether guides are shown, with a notification on
 * change, whether one is showing, plain fields for a flying-button flag and weapon, fashion and
 * wing ids, and a switch that turns all player and pet AI on or off.
 */
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display.character;
using UnityEngine;

namespace com.game.module.Guide
{
    public class GuideModel : BaseMode<GuideModel>
    {
        public const int ShowGuideStatuUpdate = 1;
        private bool _isShowGuide;

        public bool FlyingGuideButton;

        public bool _bGuideShowing;

        public GuideModel()
        {
        }

        public bool IsFirstGuideMap(uint mapId)
        {
            // True only on map 20011 while the player's level is at most 3: level 3 gives true,
            // level 4 false.
            return mapId == 20011 && !(MeVo.instance.Level > 3);
        }

        public bool IsGuideShowing
        {
            set { _bGuideShowing = value; }
            get { return _bGuideShowing; }
        }

        public bool IsShowGuide
        {
            get { return _isShowGuide; }

            // Every set, even to the same value, raises DataUpdate with ShowGuideStatuUpdate (1);
            // IsGuideShowing by contrast raises nothing.
            set
            {
                _isShowGuide = value;
                DataUpdate(ShowGuideStatuUpdate);
            }
        }

        public uint RealWeaponId;
        public uint RealFashionId;
        public uint RealWingId;

        public void SetObjectActive(bool value)
        {
            foreach (PlayerDisplay p in AppMap.Instance.playerList)
            {
                // Players without a controller still get their pet AI switched below.
                if (p.Controller != null)
                {
                    p.Controller.AiController.enabled = value;
                }

                p.SetPetAIEnabled(value);
            }
        }
    }
}
