/*
 * Turns polled controller state into press events. Each Check call reads the buttons the GamePad
 * currently reports as pressed. Pressed is raised only when exactly one button is down and it
 * differs from the last one reported.
 */
using System;
using KeyConfig.GamePadApi;

namespace KeyConfig
{
    /// <summary>
    /// コントローラの入力を監視するオブジェクト
    /// </summary>
    public class PadMonitor
    {
        private GamePad _gamePad;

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
            // With two or more buttons held, last stays unchanged. For example, A, then A+B, then
            // A alone gives only one event for A.
            if (pressedList.Count == 1)
            {
                var button = pressedList[0];
                if (last != button || !last.HasValue)
                {
                    OnPressed(new DataEventArgs<int>(button));
                    last = button;
                }
            }
            else if (pressedList.Count == 0)
            {
                // A full release clears last, so the same button can fire again.
                last = null;
            }
        }

        int? last = null;

        public event EventHandler<DataEventArgs<int>> Pressed;
        protected virtual void OnPressed(DataEventArgs<int> e)
        {
            if (Pressed != null)
            {
                Pressed(this, e);
            }
        }
    }
}
