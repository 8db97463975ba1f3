/*
 * Shows a paged, checkable list of invite candidates from ActivityMode and starts the invite from
 * the selected entries. Grid rows are pooled, with the scene's template row as the first entry:
 * UpdateInviteInfo grows the pool to the friend count, names each row by its index, and hides the
 * spare rows. AddMoreOnClick moves ActivityMode's current page forward and refreshes the list.
 * InviteOnClick reads the row names back as indexes into the same friend list, writes the chosen
 * user ids to a file and then calls the SDK's invite function.
 */
using UnityEngine;

using com.game.module.test;
using System;
using com.game.Public.Message;
using System.Collections.Generic;
using System.IO;
using MySDKManager = com.game.Main.MySDKManager;

namespace Com.Game.Module.Activity
{
	public class FbFriendListView : BaseView<FbFriendListView> 
	{
        private Button btnOk;
        public UIScrollView scrollView;
        public UIGrid grid;
        public GameObject baseGridItem;
        /// <summary>
        /// Pool of grid rows. Index 0 is the template row itself, and the clones are appended after
        /// it.
        /// </summary>
        List<GameObject> inviteFriends;

        private Button btnClose;
        private Button btnInvite;

        public override string url
        {
            get
            {
                return "UI/Activity/FbInviteFriendList.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {

            btnClose = FindInChild<Button>("btn_close");
            btnClose.onClick = (GameObject obj) => {
                CloseView();
            };

            btnInvite = FindInChild<Button>("btn_ok");
            btnInvite.onClick = InviteOnClick;

            // The template row starts hidden and unchecked. UpdateInviteInfo shows it again as the
            // first row once there is at least one friend.
            baseGridItem = FindChild("right_invite/grid/1");
            baseGridItem.SetActive(false);
            NGUITools.FindInChild<UIToggle>(baseGridItem, "ckbSelect").value = false;

            inviteFriends = new List<GameObject>();

            scrollView = FindInChild<UIScrollView>("right_invite");
            grid = FindInChild<UIGrid>("right_invite/grid");

            addMore = FindChild("right_invite/grid/z");
            addMore.GetComponent<UIWidgetContainer>().onClick = AddMoreOnClick;

            // Because the template is counted as a pooled row, one friend needs no clone.
            inviteFriends.Add(baseGridItem);

            
        }

        public override void RegisterUpdateHandler()
        {
        }

        public override void CancelUpdateHandler()
        {
        }

        protected override void HandleAfterOpenView()
        {
            // Only a fresh open asks for the scroll position to reset, so loading more pages keeps
            // the user's place.
            resetScrollView = true;

            Singleton<ActivityMode>.Instance.FbInviteCurPage = 1;
            UpdateInviteInfo();
        }

        void UpdateInviteInfo()
        {
            // The list is read again on every refresh. After a page change it should contain at
            // least as many entries as there are rows to fill.
            List<InviteFriend> friends = Singleton<ActivityMode>.Instance.GetInviteFriends;
            if (friends == null)
            {
                return;
            }

            int friendCount = friends.Count;
            int itemCount = inviteFriends.Count;

            
            // Creates only the missing rows. For example, 7 friends and 3 pooled rows makes 4
            // clones; when the difference is zero or negative, no clones are made.
            for (int i = 0, max = friendCount - itemCount; i < max; i++)
            {
                GameObject go = GameObject.Instantiate(baseGridItem) as GameObject;
                go.transform.parent = grid.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;

                // Clones copy the template, which may be a visible, already checked row, so the
                // new row's checkbox is cleared.
                NGUITools.FindInChild<UIToggle>(go, "ckbSelect").value = false;

                inviteFriends.Add(go);
            }

            
            for(int i = 0;i < inviteFriends.Count;i++)
            {
                if (i < friendCount)
                {
                    inviteFriends[i].SetActive(true);
                    // Padding to four digits gives names like item_0012. InviteOnClick turns that
                    // back into index 12 of the friend list.
                    inviteFriends[i].name = "item_" + i.ToString().PadLeft(4,'0');
                    NGUITools.FindInChild<UILabel>(inviteFriends[i], "ckbSelect/label").text = friends[i].name;
                }
                else
                {
                    inviteFriends[i].SetActive(false);
                }

            }

            // The add-more entry stays visible only while the current page is below the total page
            // count.
            addMore.SetActive(Singleton<ActivityMode>.Instance.FbInviteCurPage < Singleton<ActivityMode>.Instance.FbInviteTotalPage);

            grid.Reposition();
            // The flag is cleared after one reset, so only the first refresh after opening jumps
            // back to the top.
            if (resetScrollView)
            {
                scrollView.ResetPosition();
                resetScrollView = false;
            }
            
        }

        GameObject addMore;
        /// <summary>
        /// Does nothing on the last page; otherwise it moves one page forward and rebuilds the
        /// rows.
        /// </summary>
        void AddMoreOnClick(GameObject go)
        {
            if (Singleton<ActivityMode>.Instance.FbInviteCurPage < Singleton<ActivityMode>.Instance.FbInviteTotalPage)
            {
                Singleton<ActivityMode>.Instance.FbInviteCurPage += 1;
                UpdateInviteInfo();
            }
        }


        bool resetScrollView = false;

        void InviteOnClick(GameObject go)
        {
            // The selected ids are handed over through this file in the app's persistent data
            // folder, not through the extFunc argument, which is empty.
            String fileName = Application.persistentDataPath + "/fb_to_invite_friend_list.txt";
            
            List<string> inviteUsers = new List<string>();
            List<string> inviteNames = new List<string>();

            // Walks the grid's children rather than the pool. Hidden rows, and children with no
            // ckbSelect object, are skipped.
            for (int i = 0, max = grid.transform.childCount; i < max; ++i)
            {
                Transform t = grid.transform.GetChild(i);
                if (NGUITools.GetActive(t.gameObject))
                {
                    

                    GameObject cbSelect = NGUITools.FindChild(t.gameObject, "ckbSelect");
                    if (cbSelect != null)
                    {
                        UIToggle cb = cbSelect.GetComponent<UIToggle>();

                        if (cb.value)
                        {
                            // Turns the row name back into its friend index: "item_0012" becomes
                            // "0012", which parses to 12.
                            int index = int.Parse(t.name.Replace("item_",String.Empty));

                            inviteUsers.Add(Singleton<ActivityMode>.Instance.GetInviteFriends[index].userid);
                            inviteNames.Add(Singleton<ActivityMode>.Instance.GetInviteFriends[index].name);
                        }
                        
                    }

                    
                }


            }


            // With nothing checked, it shows a message and writes no file.
            if(inviteUsers.Count == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("FbFriendListView_100"));
                return;
            }
            
            // The names are joined with the "#@$" separator and kept on ActivityMode, while the
            // file gets the user ids joined with commas.
            Singleton<ActivityMode>.Instance.TempInviteUsers = string.Join("#@$",inviteNames.ToArray());

            File.WriteAllText(fileName, string.Join(",",inviteUsers.ToArray()));
            MySDKManager.extFunc("fb_invite_friends", string.Empty);

            
        }



        /// <summary>
        /// Creates or overwrites the file with the given bytes and returns true only after the
        /// write and flush complete. An IOException is logged and returns false, other exceptions
        /// pass to the caller, and the stream is closed in every case.
        /// </summary>
        private static bool CreateFile(string fileName, byte[] bytes)
        {
            Stream strm = null;
            bool bSucess = false;
            try
            {
                FileInfo info = new FileInfo(fileName);
                strm = new FileStream(info.FullName, FileMode.Create, FileAccess.Write);
                strm.Write(bytes, 0, bytes.Length);

                strm.Flush();
                bSucess = true;
            }
            catch (IOException e)
            {
                Debug.LogError("写文件失败:" + e.Message);
            }
            finally
            {
                // 如果没有正确关闭流，则关闭  
                if (strm != null)
                {
                    strm.Close();
                    strm.Dispose();
                }
            }
            return bSucess;
        }
    }
}
