/*
 * Holds a pending list of robot opponents and turns each into a machine-flagged player when
 * CreateRobot runs, so SetRobot must be called first.
 */
using System;
using System.Collections.Generic;
using com.game.module.login.rolecreate;
using com.game.module.map;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.display.character;
using Proto;
using UnityEngine;
using com.game.module.test;


class PlayerRobotMgr:Singleton<PlayerRobotMgr>
{
    public bool IsPVPRobot { get; private set; }

    private List<PCustomDataType.PRobot> robotlist;
    private Action<PlayerDisplay> createCallBack;

    public void SetRobot(List<PCustomDataType.PRobot> list,Action<PlayerDisplay> createCallBack)
    {
        if (list == null||list.Count == 0)
        {
            robotlist = null;
            createCallBack = null;
        }
        else
        {
            robotlist = list;
            this.createCallBack = createCallBack;
        }
    }

    public void CreateRobot()
    {
        
        // IsPVPRobot shows whether a list was pending at this call; the list is cleared
        // afterwards, so a second call without a new SetRobot creates nothing and sets it false.
        IsPVPRobot = robotlist != null;
        if (robotlist != null)
        {
            foreach (var prob in robotlist)
            {
                var vo = VoUtils.ToPlayerVo(prob);
                vo.isMachine = true;
                // Robots that arrive without a name get a random one before being added.
                if (string.IsNullOrEmpty(vo.Name))
                {
                    vo.Name = Singleton<RoleRandomNameMode>.Instance.getRandomName(1, 0);
                }

                vo.CreateCallBack = createCallBack;
                PlayerMgr.instance.addPlayer(vo);
            }
        }
        robotlist = null;
       
    }
}
