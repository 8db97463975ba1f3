/*
 * A component whose constructor, Start and Update are all empty, so adding it to a GameObject does
 * nothing by itself.
 */
using UnityEngine;
using com.u3d.bases.display.controler;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.game.module.fight.vo;
using com.game.data;
using com.game.sound;
using com.game.vo;
using com.game.Public.Message;

namespace com.u3d.bases.controller
{
    public class DamageController : MonoBehaviour
    {
        public DamageController()
            : base()
        {

        }

        void Start()
        {

        }

        void Update()
        {

        }
    }
}
