// Stand-in for XInputDotNetPure, the managed wrapper over the native XInput gamepad library (Windows only,
// not served by any feed here). Only the members part 049 calls. No gamepad is ever attached: GetState
// reports a disconnected pad with every button released and the sticks at rest; SetVibration does nothing.
namespace XInputDotNetPure
{
    public enum PlayerIndex { One, Two, Three, Four }

    public enum GamePadDeadZone { Circular, IndependentAxes, None }

    public enum ButtonState { Pressed, Released }

    public struct GamePadButtons
    {
        public ButtonState A, B, X, Y, Back, Guide, Start, LeftShoulder, RightShoulder, LeftStick, RightStick;
    }

    public struct GamePadDPad
    {
        public ButtonState Up, Down, Left, Right;
    }

    public struct GamePadThumbSticks
    {
        public struct StickValue
        {
            public StickValue(float x, float y) { X = x; Y = y; }
            public float X { get; }
            public float Y { get; }
        }

        public StickValue Left { get; set; }
        public StickValue Right { get; set; }
    }

    public struct GamePadState
    {
        public bool IsConnected { get; set; }
        public GamePadButtons Buttons { get; set; }
        public GamePadDPad DPad { get; set; }
        public GamePadThumbSticks ThumbSticks { get; set; }
        public uint PacketNumber { get; set; }
    }

    public static class GamePad
    {
        private static readonly GamePadButtons Released = new GamePadButtons
        {
            A = ButtonState.Released, B = ButtonState.Released, X = ButtonState.Released, Y = ButtonState.Released,
            Back = ButtonState.Released, Guide = ButtonState.Released, Start = ButtonState.Released,
            LeftShoulder = ButtonState.Released, RightShoulder = ButtonState.Released,
            LeftStick = ButtonState.Released, RightStick = ButtonState.Released
        };

        public static GamePadState GetState(PlayerIndex playerIndex, GamePadDeadZone deadZone)
        {
            return new GamePadState
            {
                IsConnected = false,
                Buttons = Released,
                DPad = new GamePadDPad { Up = ButtonState.Released, Down = ButtonState.Released, Left = ButtonState.Released, Right = ButtonState.Released }
            };
        }

        public static void SetVibration(PlayerIndex playerIndex, float leftMotor, float rightMotor)
        {
        }
    }
}
