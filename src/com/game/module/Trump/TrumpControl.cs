/*
 * Client-side network controller for the Trump feature. Each public Send method serializes a
 * request with a Module_38 writer (Module_21 for pet activation) into a fresh MemoryStream and
 * sends it under a module and command number. The matching handler, registered in NetListener,
 * parses the reply and either forwards its data to TrumpMode, SkillMode, views or chat, or shows
 * the error code. Requests and replies are paired only through the string keys given to
 * AppNet.main.addCMD, which equal module*256+command, so the 38/1 reply is received as 38*256+1 =
 * 9729. Pet data lives outside this class, mainly in TrumpMode.main, and NetListener must run
 * before any reply can be handled.
 */
using System.Collections.Generic;
using System.IO;
using Com.Game.Module.Chat;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using com.game;
using com.game.data;
using com.game.Public.Message;
using Com.Game.Module.Trump;
using com.game.utils;
using UnityEngine;
using com.net;
using com.game.manager;
using com.game.module.test;
using com.net.interfaces;
using Proto;
using com.game.vo;
using PCustomDataType;
using com.net.debug;


namespace Com.Game.Module.Trump
{
        /// <summary>
        /// Holds no pet data beyond prevSendTime; every handler pushes its results into TrumpMode,
        /// SkillMode, chat or a view instead of keeping them here.
        /// </summary>
        class TrumpControl : BaseControl<TrumpControl>
        {
                /// <summary>
                /// Time.time, in seconds since the game started, recorded at the start of each
                /// SendShowToChat call; this class only writes it and never reads it.
                /// </summary>
                public float prevSendTime;

                public TrumpControl()
                {
                }

                /// <summary>
                /// Registers every reply handler and then loads configuration. Each key is
                /// module*256+command, e.g. 38*256+54 = 9782 for Fun_38_54, so a new 38/N reply
                /// must be registered as 9728+N or its handler never runs.
                /// </summary>
                protected override void NetListener()
                {
                        AppNet.main.addCMD("9729", ReceiveTrumpList);
                        AppNet.main.addCMD("9730", ReceiveSummonTrump);
                        AppNet.main.addCMD("9731", ReceiveUpStarTrump);
                        AppNet.main.addCMD("9732", ReceiveUpQuality);
                        AppNet.main.addCMD("9733", ReceiveUpSkill);
                        AppNet.main.addCMD("9734", receiveLvUp);
                        AppNet.main.addCMD("9735", ReceiveLearnSkill);
                        AppNet.main.addCMD("9736", ReceiveTrumpListUpdate);
           
                        AppNet.main.addCMD("9749", Fun_38_21);
                        AppNet.main.addCMD("9750", Fun_38_22);
               
                        AppNet.main.addCMD("9762", Fun_38_34);
                        AppNet.main.addCMD("9763", Fun_38_35);
                        AppNet.main.addCMD("9764", Fun_38_36);
                        AppNet.main.addCMD("9765", Fun_38_37);
                        AppNet.main.addCMD("9766", Fun_38_38);
                        AppNet.main.addCMD("9767", Fun_38_39);
                        AppNet.main.addCMD("9768", Fun_38_40);
                        AppNet.main.addCMD("9769", Fun_38_41);
                        AppNet.main.addCMD("9778", Fun_38_50);
                        AppNet.main.addCMD("9779", Fun_38_51);
                        AppNet.main.addCMD("9780", Fun_38_52);
                        AppNet.main.addCMD("9781", Fun_38_53);

                        AppNet.main.addCMD("9782", Fun_38_54);

                        AppNet.main.addCMD("9783", Fun_38_55);

                        // Pet activation is sent as module 21 command 8, so its reply key is
                        // 21*256+8 = 5384 rather than a 97xx value.
                        AppNet.main.addCMD("5384", ReceiveActiveAPet);
                        //init config
                        TrumpLogic.InitConfig();
                        // Configuration is loaded on the same call, after all handlers are
                        // registered.
                        TrumpMode.main.InitConfig();
                }

                //获得天赋技能格子自动训练
                public void send38_54(uint id, bool isAutoTrain, bool isAutoBuy)
                {
                        MemoryStream memStream = new MemoryStream();
                        // Writes id, isAutoTrain and isAutoBuy in that order; the reply is handled
                        // by Fun_38_54.
                        Module_38.write_38_54(memStream, id, isAutoTrain, isAutoBuy);
                        AppNet.gameNet.send(memStream, 38, 54);
                }

                void Fun_38_54(INetData receiveData)
                {

                        // The waiting overlay is closed before the message is parsed, so it is
                        // dismissed on both success and error.
                        WaitingView.Instance.CloseView();
                        TrumpTrainMsg_38_54 data = new TrumpTrainMsg_38_54();
                        data.read(receiveData.GetMemoryStream());
                        // Code 0 means success. Any other code is shown to the player and
                        // TrumpTrainAutoStop is called, so automatic training ends on the first
                        // failed reply.
                        if (data.code == 0)
                        {
                                TrumpMode.main.UpdateTrumpTrainData(data);
                        }
                        else
                        {
                                ErrorCodeManager.ShowError(data.code);
                                TrumpMode.main.TrumpTrainAutoStop();
                        }
                }

                //训练技能
                public void send38_55(uint id, bool isAutoBuy)
                {
                        MemoryStream memStream = new MemoryStream();
                        Module_38.write_38_55(memStream, id, isAutoBuy);
                        AppNet.gameNet.send(memStream, 38, 55);
                }

                /// <summary>
                /// Same flow as Fun_38_54 for the training upgrade reply: both feed
                /// UpdateTrumpTrainData on success and both stop auto training on failure.
                /// </summary>
                void Fun_38_55(INetData receiveData)
                {
                        WaitingView.Instance.CloseView();
                        TrumpTrainUpgradeMsg_38_55 data = new TrumpTrainUpgradeMsg_38_55();
                        data.read(receiveData.GetMemoryStream());
                        if (data.code == 0)
                        {
                                TrumpMode.main.UpdateTrumpTrainData(data);
                        }
                        else
                        {
                                ErrorCodeManager.ShowError(data.code);
                                TrumpMode.main.TrumpTrainAutoStop();
                        }
                }
                //幻灵临时助战
                public void sendAssist(uint trumpId, List<uint> assistList)
                {
                        MemoryStream ms = new MemoryStream();
                        // Sends the whole assist list for the trump, not a change. Fun_38_50
                        // compares the reply list's size with the stored one to tell an addition
                        // from a removal.
                        Module_38.write_38_50(ms, trumpId, assistList);
                        AppNet.gameNet.send(ms, 38, 50);
                }

                //购买技能格
                public void sendBuySkillGrid(uint trumpId)
                {
                        MemoryStream ms = new MemoryStream();
                        // Only the trump id is sent; the reply handler refreshes the skill grids
                        // without reading an id from the reply.
                        Module_38.write_38_51(ms, trumpId);
                        AppNet.gameNet.send(ms, 38, 51);
                }
                //学习技能
                public void sendSkillStudy(uint id, uint bookId, uint replaceSkillId)
                {
                        MemoryStream ms = new MemoryStream();
                        // Writes id, bookId and replaceSkillId in that order. Fun_38_52 passes the
                        // returned skillId to TrumpMode.UpdateLearnSkill, the same path
                        // ReceiveLearnSkill uses for 38/7.
                        Module_38.write_38_52(ms, id, bookId, replaceSkillId);
                        AppNet.gameNet.send(ms, 38, 52);
                }
                //幻灵临时助战
                void Fun_38_50(INetData receiveData)
                {
                        TrumpAssistOnMsg_38_50 data = new TrumpAssistOnMsg_38_50();
                        data.read(receiveData.GetMemoryStream());
                        if (data.code == 0)
                        {
                                // The stored list must be read before updateTrumpAssist replaces
                                // it, because the message choice depends on the old count.
                                TrumpVo tv = TrumpMode.main.GetTrumpByTrumpId(data.id);
                                List<uint> tempList = tv.pTrump.assistList;
                                // A null list counts as 0. Old null and new [a, b] shows
                                // TrumpAssistView_400, and old [a, b, c] and new [a] shows
                                // TrumpAssistView_500. Equal sizes show nothing, even if members
                                // changed.
                                int origNum = (tempList != null) ? tempList.Count : 0;
                                int dataNum = (data.list != null) ? data.list.Count : 0;
                                if (origNum > dataNum)
                                {
                                        MessageManager.Show(LanguageManager.GetWord("TrumpAssistView_500"), MessageManager.ShowType.NORMAL);
                                }
                                else if (origNum < dataNum)
                                {
                                        MessageManager.Show(LanguageManager.GetWord("TrumpAssistView_400"), MessageManager.ShowType.NORMAL);
                                }
                                TrumpMode.main.updateTrumpAssist(data.id, data.list);
                        }
                        else {
                                ErrorCodeManager.ShowError(data.code);
                        }
                }

                //购买技能格
                void Fun_38_51(INetData receiveData)
                {
                        TrumpBuyGotSkillGridMsg_38_51 data = new TrumpBuyGotSkillGridMsg_38_51();
                        data.read(receiveData.GetMemoryStream());
                        if (data.code == 0)
                        {
                                // No field of the reply is applied; TrumpMode refreshes the grids
                                // by itself.
                                TrumpMode.main.updateTrumpSkillGrid();
                        }
                        else {
                                ErrorCodeManager.ShowError(data.code);
                        }
                }
                //学习技能
                void Fun_38_52(INetData receiveData)
                {
                        TrumpSkillStudyMsg_38_52 data = new TrumpSkillStudyMsg_38_52();
                        data.read(receiveData.GetMemoryStream());
                        if (data.code == 0)
                        {
                               TrumpMode.main.UpdateLearnSkill(data.skillId);
                        }
                        else {
                                ErrorCodeManager.ShowError(data.code);
                        }
                }

                void Fun_38_53(INetData receiveData)
                {
                        TrumpMagicMsg_38_53 data = new TrumpMagicMsg_38_53();
                        data.read(receiveData.GetMemoryStream());
                        // On success, TrumpMuHuaView is refreshed only when it is open. Error code
                        // 3852 gets the localized TrumpControl_700 text instead of the generic
                        // error lookup.
                        if (data.code == 0 && TrumpMuHuaView.main.IsOpened)
                        {
                                TrumpMuHuaView.main.SetTrumpInfo();
                        }
                        else if (data.code == 3852)
                        {
                                MessageManager.ShowError(LanguageManager.GetWord("TrumpControl_700"));
                        }
                        else
                        {
                                ErrorCodeManager.ShowError(data.code);
                        }
                }

                public void SendUpMagic(uint id, bool isAuto)
                {
                        MemoryStream ms = new MemoryStream();
                        // isAuto is written after id; the reply is handled by Fun_38_53.
                        Module_38.write_38_53(ms,id,isAuto);
                        AppNet.gameNet.send(ms, 38, 53);
                }
                void Fun_38_41(INetData receiveData)
                {
                        TrumpSkillInsightMsg_38_41 data = new TrumpSkillInsightMsg_38_41();
                        data.read(receiveData.GetMemoryStream());
                        if (data.code == 0)
                        {
                                // The returned skill book id is looked up in item config, and the
                                // notice is shown only when that lookup finds nothing. TrumpMode
                                // listeners receive update code 12 either way.
                                SysItemVo skillBar = BaseDataMgr.instance.GetDataById<SysItemVo>(data.skillBook);
                                if (skillBar == null)
                                {
                                        MessageManager.Show(LanguageManager.GetWord("TrumpControl_300"), MessageManager.ShowType.NORMAL);
                                }
                                Singleton<TrumpMode>.Instance.DataUpdate(12);
                        }
                        else
                        {
                                ErrorCodeManager.ShowError(data.code);
                        }
                        
                }

                void Fun_38_40(INetData data)
                {
                        TrumpUpgradeRebirthSkillMsg_38_40 msg = new TrumpUpgradeRebirthSkillMsg_38_40();
                        msg.read(data.GetMemoryStream());
                        // Success applies no data from the message and only notifies TrumpMode
                        // listeners with code 11.
                        if (msg.code == 0)
                        {
                                Singleton<TrumpMode>.Instance.DataUpdate(11);
                        }
                        else
                        {
                                ErrorCodeManager.ShowError(msg.code);
                        }

                }

                void Fun_38_39(INetData data)
                {
                        TrumpRebirthMsg_38_39 msg = new TrumpRebirthMsg_38_39();
                        msg.read(data.GetMemoryStream());
                        // Any nonzero code shows the fixed localized TrumpControl_600 text rather
                        // than a per-code message; success does nothing here.
                        if (msg.code != 0)
                        {
                                ErrorCodeManager.ShowError(LanguageManager.GetWord("TrumpControl_600"));
                        }

                }

                void Fun_38_38(INetData data)
                {
                        TrumpEquipUpgradeMsg_38_38 msg = new TrumpEquipUpgradeMsg_38_38();
                        msg.read(data.GetMemoryStream());
                        // The equipment replies 38/35 to 38/38 only report errors and apply
                        // nothing locally on success.
                        if (msg.code != 0)
                        {
                                ErrorCodeManager.ShowError(msg.code);
                        }
                }

                void Fun_38_37(INetData data)
                {
                        TrumpOneKeyInlayMsg_38_37 msg = new TrumpOneKeyInlayMsg_38_37();
                        msg.read(data.GetMemoryStream());
                        if (msg.code != 0)
                        {
                                ErrorCodeManager.ShowError(msg.code);
                        }
                }

                void Fun_38_36(INetData data)
                {
                        TrumpRemoveEquipMsg_38_36 msg = new TrumpRemoveEquipMsg_38_36();
                        msg.read(data.GetMemoryStream());
                        if (msg.code != 0)
                        {
                                ErrorCodeManager.ShowError(msg.code);
                        }
                }

                void Fun_38_35(INetData data)
                {
                        TrumpInlayEquipMsg_38_35 msg = new TrumpInlayEquipMsg_38_35();
                        msg.read(data.GetMemoryStream());
                        if (msg.code != 0)
                        {
                                ErrorCodeManager.ShowError(msg.code);
                        }
                }

                public void SendUpgradeRebirthSkill(uint id, byte type)
                {
                        MemoryStream ms = new MemoryStream();
                        // type is written as a single byte after id; the reply is handled by
                        // Fun_38_40.
                        Module_38.write_38_40(ms, id, type);
                        AppNet.gameNet.send(ms, 38, 40);
                }

                public void SendRebirth(uint id)
                {
                        MemoryStream ms = new MemoryStream();
                        Module_38.write_38_39(ms, id);
                        AppNet.gameNet.send(ms, 38, 39);
                }

                public void SendMelting(uint id, uint equipId,uint upgradeId)
                {
                        MemoryStream ms = new MemoryStream();
                        // Sends id, equipId and upgradeId for 38/38; the reply is handled by
                        // Fun_38_38.
                        Module_38.write_38_38(ms, id, equipId,upgradeId);
                        AppNet.gameNet.send(ms, 38, 38);
                }

                public void SendWaarAll(uint id)
                {
                        MemoryStream ms = new MemoryStream();
                        // Always writes the constant 1 as the third field of 38/37; the reply is
                        // handled by Fun_38_37.
                        Module_38.write_38_37(ms, id, 1);
                        AppNet.gameNet.send(ms, 38, 37);
                }

                public void SendWearPetEquip(uint id, uint itemId)
                {
                        MemoryStream ms = new MemoryStream();
                        // Sends the trump id and item id for 38/35; Fun_38_35 only shows errors.
                        Module_38.write_38_35(ms, id, itemId);
                        AppNet.gameNet.send(ms, 38, 35);
                }

                public void SendRemovePetEquip(uint id, uint goodsId)
                {
                        MemoryStream ms = new MemoryStream();
                        // Sends the trump id and goods id for 38/36; Fun_38_36 only shows errors.
                        Module_38.write_38_36(ms, id, goodsId);
                        AppNet.gameNet.send(ms, 38, 36);
                }

                public void SendRequestForTrumpList()
                {
                        MemoryStream memStream = new MemoryStream();
                        // Requests the full list. ReceiveTrumpList hands it to TrumpMode without
                        // checking a result code, while ReceiveTrumpListUpdate (38/8) passes on
                        // partial updates.
                        Module_38.write_38_1(memStream);
                        AppNet.gameNet.send(memStream, 38, 1);
                }

                void ReceiveTrumpList(INetData data)
                {
                        TrumpInfoMsg_38_1 msg = new TrumpInfoMsg_38_1();
                        msg.read(data.GetMemoryStream());
                        // The whole list from the reply replaces what TrumpMode holds through
                        // SetTrumpList; the message has no code check.
                        TrumpMode.main.SetTrumpList(msg.list); 
                }
      
                public void SendSummonTrump(uint trumpId)
                {
                        MemoryStream memStream = new MemoryStream();
                        // The reply is handled by ReceiveSummonTrump.
                        Module_38.write_38_2(memStream, trumpId);
                        AppNet.gameNet.send(memStream, 38, 2);
                }

                //[招回灵宠]
                public void SendHpChange(ulong petID, uint hp)
                {
                        MemoryStream memStream = new MemoryStream();
                        // petID is cast to uint, so only its low 32 bits are written.
                        Module_38.write_38_18(memStream, (uint)petID, hp);
                        AppNet.gameNet.send(memStream, 38, 18);
                }

                //[请求复活灵宠]
                public void PetRelive(uint petId)
                {
                        MemoryStream memStream = new MemoryStream();
                        Module_38.write_38_19(memStream, petId);
                        AppNet.gameNet.send(memStream, 38, 19);
                }

                void ReceiveSummonTrump(INetData data)
                {
                        TrumpGenerateMsg_38_2 msg = new TrumpGenerateMsg_38_2();
                        msg.read(data.GetMemoryStream());
                        if (msg.code != 0)
                        {
                                ErrorCodeManager.ShowError(msg.code);
                        }
                        // The newbie step is logged after every summon reply, success or not,
                        // unlike the star and quality replies, which log only on success.
                        StatisLog.SendNewbieStep(10370);
                }

                public void SendUpStarTrump(uint uid)
                {
                        MemoryStream memStream = new MemoryStream();
                        Module_38.write_38_3(memStream, uid);
                        AppNet.gameNet.send(memStream, 38, 3);
                }

                void ReceiveUpStarTrump(INetData data)
                {
                        TrumpEvolveMsg_38_3 msg = new TrumpEvolveMsg_38_3();
                        msg.read(data.GetMemoryStream());
                        // The waiting view is closed before the result check, so it also goes away
                        // on failure.
                        Singleton<WaitingView>.Instance.CloseView();
                        if (msg.code != 0)
                        {
                          ErrorCodeManager.ShowError(msg.code);
                        }
                        else
                        {
                                StatisLog.SendNewbieStep(10390);
                        }
                }

                public void SendUpQuality(uint uid)
                {
                        MemoryStream memStream = new MemoryStream();
                        Module_38.write_38_4(memStream, uid);
                        AppNet.gameNet.send(memStream, 38, 4);
                }

                void ReceiveUpQuality(INetData data)
                {
                        TrumpBreakThroughMsg_38_4 msg = new TrumpBreakThroughMsg_38_4();
                        msg.read(data.GetMemoryStream());
                        Singleton<WaitingView>.Instance.CloseView();
                        if (msg.code != 0)
                        {
                                ErrorCodeManager.ShowError(msg.code);
                        }
                        else {
                                // Looks the trump up by the reply id in the local player's own
                                // data and resets the displayed pet from it. If no such trump is
                                // found, nothing is redrawn, but the newbie step is still logged.
                                TrumpVo tv = AppMap.Instance.me.GetMeVoByType<PlayerVo>().GetLingBaoVO(msg.id);
                                if (tv != null)
                                {
                                        AppMap.Instance.me.ResetPet(tv, null);
                                }
                                StatisLog.SendNewbieStep(10380);
                        }

                }

                public void SendUpSkill(uint petId)
                {
                        MemoryStream memStream = new MemoryStream();
                        Module_38.write_38_5(memStream, petId);
                        AppNet.gameNet.send(memStream, 38, 5);
                }

                void ReceiveUpSkill(INetData data)
                {
                        TrumpUpgradeSkillMsg_38_5 msg = new TrumpUpgradeSkillMsg_38_5();
                        msg.read(data.GetMemoryStream());
                        Singleton<WaitingView>.Instance.CloseView();
                        if (msg.code != 0)
                        {
                                ErrorCodeManager.ShowError(msg.code);
                        }
                        else
                        {
                                // Writes the new talent skill straight into the cached pTrump,
                                // then notifies SkillMode with code 5 and the trump. Fun_38_34
                                // runs the same steps for a skill reset.
                                TrumpVo tv = TrumpMode.main.GetTrumpById(msg.id);
                                tv.pTrump.talentSkill = msg.skillId;
                                SkillMode.main.DataUpdateWithParam(5, tv);
                        }
                }

                //[精灵升级]
                public void SendUplv(uint uid)
                {
                        MemoryStream memStream = new MemoryStream();
                        Module_38.write_38_6(memStream, uid);
                        AppNet.gameNet.send(memStream, 38, 6);
                }

                void receiveLvUp(INetData data)
                {
                        TrumpLevelUpMsg_38_6 msg = new TrumpLevelUpMsg_38_6();
                        msg.read(data.GetMemoryStream());
                        Singleton<WaitingView>.Instance.CloseView();
                        // Level-up success changes nothing here; only errors are shown.
                        if (msg.code != 0)
                        {
                                ErrorCodeManager.ShowError(msg.code);
                        }
                }

                //[学习新技能]
                public void SendLearnSkill(uint id, uint bookId)
                {
                        MemoryStream memStream = new MemoryStream();
                        Module_38.write_38_7(memStream, id, bookId);
                        AppNet.gameNet.send(memStream, 38, 7);
                }

                void ReceiveLearnSkill(INetData data)
                {
                        TrumpUnderstandSkillMsg_38_7 msg = new TrumpUnderstandSkillMsg_38_7();
                        msg.read(data.GetMemoryStream());
                        Singleton<WaitingView>.Instance.CloseView();
                        if (msg.code != 0)
                        {
                                ErrorCodeManager.ShowError(msg.code);
                        }
                        else
                        {
                                // Success passes only the learned skill id to
                                // TrumpMode.UpdateLearnSkill.
                                TrumpMode.main.UpdateLearnSkill(msg.skillId);
                        }
                }
                //[幻灵信息列表更新]
                void ReceiveTrumpListUpdate(INetData data)
                {
                        TrumpUpdateMsg_38_8 msg = new TrumpUpdateMsg_38_8();
                        msg.read(data.GetMemoryStream());
                        // Only the changed entries in updateList are passed to TrumpMode to merge,
                        // unlike ReceiveTrumpList, which passes the full list.
                        TrumpMode.main.updateTrunpList(msg.updateList);
                }

                public void SendRequestTrumpPoint()
                {
                }

                //[精灵加点推送]
                void ReceiveTrumpPointUpdate(INetData data)
                {
                        TrumpTrumpPointMsg_38_9 msg = new TrumpTrumpPointMsg_38_9();
                        msg.read(data.GetMemoryStream());
                }

                public void SendAddSkillPoint()
                {
                }

                void ReceiveTrumpPointAdd(INetData data)
                {
                        TrumpAddTrumpPointMsg_38_10 msg = new TrumpAddTrumpPointMsg_38_10();
                        msg.read(data.GetMemoryStream());
                }

                public void SendUseTrumpExpItem(byte location, uint id, uint goodsId, ushort count)
                {
                }

                void Fun_38_11(INetData data)
                {
                        TrumpAddExpMsg_38_11 msg = new TrumpAddExpMsg_38_11();
                        msg.read(data.GetMemoryStream());
                        if (msg.code != 0)
                        {
                                ErrorCodeManager.ShowError(msg.code);
                        }
                }

                public void SendBuySkillPoint()
                {
                }

                void ReceiveBuySkillPoint(INetData data)
                {
                        TrumpBuyPointMsg_38_12 msg = new TrumpBuyPointMsg_38_12();
                        msg.read(data.GetMemoryStream());
                        Singleton<WaitingView>.Instance.CloseView();
                        if (msg.code != 0)
                        {
                                ErrorCodeManager.ShowError(msg.code);
                        }
                }

                public void ActiveAPet(uint petId)
                {
                        MemoryStream ms = new MemoryStream();
                        // petId is cast to ushort, which keeps only its low 16 bits. The reply
                        // arrives on key 5384 in ReceiveActiveAPet.
                        Module_21.write_21_8(ms, (ushort)petId);
                        AppNet.gameNet.send(ms, 21, 8);
                }

                void ReceiveActiveAPet(INetData data)
                {
                        PetActivateMsg_21_8 msg = new PetActivateMsg_21_8();
                        msg.read(data.GetMemoryStream());
                        if (msg.code != 0)
                        {
                                ErrorCodeManager.ShowError(msg.code);
                        }
                }

                /// <summary>
                /// 发送精灵聊天
                /// </summary>
                /// <param name="chatType">聊天类型</param>
                /// <param name="trumpId">幻灵Id</param>
                public void SendShowToChat(byte chatType, uint trumpId)
                {
                        // Records the send time first, then shows a local notice built from two
                        // localized words and sends the trump id with chatType. The chat line
                        // itself is added only when Fun_38_21 receives the server's reply.
                        prevSendTime = Time.time;
                        TrumpVo vo = TrumpMode.main.GetTrumpById(trumpId);
                        SysTrumpVo trumpSys = vo.SysTrump;
                        MessageManager.Show(string.Format(LanguageManager.GetWord("TrumpControl_100"), LanguageManager.GetWord("TrumpControl_200")), MessageManager.ShowType.NORMAL);
                        MemoryStream ms = new MemoryStream();
                        Module_38.write_38_21(ms, trumpId, chatType);
                        AppNet.gameNet.send(ms, 38, 21);
                }

                void Fun_38_21(INetData data)
                {
                        TrumpShowMsg_38_21 msg = new TrumpShowMsg_38_21();
                        msg.read(data.GetMemoryStream());
                        // chatText stays empty on error; it is built and used only on success.
                        string chatText = "";
                        if (msg.code == 0)
                        {
                                SysTrumpVo trumpSys = BaseDataMgr.instance.GetDataById<SysTrumpVo>(msg.trumpId);
                                // GetPetName's result is used as a format string with 0 as its
                                // single argument, and the output is the name placed in the chat
                                // line.
                                string petName = string.Format(TrumpLogic.GetPetName(msg.quality, trumpSys.name, true), 0);
                                // TrumpControl_400 receives roleId and the trump's id along with
                                // the name. These are the same two values SendGetTrumpShow takes.
                                chatText = string.Format(LanguageManager.GetWord("TrumpControl_400"), msg.roleId, msg.id, petName, LanguageManager.GetWord("TrumpControl_500"));
                                // Sender name, sex, job, level (cast to int), vip and the original
                                // chatType all come from the reply, not from the local player.
                                ChatMode.main.AddMsg(msg.roleId, msg.name, msg.sex, msg.job, (int)msg.lvl, msg.vip, chatText, msg.chatType);
                        }
                        else
                        {
                                ErrorCodeManager.ShowError(msg.code);
                        }

                }

                //幻灵评鉴鉴宠
                public void SendGetTrumpShow(ulong roleId, uint id)
                {
                        // A request for the local player's own pet is answered without a network
                        // round trip. The local id is mapped to its trumpId through TrumpMode, and
                        // the operation view is opened with true.
                        if (roleId == MeVo.instance.Id)
                        {
                                TrumpOperationView.main.OpenView(TrumpMode.main.GetTrumpById(id).trumpId, true);
                                return;
                        }
                        MemoryStream ms = new MemoryStream();
                        Module_38.write_38_22(ms, roleId, id);
                        AppNet.gameNet.send(ms, 38, 22);
                }

                public void Fun_38_22(INetData data)
                {
                        TrumpGetShowMsg_38_22 msg = new TrumpGetShowMsg_38_22();
                        msg.read(data.GetMemoryStream());
                        if (msg.code == 0)
                        {
                                // The other player's pet is built from msg.trumpInfo together with
                                // ChatMode.main.ShowRoleId, which is read when the reply arrives,
                                // not when the request was sent.
                                TrumpOperationView.main.ShowOtherPet(TrumpLogic.CreateTrumpVo(msg.trumpInfo, ChatMode.main.ShowRoleId));
                        }
                        else
                        {
                                ErrorCodeManager.ShowError(msg.code);
                        }
                       
                }

                public void SkillUnderstand(List<PKeyValue> list)
                {
                        MemoryStream ms = new MemoryStream();
                        // Each PKeyValue pair is written as given; the reply is handled by
                        // Fun_38_41.
                        Module_38.write_38_41(ms, list);
                        AppNet.gameNet.send(ms, 38, 41);
                }

                public void ResetPetSKillPoint(uint petId)
                {
                        MemoryStream ms = new MemoryStream();
                        // The reply is handled by Fun_38_34, which applies the returned talent
                        // skill the same way ReceiveUpSkill does.
                        Module_38.write_38_34(ms, petId);
                        AppNet.gameNet.send(ms, 38, 34);
                }

                public void Fun_38_34(INetData data)
                {
                        TrumpResetSkillMsg_38_34 msg = new TrumpResetSkillMsg_38_34();
                        msg.read(data.GetMemoryStream());
                        Singleton<WaitingView>.Instance.CloseView();
                        if (msg.code != 0)
                        {
                                ErrorCodeManager.ShowError(msg.code);
                        }
                        else
                        {
                                TrumpVo tv = TrumpMode.main.GetTrumpById(msg.id);
                                tv.pTrump.talentSkill = msg.skillId;
                                SkillMode.main.DataUpdateWithParam(5, tv);
                        }
                }
        }
}
