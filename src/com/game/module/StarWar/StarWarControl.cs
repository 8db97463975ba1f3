/*
 * Connects the star-war feature to the server: GetTask, TaskAccept and TaskCommit write module 112
 * requests, and six registered handlers read replies and push event time, task lists and
 * announcements into StarWarMode. GetTask opens WaitingView, and Fun_112_2 closes it when the task
 * list arrives, so the two work as one request and reply pair. Accept and commit replies are
 * checked only for a nonzero error code.
 */
using Proto;
using com.game.module.test;
using com.net.interfaces;
using System.IO;
using com.net;
using com.game.Public.Message;
using Com.Game.Module.Waiting;

namespace com.game.module.StarWar
{

    class StarWarControl : BaseControl<StarWarControl>
    {

        protected override void NetListener()
        {
            AppNet.main.addCMD("28673", Fun_112_1);
            AppNet.main.addCMD("28674", Fun_112_2);
            AppNet.main.addCMD("28675", Fun_112_3);
            AppNet.main.addCMD("28676", Fun_112_4);
            AppNet.main.addCMD("28677", Fun_112_5);
            AppNet.main.addCMD("28678", Fun_112_6);
        }

        void Fun_112_6(INetData data)
        {
            StarWarBossBornMsg_112_6 l_data = new StarWarBossBornMsg_112_6();
            l_data.read(data.GetMemoryStream());
            // The message is read, but only a null text is forwarded; StarWarMode raises
            // UPDATE_MESSAGE, and StarWarFightView answers by showing its message label for five
            // seconds.
            Singleton<StarWarMode>.Instance.OnShowMessage(null);
        }

        void Fun_112_5(INetData data)
        {
            StarWarTaskCommitMsg_112_5 l_data = new StarWarTaskCommitMsg_112_5();
            l_data.read(data.GetMemoryStream());
            // A nonzero code shows the error and stops; on code 0 this handler does nothing more.
            if (l_data.code != 0)
            {
                ErrorCodeManager.ShowError(l_data.code);
                return;
            }
        }

        void Fun_112_4(INetData data)
        {
            StarWarTaskAcceptMsg_112_4 l_data = new StarWarTaskAcceptMsg_112_4();
            l_data.read(data.GetMemoryStream());
            if (l_data.code != 0)
            {
                ErrorCodeManager.ShowError(l_data.code);
                return;
            }
        }

        void Fun_112_3(INetData data)
        {
            StarWarTaskUpdateMsg_112_3 l_data = new StarWarTaskUpdateMsg_112_3();
            l_data.read(data.GetMemoryStream());
            // StarWarMode merges these entries by taskId into the list it already holds.
            Singleton<StarWarMode>.Instance.UpdateTask(l_data.list);
        }

        void Fun_112_2(INetData data)
        {
            // Closes the waiting screen that GetTask opened before the list is read.
            Singleton<WaitingView>.Instance.CloseView();
            StarWarTaskMsg_112_2 l_data = new StarWarTaskMsg_112_2();
            l_data.read(data.GetMemoryStream());
            // Replaces the mode's task list as a whole.
            Singleton<StarWarMode>.Instance.OnTask(l_data.list);
        }

        void Fun_112_1(INetData data)
        {
            StarWarStateMsg_112_1 l_data = new StarWarStateMsg_112_1();
            l_data.read(data.GetMemoryStream());
            // time is a number of seconds, which OnState adds to realtimeSinceStartup to get the
            // end time.
            Singleton<StarWarMode>.Instance.OnState(l_data.time);
        }

        public void GetTask()
        {
            Singleton<WaitingView>.Instance.OpenView();
            MemoryStream l_stream = new MemoryStream();
            Module_112.write_112_2(l_stream);
            AppNet.gameNet.send(l_stream, 112, 2);
        }

        public void TaskAccept(byte taskId)
        {
            MemoryStream l_stream = new MemoryStream();
            Module_112.write_112_4(l_stream, taskId);
            AppNet.gameNet.send(l_stream, 112, 4);
        }

        public void TaskCommit(byte taskId)
        {
            MemoryStream l_stream = new MemoryStream();
            Module_112.write_112_5(l_stream, taskId);
            AppNet.gameNet.send(l_stream, 112, 5);
        }

    }
}
