// Stands in for the Unity engine: KeyCode, only the names the game uses.
namespace UnityEngine
{
    /// <summary>
    /// Values count up from None as 0, so casting a key to int gives other numbers than Unity,
    /// where Return is 13 and A is 97.
    /// </summary>
    public enum KeyCode
    {
        None, A, Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9, AltGr,
        Ampersand, Asterisk, At, B, BackQuote, Backslash, Backspace, Break, C, CapsLock, Caret, Clear,
        Colon, Comma, D, Delete, Dollar, DoubleQuote, DownArrow, E, Equals, Escape, Exclaim, F, G, Greater,
        H, Hash, I, J, Joystick1Button0, Joystick1Button1, Joystick1Button2, Joystick1Button3,
        Joystick1Button4, Joystick1Button5, Joystick1Button6, Joystick1Button7, Joystick1Button8,
        Joystick1Button9, Joystick1Button10, Joystick1Button11, Joystick1Button12, Joystick1Button13,
        Joystick1Button14, Joystick1Button15, Joystick1Button16, Joystick1Button17, Joystick1Button18,
        Joystick1Button19, Joystick2Button0, Joystick2Button1, Joystick2Button2, Joystick2Button3,
        Joystick2Button4, Joystick2Button5, Joystick2Button6, Joystick2Button7, Joystick2Button8,
        Joystick2Button9, Joystick2Button10, Joystick2Button11, Joystick2Button12, Joystick2Button13,
        Joystick2Button14, Joystick2Button15, Joystick2Button16, Joystick2Button17, Joystick2Button18,
        Joystick2Button19, K, Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7,
        Keypad8, Keypad9, KeypadDivide, KeypadEnter, KeypadEquals, KeypadMinus, KeypadMultiply,
        KeypadPeriod, KeypadPlus, L, LeftAlt, LeftArrow, LeftBracket, LeftCommand, LeftControl, LeftParen,
        LeftShift, Less, M, Minus, N, O, P, Period, Plus, Q, Question, Quote, R, Return, RightAlt,
        RightArrow, RightBracket, RightCommand, RightControl, RightParen, RightShift, S, Semicolon, Slash,
        Space, T, Tab, U, Underscore, UpArrow, V, W, X, Y, Z
    }
}
