using System;

/// <summary>
///CD计时器
/// </summary>
namespace com.game.Public.core
{
    public class CDAction
    {
		/// <summary>
        /// CD
        /// </summary>
        public float CDTime;

        public float progressTime;

        public object parm;

        public CDHandler CDHandler;

        /// <summary>
        /// Action is in CD.
        /// </summary>
        /// <value><c>true</c> if is cd; otherwise, <c>false</c>.</value>
        public bool IsCD
        {
            get;
            set;
        }

	    /// <summary>
	    /// CDAction loop for Update;
	    /// </summary>
	    public void Loop()
	    {
            // Advances only when called every frame, for example from a MonoBehaviour Update. The
            // handler fires once per Start because IsCD is cleared first.
            if (IsCD)
            {
                this.progressTime += UnityEngine.Time.deltaTime;
                if (this.progressTime >= this.CDTime)
                {
                    this.IsCD = false;

                    if (this.CDHandler != null)
                    {
                        this.CDHandler(this);
                    }
                }
            }
	    }

        public CDAction()
        {
        }

        public CDAction(float time)
        {
            this.CDTime = time;
        }

	    /// <summary>
	    /// Start action.
	    /// </summary>
        public void Start()
        {
            // Restarts from zero even if a cooldown is already running.
            this.IsCD = true;
            this.progressTime = 0;
        }

	    /// <summary>
	    /// Get Current CD percebtage.
	    /// </summary>
	    public float CDRate
	    {
	        get
	        {
	            // Gives the remaining fraction, from 1 down to 0. CDTime 2 with progress 0.5 gives
	            // 0.75, and overshoot is clamped to 0.
	            var rate = this.progressTime / this.CDTime;
	            return 1 - (rate > 1 ? 1 : rate);
	        }
	    }

    }
}
