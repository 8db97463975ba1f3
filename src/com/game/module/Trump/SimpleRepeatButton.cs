/*
 * Turns a held press into one callback. Start attaches a Button and routes its press state into
 * OnButtonPress. While the press lasts, Update adds up time, and once that reaches holdTime it
 * calls onRepeatPress a single time and stops counting until the next press. Letting go calls
 * onRelease, and both callbacks receive the object stored through SetData.
 */
using UnityEngine;

namespace Com.Game.Module.Trump
{
    public class SimpleRepeatButton : MonoBehaviour
    {

        public float holdTime = 0.5f;
        public RepeatPressDelegate onRepeatPress;
        public ReleaseDelegate onRelease;
        private bool isPress;
        private Button button;
        float time;
        object data;
        void Awake()
        {

        }
        void Start()
        {
            button = NGUITools.AddMissingComponent<Button>(gameObject);
            button.onPress = OnButtonPress;
        }
        void OnDestroy()
        {
            if (button != null)
            {
                button.onPress = null;
            }
            // Unhooking the button and dropping the callbacks and data stops a destroyed component
            // from being called back or holding references.
            data = null;
            onRelease = null;
            onRepeatPress = null;
            button = null;
        }
        void Update()
        {
            if (isPress)
            {
                time += Time.deltaTime;
                if (time >= holdTime)
                {
                    if (onRepeatPress != null)
                    {
                        onRepeatPress(gameObject, data);
                    }
                    // Clearing isPress makes the hold callback fire once per press. With holdTime
                    // 0.5 and a two-second hold, it runs once, at about 0.5 s.
                    isPress = false;
                    time = 0;
                }
            }
        }

        private void OnButtonPress(GameObject go, bool state)
        {
            isPress = state;
            // The timer restarts on both press and release, so each new press counts from zero.
            time = 0;
            if (!state)
            {
                if (onRelease != null)
                {
                    // This runs on every release, including one that comes after the hold callback
                    // has already fired.
                    onRelease(gameObject, data);
                }
            }
        }

        public delegate void RepeatPressDelegate(GameObject go, object data = null);

        public delegate void ReleaseDelegate(GameObject go, object data = null);

        public void SetData(object obj)
        {
            data = obj;
        }
    }
}
