using System;
using System.Collections.Generic;
using System.IO;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display.character;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace com.game.module.map
{
    /// <summary>
    /// The state of the map the player is on and the map requests (module 4): changing scene,
    /// the player's and its companions' moves, monsters killed. Static flags are read by the
    /// controllers every frame.
    /// </summary>
    public class MapMode : BaseMode<MapMode>
    {
        public const int PET_OPERATION_MODE_FOLLOW = 1;

        /// <summary>The monsters' AI is paused (during a story, say).</summary>
        public static bool AIPause;
        /// <summary>The player's input is ignored.</summary>
        public static bool DisableInput;
        public static bool InStory;
        public static bool InStoryMove;
        public static bool CanGoToNextPhase;
        public static uint CUR_MAP_PHASE;
        /// <summary>When the current dungeon ends (server seconds), and its time limit.</summary>
        public static int EndTimestamp;
        public static int expire;

        public bool IsChangingScene;
        public bool NeedGuideMainTask;
        public int MyPetOperationMode = PET_OPERATION_MODE_FOLLOW;
        public int reviveNum;
        public PKingFigure pKing;
        /// <summary>Runs once after the next change of map has loaded.</summary>
        public Action changeMapFunc;
        /// <summary>Monsters of the map waiting to be born.</summary>
        public List<MonsterVo> waitMonList = new List<MonsterVo>();
        /// <summary>The attributes each monster of the map was born with, by its id.</summary>
        public Dictionary<ulong, MonsterVo> BaseMonsterAttrs = new Dictionary<ulong, MonsterVo>();

        /// <summary>
        /// Asks the server to take the player to a map (at x, y when given; param tells the map
        /// which instance). callback runs once the map has loaded.
        /// </summary>
        public void changeScene(uint mapId, bool isCopy = false, float x = 0f, float y = 0f, uint param = 0u, Action callback = null)
        {
            if (IsChangingScene)
            {
                return;
            }
            IsChangingScene = true;
            if (callback != null)
            {
                changeMapFunc = callback;
            }
            MemoryStream stream = new MemoryStream();
            proto_util.writeUInt(stream, mapId);
            proto_util.writeUShort(stream, (ushort)(x * 100));
            proto_util.writeUShort(stream, (ushort)(y * 100));
            proto_util.writeUInt(stream, param);
            AppNet.gameNet.send(stream, 4, 1);
        }

        /// <summary>The map has loaded: the change is over (40010) and its callback runs.</summary>
        public void ChangeSceneEnd()
        {
            IsChangingScene = false;
            DataUpdate(40010);
            Action func = changeMapFunc;
            changeMapFunc = null;
            if (func != null)
            {
                func();
            }
        }

        public void SendRoleMovePath(IList<PPath> paths)
        {
            MemoryStream stream = new MemoryStream();
            PPath.writeLoop(stream, new List<PPath>(paths));
            AppNet.gameNet.send(stream, 4, 4);
        }

        public void SendRolePoint(ushort x, ushort y)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUShort(stream, x);
            proto_util.writeUShort(stream, y);
            AppNet.gameNet.send(stream, 4, 11);
        }

        public void SendPetPosition(ulong petId, ushort x, ushort y, bool isMoment)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeULong(stream, petId);
            proto_util.writeUShort(stream, x);
            proto_util.writeUShort(stream, y);
            proto_util.writeBool(stream, isMoment);
            AppNet.gameNet.send(stream, 4, 15);
        }

        public void SendElfPoint(ushort x, ushort y)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUShort(stream, x);
            proto_util.writeUShort(stream, y);
            AppNet.gameNet.send(stream, 4, 16);
        }

        public void SendElfPath(List<PPath> paths)
        {
            MemoryStream stream = new MemoryStream();
            PPath.writeLoop(stream, paths);
            AppNet.gameNet.send(stream, 4, 17);
        }

        /// <summary>Asks to fight a task's NPC (help: as another player's helper).</summary>
        public void FightNpc(ulong roleId, uint taskId, bool help)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeULong(stream, roleId);
            proto_util.writeUInt(stream, taskId);
            proto_util.writeBool(stream, help);
            AppNet.gameNet.send(stream, 4, 18);
        }

        /// <summary>Tells the server a monster died at tile (x, y), with what it drops.</summary>
        public void MonsterDeath(uint monsterId, int msgId, uint x, uint y, List<PKeyValue> drops, List<PKeyValue64> trumps)
        {
            MemoryStream stream = new MemoryStream();
            proto_util.writeUInt(stream, monsterId);
            proto_util.writeInt(stream, msgId);
            proto_util.writeUInt(stream, x);
            proto_util.writeUInt(stream, y);
            PKeyValue.writeLoop(stream, drops);
            PKeyValue64.writeLoop(stream, trumps);
            AppNet.gameNet.send(stream, 4, 19);
        }

        /// <summary>Takes back the attributes a monster was born with; false when it is not known.</summary>
        public bool GetMonsterBaseAttr(MonsterVo vo)
        {
            MonsterVo baseVo;
            if (BaseMonsterAttrs.TryGetValue(vo.Id, out baseVo))
            {
                vo.setAttr(baseVo, false);
                return true;
            }
            return false;
        }

        /// <summary>Where the map's monsters run to: its end point, in tiles.</summary>
        public Vector2 GetMonsterTargetPos()
        {
            var end = MapParser.Instance.endPointVo;
            return end == null ? Vector2.zero : new Vector2(end.x * 1.6070609f, end.z * 1.6070609f);
        }

        /// <summary>Shows the ruler's statue from pKing, on the map that has the ruler's NPC.</summary>
        public void CreateKing()
        {
            if (pKing != null)
            {
                Singleton<Assets.Scripts.com.game.module.King.KingMode>.Instance.CreateKingNpc(pKing);
            }
        }
    }
}
