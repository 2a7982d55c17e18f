/*
 * Turns polled game pad state into press events: each Check reads the pressed buttons and raises
 * Pressed when exactly one is down and it differs from the last one reported.
 */
using System;

namespace KeyConfig.GamePadApi
{
    public class PadMonitor
    {
        private GamePad _gamePad;

        public event EventHandler<DataEventArgs<int>> Pressed;

        /// <summary>
        /// This holds the last reported button, and is null after every button is released. Holding
        /// 3 raises one event, and pressing 3 again after release raises another. Adding a second
        /// button while 3 is held raises nothing.
        /// </summary>
        int? last = null;

        public PadMonitor(GamePad gamePad)
        {
            if (gamePad == null)
            {
                throw new ArgumentNullException("gamePad");
            }
            _gamePad = gamePad;
        }

        public void Check()
        {
            var pressedList = _gamePad.GetPressed();
            if (pressedList.Count == 1)
            {
                var now = pressedList[0];
                if (last != now || last == null)
                {
                    OnPressed(new DataEventArgs<int>(now));
                    last = now;
                }
            }
            else if (pressedList.Count == 0)
            {
                last = null;
            }
        }

        protected virtual void OnPressed(DataEventArgs<int> e)
        {
            if (Pressed != null)
            {
                Pressed(this, e);
            }
        }
    }

    public class DataEventArgs<T> : EventArgs
    {
        public DataEventArgs(T value)
        {
            Value = value;
        }

        public T Value { get; private set; }
    }
}
