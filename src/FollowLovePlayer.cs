/*
 * Keeps this object attached to the player's partner. Every half second it looks up the partner
 * and copies their mount animation onto the player. Every frame it snaps this object to a bone on
 * the partner's mount and matches the partner's rotation.
 */
using UnityEngine;
using com.game;
using com.game.vo;
using com.u3d.bases.display.character;

class FollowLovePlayer : MonoBehaviour
{
    public PlayerDisplay player;
    PlayerDisplay lover;

    Transform to;

    float nextTime;
    /// <summary>
    /// Starts at -1, so the first check after the partner is found copies their animation, unless
    /// the partner's state is itself -1.
    /// </summary>
    int state = -1;

    void Update()
    {
        if (Time.time > nextTime)
        {
            // Limits the partner lookup and the animation sync to once every 0.5 seconds. The
            // position following below still runs every frame.
            nextTime = Time.time + 0.5f;
            if (lover == null)
            {
                lover = AppMap.Instance.GetPlayer((player.GetVo() as PlayerVo).loveId.ToString());
                // Returning here skips position following for this frame.
                return;
            }
            else
            {
                if (lover.Controller && lover.Controller.ACTControler && state != lover.Controller.ACTControler.State)
                {
                    if (player.Controller && player.Controller.ACTControler)
                    {
                        // The player's controller is switched off here, and this method never
                        // switches it back on.
                        player.Controller.enabled = false;
                        player.Controller.ACTControler.MountAnimation = lover.Controller.ACTControler.MountAnimation;
                        player.Controller.ACTControler.MountType = lover.Controller.ACTControler.MountType;
                        player.Controller.ACTControler.SetImmediately(lover.Controller.ACTControler.CurClipName);
                        state = player.Controller.ACTControler.State;
                    }
                }
            }
        }
      
        if (to)
        {
            transform.position = to.position;
            if (lover != null && lover.GoBase != null)
            {
                transform.eulerAngles = lover.GoBase.transform.eulerAngles;
            }
        }
        else
        {
            if (lover != null && lover.GoMount)
            {
                // The bone search repeats every frame until it succeeds. While `to` stays alive, a
                // later change of partner or mount is not picked up.
                to = lover.GoMount.transform.Find(lover.GetVo().mountBonePath1);
            }
        }
    }
}
