/*
 * Shows a count followed by a type string, and plays a scale tween on the view each time the count
 * changes.
 */
using System.Linq;
using UnityEngine;
using com.game.manager;
using com.game.data;
using com.game.Public.Message;
using com.game.module.test;



namespace com.game.module.battle
{
    public class DungeonCopyView : SimpleView
    {
        UILabel lab_value;
        TweenScale tween;
        uint value=0;


        protected override void Init()
        {
            lab_value = FindInChild<UILabel>("lab_value");
           NGUITools.SetActive(lab_value,true);
        }

      

  

        public void SetInfo(StringPlus type, uint value)
        {
            lab_value.text = value + " " + type;
            // The label is always rewritten, but the tween runs only on a change. The stored value
            // starts at 0, so a first call with 0 plays nothing.
            if (value == this.value) return;
            else this.value = value;
          
                // The tween stays non-null while playing, so a change mid-play does not restart
                // it. onFinished clears it so the next change replays.
                if (tween == null)
                {
                    tween = view.GetComponent<TweenScale>();
                    tween.enabled = true;
                    tween.ResetToBeginning();
                    tween.from = Vector3.one;
                    EventDelegate.Add(tween.onFinished, () => { tween = null; });
                }
           
        }
    }
}
