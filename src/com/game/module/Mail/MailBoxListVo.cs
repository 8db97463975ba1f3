/*
 * Keeps a mailbox's full mail list and two cached subsets of it: mail with sort 1 and mail with
 * sort 3. Each subset getter tops up its cache from MailList on every read. Entries removed from
 * MailList stay cached until Clear empties the matching cache.
 */
using System;
using System.Collections.Generic;

namespace com.game.module.Mail
{
    public class MailBoxListVo
    {

        #region 对象
        private uint totalCount = 0;
        private List<PCustomDataType.PMailBasicInfo> mailList = new List<PCustomDataType.PMailBasicInfo>();
        private List<PCustomDataType.PMailBasicInfo> listMail = new List<PCustomDataType.PMailBasicInfo>();
        private List<PCustomDataType.PMailBasicInfo> listFlower = new List<PCustomDataType.PMailBasicInfo>();
        public MailBoxListVo()
        {

        }
        #endregion

        #region 属性

        public uint TotalCount
        {
            get { return totalCount; }
            set { totalCount = value; }
        }

        public List<PCustomDataType.PMailBasicInfo> MailList
        {
            get { return mailList; }
            set { mailList = value; }
        }

        /// <summary>
        /// 清理邮件
        /// </summary>
        public void Clear(byte type)
        {
            // Any type other than 1 empties the sort-3 cache; reading through ListGuild first tops
            // it up from MailList, then clears it.
            if (type == 1) listMail.Clear();
            else ListGuild.Clear();

            // Walks backward so RemoveAt does not shift entries not yet checked; removing index 3
            // of 5 leaves indices 0 to 2 in place.
            for (int i = MailList.Count - 1; i >= 0; i--)
            {
                if (MailList[i].sort == type)
                {
                    MailList.RemoveAt(i);
                }
            }
        }
        #endregion

        #region 功能

        public List<PCustomDataType.PMailBasicInfo> ListMail
        {
            get
            {
                foreach (PCustomDataType.PMailBasicInfo vo in MailList)
                {
                    // The Contains check keeps repeated reads from adding the same entry twice.
                    if (vo.sort == 1 && listMail.Contains(vo) == false)
                        listMail.Add(vo);
                }
                return listMail;
            }
            set { listMail = value; }
        }
        public List<PCustomDataType.PMailBasicInfo> ListGuild
        {
            get
            {
                foreach (PCustomDataType.PMailBasicInfo vo in MailList)
                {
                    if (vo.sort == 3 && listFlower.Contains(vo) == false)
                        listFlower.Add(vo);
                }
                return listFlower;
            }
            set { listFlower = value; }
        }
        #endregion
    }
}
