using Assets.Scripts.com.game.consts;
using com.game.manager;
using com.game.module.test;
using com.game.module.StateLevel;
using com.game.module.map;
using com.game.vo;
using Com.Game.Module.Role;
using com.u3d.bases.display.character;
using UnityEngine;
using Com.Game.Module.Trump;
namespace Com.Game.Module.ClimbTower
{
}
