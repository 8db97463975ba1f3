/*
 * Keeps a process-wide server clock: assigning Timestamp stores the value and restarts a timer
 * that adds one each second, so reads advance with elapsed time since the last assignment.
 */
namespace com.game.module.SystemData
{
    public class ServerTime
    {
        private static ServerTime _instance;

        private int _timestamp;

        public int Timestamp
        {
            get { return _timestamp; }
            set
            {
                _timestamp = value;
                vp_Timer.CancelAll("UpdateServerTime");//先取消之前的在开始，保证只在这开始新的
                // The first tick comes one second after the assignment, for up to 10,000,000
                // ticks.
                vp_Timer.In(1f, UpdateServerTime, 10000000, 1f);
            }
        }

        private void UpdateServerTime()
        {
            _timestamp++;
        }

        public static ServerTime Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ServerTime();
                }
                return _instance;
            }
            set { _instance = value; }
        }
    }
}
