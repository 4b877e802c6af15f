/*
 * Polls up to four XInput controllers and turns state changes into ButtonStatusChanged events.
 * GamePadManager keeps one GamePadData per slot, each holding the previous and current
 * GamePadState; Poll shifts new readings into them, detects change by packet number, and compares
 * each button between the two states. The slot that changed last becomes the active one, which
 * CurrentState, PreviousState and Vibrate use. Poll must be called repeatedly, and IsButtonPressed
 * reports only what the latest Poll read.
 */
using static WelveDex.Game.GamePadManager;

namespace WelveDex.Game
{
    using System;
    using XInputDotNetPure;

    /// <summary>
    /// Slot i of _gamePadData pairs with _players[i], One to Four in order, so one loop index
    /// serves both arrays.
    /// </summary>
    public class GamePadManager
    {
        // 1st
        private readonly GamePadData[] _gamePadData;

        // 2nd
        private readonly PlayerIndex[] _players;

        // 3rd
        private int _lastActivePlayerIndex;

        // 4th
        private const int MaxPlayers = 4;

        // CONSTRUCTOR
        public GamePadManager()
        {
            // One entry per slot, created up front so Poll and IsButtonPressed find an object in
            // every slot.
            _gamePadData = new GamePadData[MaxPlayers];

            for (int i = 0; i < MaxPlayers; i++)
                _gamePadData[i] = new GamePadData();

            _players = new PlayerIndex[MaxPlayers]
            {
                                PlayerIndex.One,
                                PlayerIndex.Two,
                                PlayerIndex.Three,
                                PlayerIndex.Four
            };

            // Slot 0 is active until a Poll sees a change elsewhere. The circular dead zone is
            // passed to every GetState call in Poll and can be changed through DeadZone.
            _lastActivePlayerIndex = 0;
            DeadZone = GamePadDeadZone.Circular;
        }

        /// <summary>
        /// Raised synchronously from Poll, on the polling thread, once per button whose state
        /// flipped.
        /// </summary>
        public event ButtonStatusChangedEventHandler ButtonStatusChanged;

        /// <summary>
        /// Both states come from the active slot; before the first Poll they are the slot's initial
        /// field values.
        /// </summary>
        public GamePadState CurrentState => _gamePadData[_lastActivePlayerIndex].CurrentState;
        public GamePadState PreviousState => _gamePadData[_lastActivePlayerIndex].PreviousState;
        public GamePadDeadZone DeadZone { get; set; }
        public int LastActiveIndex => _lastActivePlayerIndex;

        /// <summary>
        /// Blocks the calling thread for mseconds while both motors of the active controller run,
        /// then stops them.
        /// </summary>
        public void Vibrate(int mseconds, double leftPower, double rightPower)
        {
            var playerIndex = _players[LastActiveIndex];

            // POWER LIMIT
            if (leftPower > 1.0)
                leftPower = 1.0;

            // Powers above 1.0 are cut to 1.0, so 1.5 becomes 1.0; the left motor gets the same
            // cap above.
            if (rightPower > 1.0)
                rightPower = 1.0;

            // The double powers are narrowed to float for SetVibration.
            GamePad.SetVibration(playerIndex, (float)leftPower, (float)rightPower);

            System.Threading.Thread.Sleep(mseconds);

            // Stops both motors; without this the controller would keep vibrating after the call
            // returns.
            GamePad.SetVibration(playerIndex, 0f, 0f);
        }

        /// <summary>
        /// Returns true when any slot's state changed since the previous Poll; playersConnected is
        /// true when at least one controller reported IsConnected.
        /// </summary>
        public bool Poll(out bool playersConnected)
        {
            playersConnected = false;

            var updatesFound = false;
            // Starts from the current active slot so it stays unchanged when no slot changed.
            var activeIndexToSet = _lastActivePlayerIndex;

            for (var index = 0; index < _players.Length; index++)
            {
                // GetState applies the dead zone held in DeadZone to the stick readings.
                var newState = GamePad.GetState(_players[index], DeadZone);

                // ORed over all slots, so one connected controller is enough to set it.
                playersConnected |= newState.IsConnected;

                var currPlayerData = _gamePadData[index];

                // Shifts the old current state into previous before the comparisons below, which
                // need both.
                currPlayerData.UpdateState(newState);

                // Equal packet numbers mean no new input for this slot, so its buttons are not
                // compared.
                if (!currPlayerData.StateChanged) continue;

                updatesFound = true;
                // Later slots overwrite earlier ones: if slots 1 and 3 both change in one Poll,
                // slot 3 becomes active.
                activeIndexToSet = index;

                // Visits every GamePadButton value; each case checks that one button and, if it
                // flipped, raises the event with its new state, Pressed or Released.
                foreach (GamePadButton button in Enum.GetValues(typeof(GamePadButton)))
                {
                    switch (button)
                    {
                        case GamePadButton.X:
                            if (currPlayerData.ButtonStatusChanged(GamePadButton.X))
                            {
                                OnButtonStatusChanged(GamePadButton.X, currPlayerData.CurrentState.Buttons.X);
                            }

                            break;
                        case GamePadButton.Y:
                            if (currPlayerData.ButtonStatusChanged(GamePadButton.Y))
                            {
                                OnButtonStatusChanged(GamePadButton.Y, currPlayerData.CurrentState.Buttons.Y);
                            }

                            break;
                        case GamePadButton.A:
                            if (currPlayerData.ButtonStatusChanged(GamePadButton.A))
                            {
                                OnButtonStatusChanged(GamePadButton.A, currPlayerData.CurrentState.Buttons.A);
                            }

                            break;
                        case GamePadButton.B:
                            if (currPlayerData.ButtonStatusChanged(GamePadButton.B))
                            {
                                OnButtonStatusChanged(GamePadButton.B, currPlayerData.CurrentState.Buttons.B);
                            }

                            break;
                        case GamePadButton.LeftShoulder:
                            if (currPlayerData.ButtonStatusChanged(GamePadButton.LeftShoulder))
                            {
                                OnButtonStatusChanged(GamePadButton.LeftShoulder, currPlayerData.CurrentState.Buttons.LeftShoulder);
                            }

                            break;
                        case GamePadButton.RightShoulder:
                            if (currPlayerData.ButtonStatusChanged(GamePadButton.RightShoulder))
                            {
                                OnButtonStatusChanged(GamePadButton.RightShoulder, currPlayerData.CurrentState.Buttons.RightShoulder);
                            }

                            break;
                        case GamePadButton.LeftStick:
                            if (currPlayerData.ButtonStatusChanged(GamePadButton.LeftStick))
                            {
                                OnButtonStatusChanged(GamePadButton.LeftStick, currPlayerData.CurrentState.Buttons.LeftStick);
                            }

                            break;
                        case GamePadButton.RightStick:
                            if (currPlayerData.ButtonStatusChanged(GamePadButton.RightStick))
                            {
                                OnButtonStatusChanged(GamePadButton.RightStick, currPlayerData.CurrentState.Buttons.RightStick);
                            }

                            break;
                        // D-pad directions are read from DPad, not Buttons.
                        case GamePadButton.DPadUp:
                            if (currPlayerData.ButtonStatusChanged(GamePadButton.DPadUp))
                            {
                                OnButtonStatusChanged(GamePadButton.DPadUp, currPlayerData.CurrentState.DPad.Up);
                            }

                            break;
                        case GamePadButton.DPadRight:
                            if (currPlayerData.ButtonStatusChanged(GamePadButton.DPadRight))
                            {
                                OnButtonStatusChanged(GamePadButton.DPadRight, currPlayerData.CurrentState.DPad.Right);
                            }

                            break;
                        case GamePadButton.DPadDown:
                            if (currPlayerData.ButtonStatusChanged(GamePadButton.DPadDown))
                            {
                                OnButtonStatusChanged(GamePadButton.DPadDown, currPlayerData.CurrentState.DPad.Down);
                            }

                            break;
                        case GamePadButton.DPadLeft:
                            if (currPlayerData.ButtonStatusChanged(GamePadButton.DPadLeft))
                            {
                                OnButtonStatusChanged(GamePadButton.DPadLeft, currPlayerData.CurrentState.DPad.Left);
                            }

                            break;
                        case GamePadButton.Back:
                            if (currPlayerData.ButtonStatusChanged(GamePadButton.Back))
                            {
                                OnButtonStatusChanged(GamePadButton.Back, currPlayerData.CurrentState.Buttons.Back);
                            }

                            break;
                        case GamePadButton.Start:
                            if (currPlayerData.ButtonStatusChanged(GamePadButton.Start))
                            {
                                OnButtonStatusChanged(GamePadButton.Start, currPlayerData.CurrentState.Buttons.Start);
                            }

                            break;
                        case GamePadButton.Guide:
                            if (currPlayerData.ButtonStatusChanged(GamePadButton.Guide))
                            {
                                OnButtonStatusChanged(GamePadButton.Guide, currPlayerData.CurrentState.Buttons.Guide);
                            }

                            break;
                    }
                }
            }

            // Set only after the loop, so CurrentState read from event handlers during this Poll
            // still belongs to the previous active slot.
            _lastActivePlayerIndex = activeIndexToSet;

            return updatesFound;
        }

        /// <summary>
        /// Reads the state stored by the last Poll without querying the device. The player index is
        /// cast to int to pick the slot, so it relies on PlayerIndex One to Four matching slots 0
        /// to 3 as in _players.
        /// </summary>
        public bool IsButtonPressed(GamePadButton button, PlayerIndex playerIndex)
        {
            ButtonState currButton;

            switch (button)
            {
                case GamePadButton.X:
                    currButton = _gamePadData[(int)playerIndex].CurrentState.Buttons.X;
                    break;
                case GamePadButton.Y:
                    currButton = _gamePadData[(int)playerIndex].CurrentState.Buttons.Y;
                    break;
                case GamePadButton.A:
                    currButton = _gamePadData[(int)playerIndex].CurrentState.Buttons.A;
                    break;
                case GamePadButton.B:
                    currButton = _gamePadData[(int)playerIndex].CurrentState.Buttons.B;
                    break;
                case GamePadButton.LeftShoulder:
                    currButton = _gamePadData[(int)playerIndex].CurrentState.Buttons.LeftShoulder;
                    break;
                case GamePadButton.RightShoulder:
                    currButton = _gamePadData[(int)playerIndex].CurrentState.Buttons.RightShoulder;
                    break;
                case GamePadButton.LeftStick:
                    currButton = _gamePadData[(int)playerIndex].CurrentState.Buttons.LeftStick;
                    break;
                case GamePadButton.RightStick:
                    currButton = _gamePadData[(int)playerIndex].CurrentState.Buttons.RightStick;
                    break;
                case GamePadButton.DPadUp:
                    currButton = _gamePadData[(int)playerIndex].CurrentState.DPad.Up;
                    break;
                case GamePadButton.DPadRight:
                    currButton = _gamePadData[(int)playerIndex].CurrentState.DPad.Right;
                    break;
                case GamePadButton.DPadDown:
                    currButton = _gamePadData[(int)playerIndex].CurrentState.DPad.Down;
                    break;
                case GamePadButton.DPadLeft:
                    currButton = _gamePadData[(int)playerIndex].CurrentState.DPad.Left;
                    break;
                case GamePadButton.Back:
                    currButton = _gamePadData[(int)playerIndex].CurrentState.Buttons.Back;
                    break;
                case GamePadButton.Start:
                    currButton = _gamePadData[(int)playerIndex].CurrentState.Buttons.Start;
                    break;
                case GamePadButton.Guide:
                    currButton = _gamePadData[(int)playerIndex].CurrentState.Buttons.Guide;
                    break;
                // Any value outside the listed buttons throws ArgumentOutOfRangeException.
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return currButton == ButtonState.Pressed;
        }

        /// <summary>
        /// Tolerance comparison for floats: two values count as equal when they differ by less than
        /// tol, 0.000001 by default.
        /// </summary>
        private static bool Equals(float val1, float val2, float tol = 0.000001f)
        {
            return Math.Abs(val1 - val2) < tol;
        }

        /// <summary>
        /// A stick is idle when both axes are within that tolerance of zero: X 0.0000005 with Y 0
        /// is idle, X 0.01 is not.
        /// </summary>
        public static bool IsStickIdle(GamePadThumbSticks.StickValue val)
        {
            return Equals(val.X, 0f) && Equals(val.Y, 0f);
        }
        #region EventHandlers

        public delegate void ButtonStatusChangedEventHandler(object source, ButtonStatusChangedEventArgs e);
        /// <summary>
        /// "Raise the ButtonStatusChanged event"
        /// </summary>
        private void OnButtonStatusChanged(GamePadButton button, ButtonState pressed)
        {
            // Does nothing when no handler is attached.
            ButtonStatusChanged?.Invoke(this, new ButtonStatusChangedEventArgs(button, pressed));
        }

        #endregion EventHandlers
    }

    /// <summary>
    /// Holds two consecutive readings of one controller; UpdateState must run once per poll so
    /// StateChanged and ButtonStatusChanged compare neighbouring readings.
    /// </summary>
    public class GamePadData
    {
        private GamePadState _prevState;
        private GamePadState _curState;

        public GamePadState CurrentState => _curState;

        public GamePadState PreviousState => _prevState;

        /// <summary>
        /// Compares packet numbers only, so any new packet counts as a change, for example a moving
        /// stick with no button change.
        /// </summary>
        public bool StateChanged => _curState.PacketNumber != _prevState.PacketNumber;

        /// <summary>
        /// The order matters: the old current state must be copied to previous before it is
        /// overwritten.
        /// </summary>
        public void UpdateState(GamePadState newState)
        {
            _prevState = _curState;
            _curState = newState;
        }

        /// <summary>
        /// True when the button differs between the two readings in either direction, a press or a
        /// release.
        /// </summary>
        public bool ButtonStatusChanged(GamePadButton gamePadButton)
        {
            switch (gamePadButton)
            {
                case GamePadButton.X:
                    return _curState.Buttons.X != _prevState.Buttons.X;
                case GamePadButton.Y:
                    return _curState.Buttons.Y != _prevState.Buttons.Y;
                case GamePadButton.A:
                    return _curState.Buttons.A != _prevState.Buttons.A;
                case GamePadButton.B:
                    return _curState.Buttons.B != _prevState.Buttons.B;
                case GamePadButton.LeftShoulder:
                    return _curState.Buttons.LeftShoulder != _prevState.Buttons.LeftShoulder;
                case GamePadButton.RightShoulder:
                    return _curState.Buttons.RightShoulder != _prevState.Buttons.RightShoulder;
                case GamePadButton.LeftStick:
                    return _curState.Buttons.LeftStick != _prevState.Buttons.LeftStick;
                case GamePadButton.RightStick:
                    return _curState.Buttons.RightStick != _prevState.Buttons.RightStick;
                case GamePadButton.DPadUp:
                    return _curState.DPad.Up != _prevState.DPad.Up;
                case GamePadButton.DPadRight:
                    return _curState.DPad.Right != _prevState.DPad.Right;
                case GamePadButton.DPadDown:
                    return _curState.DPad.Down != _prevState.DPad.Down;
                case GamePadButton.DPadLeft:
                    return _curState.DPad.Left != _prevState.DPad.Left;
                case GamePadButton.Back:
                    return _curState.Buttons.Back != _prevState.Buttons.Back;
                case GamePadButton.Start:
                    return _curState.Buttons.Start != _prevState.Buttons.Start;
                case GamePadButton.Guide:
                    return _curState.Buttons.Guide != _prevState.Buttons.Guide;
                default:
                    // Unlisted buttons throw, naming the parameter and its value.
                    throw new ArgumentOutOfRangeException(nameof(gamePadButton), gamePadButton, null);
            }
        }
    }

    // CUSTOM EVENT ARGS
    public class ButtonStatusChangedEventArgs : EventArgs
    {
        /// <summary>
        /// button is the button that flipped; buttonState is its new state taken from the current
        /// reading.
        /// </summary>
        public ButtonStatusChangedEventArgs(GamePadButton button, ButtonState buttonState)
        {
            Button = button;
            ButtonState = buttonState;
        }

        public GamePadButton Button { get; }
        public ButtonState ButtonState { get; }
    }
}
