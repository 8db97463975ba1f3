/*
 * Lists the wedding log and the weddings now running. Init asks MarryControl for both lists.
 * MarryMode answers with UPDATE_WEDDINGS, and DataUpdated then reads
 * MarryShowLogAndCurrentWeddingsMsg. The log section reuses or clones grid rows named by index and
 * hides the surplus ones. Each log row shows a time and a localized line picked by the log type.
 * The current section fills up to six fixed slots with the couple's names, a time and a button
 * that opens MarryPrayView, and each section shows its "none" placeholder when its list is empty.
 */
using System;
using System.Linq;
using com.game.module.test;
using UnityEngine;
using com.game.data;
using com.game.utils;
using com.game.vo;

namespace com.game.module.marry
{
    public class MarryWeddingsView : BaseView<MarryWeddingsView>
    {

        public MarryWeddingsView()
        {
        }

        public override string url
        {
            get { return "UI/Marry/MarryWeddings.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override int panelID
        {
            get
            {
                return 112;
            }
        }


        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate(GameObject obj) { CloseView(); };

            Singleton<MarryControl>.Instance.ShowLogAndCurrentWeddings();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<MarryMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MarryMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (code == MarryMode.UPDATE_WEDDINGS)
            {
                GameObject none = FindChild("list0/none");
                // The placeholder shows exactly when the log list is empty and is hidden
                // otherwise.
                none.SetActive(Singleton<MarryMode>.Instance.MarryShowLogAndCurrentWeddingsMsg.logList.Count <= 0);
                UIGrid grid = FindInChild<UIGrid>("list0/grid");
                GameObject cell0 = null;

                // Loops to the larger of the log count and the existing row count, so rows left
                // over from a longer earlier log are reached and hidden.
                for (int i = 0; i < Singleton<MarryMode>.Instance.MarryShowLogAndCurrentWeddingsMsg.logList.Count ||
                                 i < grid.transform.childCount; i++)
                {
                    var child = FindChild("list0/grid/" + i);
                    if (i < Singleton<MarryMode>.Instance.MarryShowLogAndCurrentWeddingsMsg.logList.Count)
                    {
                        PCustomDataType.PMarryLog marryLog = Singleton<MarryMode>.Instance.MarryShowLogAndCurrentWeddingsMsg.logList[i];

                        if (child == null)
                        {
                            // A missing row is cloned from the last existing row met in this pass,
                            // then renamed to its index so later lookups find it.
                            child = NGUITools.AddChild(grid.gameObject, cell0);
                        }
                        else
                        {
                            cell0 = child;
                        }

                        child.SetActive(true);

                        child.name = "" + i;

                        string nameA = String.Format("[1094e9]{0}[-]", marryLog.nameA);
                        string nameB = String.Format("[1094e9]{0}[-]", marryLog.nameB);
                        // Log types other than 1, 2 and 3 leave name null, which concatenates as
                        // empty, so the row shows only the time.
                        string name = null;
                        if (marryLog.type == 1)
                        {
                            name = String.Format(LanguageManager.GetWord("MarryWeddingsView_100"), nameA, nameB);
                        }
                        else if (marryLog.type == 2)
                        {
                            name = String.Format(LanguageManager.GetWord("MarryWeddingsView_200"), nameA, nameB);
                        }
                        else if (marryLog.type == 3)
                        {
                            name = String.Format(LanguageManager.GetWord("MarryWeddingsView_300"), nameA, nameB);
                        }

                        var formattedText = TimeUtil.GetTimeHhmm(marryLog.time);
                        // The label is on the row object itself, not a child; the time gets a
                        // colour tag and is followed by four spaces.
                        child.GetComponent<UILabel>().text = "[279800]" + formattedText + "[-]    " + name;
                    }
                    else
                    {
                        child.SetActive(false);
                    }
                }
                grid.Reposition();


                none = FindChild("list1/none");
                none.SetActive(Singleton<MarryMode>.Instance.MarryShowLogAndCurrentWeddingsMsg.currentList.Count <= 0);

                // Six fixed slots named list1/0 to list1/5; current weddings past the sixth are
                // not shown, and unused slots are hidden.
                for (int i = 0; i < 6; i++)
                {
                    var child = FindChild("list1/" + i);
                    if (i < Singleton<MarryMode>.Instance.MarryShowLogAndCurrentWeddingsMsg.currentList.Count)
                    {
                        child.SetActive(true);

                        PCustomDataType.PCurrentWedding currentWedding = Singleton<MarryMode>.Instance.MarryShowLogAndCurrentWeddingsMsg.currentList[i];

                        string nameA = String.Format("[1094e9]{0}[-]", currentWedding.nameA);
                        string nameB = String.Format("[1094e9]{0}[-]", currentWedding.nameB);

                        // The wedding time is cast to ushort and formatted as mm:ss by extoTime.
                        NGUITools.FindInChild<UILabel>(child, "label").text = String.Format(LanguageManager.GetWord("MarryWeddingsView_400"), nameA, nameB, extoTime((ushort)currentWedding.time));


                        Button btn = NGUITools.FindInChild<Button>(child, "btn_ok");

                        // The button is pressable only while the wedding is going, and its label
                        // switches between two localized texts to match.
                        btn.isEnabled = currentWedding.isGoing;

                        if (currentWedding.isGoing)
                        {
                            btn.label.text = LanguageManager.GetWord("MarryWeddingsView_500");
                        }
                        else
                        {
                            btn.label.text = LanguageManager.GetWord("MarryWeddingsView_600");
                        }

                        // MarryPrayView gets no argument here and reads its couple from
                        // MarryMode.MarryWeddingStateMsg.
                        btn.onClick = delegate(GameObject obj)
                        {
                            Singleton<MarryPrayView>.Instance.OpenView();
                        };

                        // Either partner of the wedding sees no button in their own slot.
                        if (MeVo.instance.Id == currentWedding.ridA || MeVo.instance.Id == currentWedding.ridB)
                        {
                            btn.SetActive(false);
                        }
                        else
                        {

                            btn.SetActive(true);
                        }
                    }
                    else
                    {
                        child.SetActive(false);
                    }
                }

            }
        }

        /// <summary>
        /// Splits a count of seconds into zero-padded minutes and seconds; e.g. 125 gives 02:05,
        /// and 3600 gives 60:00 because minutes are not wrapped into hours.
        /// </summary>
        private string extoTime(ushort time)
        {
            ushort min = (ushort)(time / 60);
            ushort sec = (ushort)(time % 60);

            return String.Format("{0:D2}:{1:D2}", min, sec);
        }
    }
}
