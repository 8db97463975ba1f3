/*
 * Takes JSON messages from the native iOS purchase layer in IOSPaymentCallBack. When a purchase
 * completes, it stores the receipt in PlayerPrefs and then uploads every receipt stored for the
 * current role. Pending orders are kept as a '|'-joined id list under the role key, and each id is
 * also its own PlayerPrefs key holding that order's JSON body. RemoveOrder deletes both entries
 * once an order is done. Until then, SendOrders resends every listed order, so a receipt from an
 * earlier upload goes out again on each later call. Instance is only set in Awake.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using com.game.vo;
using LitJson;
using System.IO;
using Proto;
using UnityEngine;
using com.game.Public.Message;
using Assets.Plugins;
using com.game.module.test;
using com.game.module.effect;
using com.game.utils;
using static com.game.AppNet;

namespace Assets.Plugins.SDKManager
{
    public class IOSPaymentManager : MonoBehaviour
    {
        /// <summary>
        /// Set when the native side reports "RequestProductsFinish"; nothing in this class sets it
        /// back to false.
        /// </summary>
        public static bool IsProductionLoaded = false;
        public static bool IsGetReceiptDataAck = false;

        public static IOSPaymentManager Instance
        {
            get;
            private set;
        }

        void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// Reads event, roleKey, identifier and receipt-data from the JSON before the switch, so
        /// every event's message is expected to carry all four keys.
        /// </summary>
        void IOSPaymentCallBack(string data)
        {
            Debug.Log("IPhone payment callback :" + data);
            JsonData jd = JsonMapper.ToObject(data);
            if (jd != null)
            {
                string eventType = jd["event"].ToString();
                string roleKey = jd["roleKey"].ToString();
                string identifier = jd["identifier"].ToString();
                string binData = jd["receipt-data"].ToString();
                switch (eventType)
                {
                    case "RequestProductsFinish":
                        IsProductionLoaded = true;
                        break;
                    case "PE_PAYMENT_PURCHASING":
                        break;
                    // The event name is compared exactly as written here, so the native side must
                    // send this same text.
                    case "PE_PAYMENT_PURCHAED":
                        {
                            if (binData.Length > 0)
                            {
                                // Wraps the receipt as {"receipt-data":"..."}; the doubled braces
                                // are format escapes for literal braces, so binData "abc" becomes
                                // {"receipt-data":"abc"}.
                                string orderData = string.Format("{{\"receipt-data\":\"{0}\"}}", binData);

                                // Saving before sending keeps the receipt stored, so later
                                // SendOrders calls upload it again until RemoveOrder drops it.
                                SaveOrder(roleKey, identifier, orderData);
                                SendOrders();
                            }
                        }
                        break;
                    case "PE_PAYMENT_FAILED":
                        MessageManager.Show(LanguageManager.GetWord("IOSPaymentManager_100"));
                        break;
                    case "PE_PAYMENT_RESTORED":
                        break;
                    case "PE_PAYMENT_REMOVED":
                        break;
                }
            }
        }

        /// <summary>
        /// Key holding the current role's order list; serverId 3 and Id 1001 give "3_1001".
        /// </summary>
        private string CurRoleKey
        {
            get
            {
                return MeVo.instance.serverId + "_" + MeVo.instance.Id;
            }
        }

        private void SaveOrder(string roleKey, string orderId, string data)
        {
            // An empty roleKey from the native side falls back to the current role; an empty order
            // id saves nothing at all.
            if (string.IsNullOrEmpty(roleKey)) roleKey = CurRoleKey;
            if (string.IsNullOrEmpty(orderId)) return;
            string orderIds = PlayerPrefs.GetString(roleKey, string.Empty);
            // Each id is prefixed with '|', giving "|idA|idB"; readers split with
            // RemoveEmptyEntries so the leading empty piece is dropped. Saving the same id twice
            // lists it twice.
            orderIds += '|' + orderId;
            PlayerPrefs.SetString(roleKey, orderIds);
            PlayerPrefs.SetString(orderId, data);
        }
        /// <summary>
        /// 充值完成之后，移除订单
        /// </summary>
        public void RemoveOrder(string orderId)
        {
            PlayerPrefs.DeleteKey(orderId);

            // Only the current role's list is rewritten, and only when it is not empty.
            string orderIds = PlayerPrefs.GetString(CurRoleKey, string.Empty);
            if (!string.IsNullOrEmpty(orderIds))
            {
                List<string> idsList = orderIds.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                if (idsList.Contains(orderId))
                {
                    // List.Remove drops just the first match, so other copies of a duplicated id
                    // stay listed.
                    idsList.Remove(orderId);
                }
                // Rebuilds the list in the same "|a|b" form; removing the last id stores an empty
                // string.
                orderIds = string.Empty;
                foreach (var item in idsList)
                {
                    orderIds += '|' + item;
                }
                PlayerPrefs.SetString(CurRoleKey, orderIds);
            }
        }

        /// <summary>
        /// 上传充值订单
        /// </summary>
        public void SendOrders()
        {
            string orderIds = PlayerPrefs.GetString(CurRoleKey, string.Empty);
            if (!string.IsNullOrEmpty(orderIds))
            {
                string[] IDList = orderIds.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

                foreach (var orderId in IDList)
                {
                    // A listed id with no stored body reads back as the empty string, which is
                    // still sent.
                    string orderData = PlayerPrefs.GetString(orderId);
                    SendOrder(orderData);
                }
            }
        }

        /// <summary>
        /// 上传充值订单凭证字符串到服务器
        /// </summary>
        private void SendOrder(string orderData)
        {
            // Serialises the receipt string with Module_45 and sends it as message 45, sub-id 1,
            // through gameNet; no reply is waited for here.
            MemoryStream ms = new MemoryStream();
            Module_45.write_45_1(ms, orderData);
            gameNet.send(ms, 45, 1);
        }
    }
}
