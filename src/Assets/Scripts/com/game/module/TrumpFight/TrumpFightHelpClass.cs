/*
 * Runs the on-map pet duel as a lazily created singleton. updateBattlePet records which pet each
 * side fields and clears both display references. Update then finds each pet in AppMap's pet list,
 * once more than 3 ServerTime timestamp units have passed since that call, moves it to its
 * master's saved position and shows it. changeRolePos saves each player's real coordinates in
 * posDic and overwrites the vo with the RolePos marker, and returnToMaster reads them back.
 * StartFight prepares the camera target and hides the local player, while PetCreateOver and
 * playerCreateOver hide displays that are not the active pets.
 */
using System.Collections.Generic;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using UnityEngine;
using com.game;
using com.game.vo;
using com.game.consts;
using com.game.module.test;
using com.game.module.map;
using com.u3d.bases.controller;
using com.game.module.SystemData;

namespace Assets.Scripts.com.game.module.TrumpFight
{
    class TrumpFightHelpClass
    {
        static TrumpFightHelpClass _instance;
        GameObject cameraTarget;
        /// <summary>
        /// Keyed by role Id; holds the coordinates a role had before changeRolePos replaced them
        /// with RolePos, and returnToMaster places pets from it.
        /// </summary>
        Dictionary<ulong, Vector2> posDic = new Dictionary<ulong, Vector2>();

        /// <summary>
        /// Marker written into a PlayerVo's X and Y; a vo whose X already equals it is skipped by
        /// changeRolePos, so the saved real position is kept.
        /// </summary>
        public const int RolePos = 2000000;
        public uint myPetId;
        uint enemyPetId;

        List<uint> myPets;
        List<uint> enemyPets;

        public PetDisplay curPet;
        PetDisplay enemyPet;

        public bool needUpdatePet = false;

        public static TrumpFightHelpClass Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new TrumpFightHelpClass();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Each slot is retried on every call while it is null, because showPet returns null until
        /// the pet display, its controller and its master's saved position all exist. Camera and
        /// joystick are refreshed on every call.
        /// </summary>
        public void Update()
        {
            if (ServerTime.Instance.Timestamp - curTime > 3)
            {
                if (curPet == null)
                {
                    curPet = showPet(myPetId, myRoleId, true);
                }

                if (enemyPet == null)
                {
                    enemyPet = showPet(enemyPetId, enemyRoleId);
                }
            }
                

            moveCameraFollowPet();

            addJoystick();
        }

        ulong myRoleId;
        ulong enemyRoleId;

        int curTime;

        /// <summary>
        /// Pets whose id changed are disposed. Both display references are cleared even when the
        /// ids are unchanged, so Update runs showPet again after the delay and returns each pet to
        /// its master.
        /// </summary>
        public void updateBattlePet(uint myPetId, uint enemyPetId, ulong myRoleId, ulong enemyRoleId)
        {
            curTime = ServerTime.Instance.Timestamp;
            this.myRoleId = myRoleId;
            this.enemyRoleId = enemyRoleId;
            

            needUpdatePet = true;
            if (this.myPetId != myPetId)
            {
                this.myPetId = myPetId;
                if (curPet != null)
                {
                    // Only the player's own pet carries a joystick controller, so it is detached
                    // before the display is disposed.
                    curPet.removeJoystickController();
                }

                removePet(curPet);
            }

            if (this.enemyPetId != enemyPetId)
            {
                this.enemyPetId = enemyPetId;
                removePet(enemyPet);
            }

            curPet = null;
            enemyPet = null;
        }

        /// <summary>
        /// Example: a vo at (12, 30) stores posDic[Id] = (12, 30) and becomes (2000000, 2000000). A
        /// second call sees X == RolePos and leaves posDic untouched.
        /// </summary>
        public void changeRolePos(PlayerVo vo)
        {
            if (vo.X != RolePos)
            {
                if (posDic.ContainsKey(vo.Id))
                {
                    // Vector2 is a struct, so the local copy is changed and then written back into
                    // the dictionary.
                    Vector2 pos = posDic[vo.Id];
                    pos.x = vo.X;
                    pos.y = vo.Y;
                    posDic[vo.Id] = pos;
                }
                else
                {
                    posDic[vo.Id] = new Vector2(vo.X, vo.Y);
                }
                vo.X = vo.Y = RolePos;
            }
        }

        /// <summary>
        /// Only displays still in use are disposed; they are made unfindable and hidden first.
        /// </summary>
        void removePet(PetDisplay pet)
        {
            if (pet != null && pet.IsUsing)
            {
                pet.NoBeFind = true;
                pet.setVisible(false);
                pet.Dispose();
            }
        }

        /// <summary>
        /// Drops the singleton; the next Instance access builds a new helper with an empty posDic
        /// and no camera target reference.
        /// </summary>
        public static void destroy()
        {
            _instance = null;
        }

        /// <summary>
        /// Returns null when the pet is not found, lacks GoBase or Controller, or its master has no
        /// saved position. For the player's own pet it also enables the AI and calls
        /// clearSkillCD(0).
        /// </summary>
        PetDisplay showPet(uint petId, ulong roleId, bool isMe = false)
        {
            PetDisplay pet = findPet(petId, roleId);
            if (pet != null && pet.GoBase != null && pet.Controller  != null)
            {
                bool ret = returnToMaster(pet, isMe);
                if (ret)
                {
                    pet.NoBeFind = false;
                    pet.setVisible(true);
                    if (isMe)
                    {
                        pet.Controller.AiController.enabled = true;
                        pet.Controller.SkillController.clearSkillCD(0);
                    }
                    return pet;
                }
               
            }
            return null;
        }

        /// <summary>
        /// Returns the lingBaoList of the first player whose PlayerVo Id matches, or null when none
        /// does.
        /// </summary>
        public List<TrumpVo> findTrumps(ulong roleId)
        {
            IList<PlayerDisplay> pets = AppMap.Instance.playerList;
            foreach (PlayerDisplay pet in pets)
            {
                if (pet.GetMeVoByType<PlayerVo>().Id == roleId)
                {
                    return pet.GetMeVoByType<PlayerVo>().lingBaoList;
                }

            }
            return null;
        }

        /// <summary>
        /// Skips pets without a TrumpVo, a master display or a master vo, and returns the first pet
        /// whose master Id and trumpId both match.
        /// </summary>
        public PetDisplay findPet(uint petId, ulong roleId)
        {
            IList<PetDisplay> pets = AppMap.Instance.petList;
            foreach (PetDisplay pet in pets)
            {
                TrumpVo vo = pet.GetMeVoByType<TrumpVo>();
                if (vo == null) continue;
                PlayerDisplay p = vo.MasterDisplay;
                if (p == null) continue;
                BaseRoleVo role = p.GetVo();
                if (role == null) continue;

                ulong Id = role.Id;
                if (Id == roleId)
                {
                    if (vo.trumpId == petId)
                    {
                        return pet;
                    }
                }
            }
            return null;
        }

        void addJoystick()
        {
            if (curPet != null)
            {
                curPet.addJoystickController();
            }
        }

        void moveCameraFollowPet()
        {
            // The camera was pointed at cameraTarget in StartFight, so moving the target makes the
            // camera follow the pet.
            if (curPet != null && cameraTarget != null && curPet.Controller != null)
            {
                cameraTarget.transform.position = curPet.Controller.transform.position;
            }
        }

        /// <summary>
        /// Creates cameraTarget only once and reuses it on later fights. It also disables
        /// MeControler so input no longer drives the local player, resets the player's pets, sets
        /// the unbeat flag and hides the player.
        /// </summary>
        public void StartFight()
        {
            curPet = null;
            enemyPet = null;
            if (cameraTarget == null)
            {
                cameraTarget = new GameObject("cameraTarget");
            }
            cameraTarget.transform.position = new Vector3(7, 0, 7);
            MeControler mc = AppMap.Instance.me.GoBase.GetComponent<MeControler>();
            if (mc != null)
            {
                mc.enabled = false;
            }
            Singleton<MapControl>.Instance.MyCamera.MeTransform = cameraTarget.transform;

            AppMap.Instance.me.ResetAllPet(AppMap.Instance.me.GoBase.transform);

            MeVo.instance.SetUnbeatFlag();

            AppMap.Instance.me.NoBeFind = true;
            AppMap.Instance.me.setVisible(false, false);
        }

        /// <summary>
        /// Any pet display other than the two active ones is hidden, made unfindable and has its AI
        /// switched off.
        /// </summary>
        public void PetCreateOver(BaseDisplay display)
        {
            if (display != curPet && display != enemyPet)
            {
                display.NoBeFind = true;
                display.setVisible(false);
                display.Controller.AiController.enabled = false;
            }
        }

        /// <summary>
        /// Every player display created during the fight is hidden, gets its AI disabled and has
        /// its pets reset to it.
        /// </summary>
        public void playerCreateOver(PlayerDisplay display)
        {
            display.NoBeFind = true;
            display.setVisible(false);
            display.Controller.AiController.enabled = false;
            display.ResetAllPet(display.GoBase.transform);
        }

        /// <summary>
        /// Moves the pet and its TrumpVo to the master's saved position. For the player's own pet,
        /// it reports the new position through PetAiController.SendPosition. It returns false when
        /// posDic has no entry, so showPet leaves the pet hidden.
        /// </summary>
        bool returnToMaster(PetDisplay pet, bool isMe)
        {
            TrumpVo vo = pet.GetMeVoByType<TrumpVo>();
            ulong id = vo.MasterDisplay.GetVo().Id;
            if (posDic.ContainsKey(id))
            {
                Vector2 pos = posDic[id];
                pet.Pos(pos.x, pos.y);
                vo.X = pos.x;
                vo.Y = pos.y;
                if (isMe)
                {
                    PetAiController ai = pet.Controller.AiController as PetAiController;
                    ai.SendPosition(ai.transform.position.x, ai.transform.position.z, true);
                }
                return true;
            }
            return false;
        }
    }
}
