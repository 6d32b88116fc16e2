/*
 * Translates between Unity KeyCode values, list indices and display labels, for keyboard keys and
 * for the buttons of two joysticks. Each of the two groups uses a pair of parallel static arrays,
 * where position i in the KeyCode array and position i in the label array describe the same key,
 * so the index links them. The K methods use the keyboard pair and the P methods use the pad pair.
 * Index lookups read the array directly, while KeyCode and label lookups scan linearly and return
 * the first match. All state is static, so every instance gives the same results.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class KeyCodeSetter : MonoBehaviour {
  /// <summary>
  /// Parallel to b_keys. Both arrays must keep the same order and length, because every lookup
  /// converts through the shared index. Adding a key here without its label at the same position
  /// shifts every later mapping.
  /// </summary>
  public static KeyCode[] b_keyc = { KeyCode.A, KeyCode.Alpha0, KeyCode.Alpha1, KeyCode.Alpha2,
  KeyCode.Alpha3, KeyCode.Alpha4, KeyCode.Alpha5, KeyCode.Alpha6, KeyCode.Alpha7, KeyCode.Alpha8, KeyCode.Alpha9, KeyCode.AltGr, KeyCode.Ampersand, KeyCode.Asterisk,
  KeyCode.At, KeyCode.B, KeyCode.BackQuote, KeyCode.Backslash, KeyCode.Backspace, KeyCode.Break, KeyCode.C,
  KeyCode.CapsLock, KeyCode.Caret, KeyCode.Clear, KeyCode.Colon, KeyCode.Comma, KeyCode.D, KeyCode.Delete, KeyCode.Dollar,
  KeyCode.DoubleQuote, KeyCode.DownArrow, KeyCode.E, KeyCode.Equals, KeyCode.Escape, KeyCode.Exclaim, KeyCode.F, KeyCode.G, KeyCode.Greater,
  KeyCode.H, KeyCode.Hash, KeyCode.I, KeyCode.J, KeyCode.K, KeyCode.Keypad0, KeyCode.Keypad1, KeyCode.Keypad2, KeyCode.Keypad3, KeyCode.Keypad4,
  KeyCode.Keypad5, KeyCode.Keypad6, KeyCode.Keypad7, KeyCode.Keypad8, KeyCode.Keypad9, KeyCode.KeypadDivide,
  KeyCode.KeypadEnter, KeyCode.KeypadEquals, KeyCode.KeypadMinus, KeyCode.KeypadMultiply, KeyCode.KeypadPeriod,
  KeyCode.KeypadPlus, KeyCode.L, KeyCode.LeftAlt, KeyCode.LeftArrow, KeyCode.LeftBracket, KeyCode.LeftCommand,
  KeyCode.LeftControl, KeyCode.LeftParen, KeyCode.LeftShift, KeyCode.Less, KeyCode.M,
  KeyCode.Minus, KeyCode.N, KeyCode.O, KeyCode.P, KeyCode.Period, KeyCode.Plus, KeyCode.Q, KeyCode.Question,
  KeyCode.Quote, KeyCode.R, KeyCode.Return, KeyCode.RightAlt, KeyCode.RightArrow, KeyCode.RightBracket,
  KeyCode.RightCommand, KeyCode.RightControl, KeyCode.RightParen, KeyCode.RightShift,
  KeyCode.S, KeyCode.Semicolon, KeyCode.Slash, KeyCode.Space, KeyCode.T, KeyCode.Tab, KeyCode.U, KeyCode.Underscore,
  KeyCode.UpArrow, KeyCode.V, KeyCode.W, KeyCode.X, KeyCode.Y, KeyCode.Z};
  /// <summary>
  /// Label for the b_keyc entry at the same index. For example, index 1 pairs KeyCode.Alpha0 with
  /// "0".
  /// </summary>
  public static string[] b_keys = { "A", "0", "1", "2",
  "3", "4", "5", "6", "7", "8", "9", "AltGr", "&", "*",
  "@", "B", "`", "\\", "BackSpace", "Break", "C",
  "CapsLock", "^", "Clear", ":", ",", "D", "Delete", "$",
  "\"", "↓", "E", "=", "Esc", "!", "F", "G", ">",
  "H", "#", "I", "J", "K", "テンキー0", "テンキー1", "テンキー2", "テンキー3", "テンキー4",
  "テンキー5", "テンキー6", "テンキー7", "テンキー8", "テンキー9", "テンキー/",
  "テンキーEnter", "テンキー=", "テンキー-", "テンキー*", "テンキー.",
  "テンキー+", "L", "左Alt", "←", "[", "左Command",
  "左Ctrl", "(", "左Shift", "<", "M", "-", "N", "O", "P", ".", "+", "Q", "?",
  "'", "R", "Enter", "右Alt", "→", "]", "右Command", "右Ctrl", ")", "右Shift",
  "S", ";", "/", "スペース", "T", "Tab", "U", "_",
  "↑", "V", "W", "X", "Y", "Z" };

  /// <summary>
  /// No range check: a negative num, or one at or past the array length, throws
  /// IndexOutOfRangeException.
  /// </summary>
  public KeyCode KNumToKey(int num) {
    return b_keyc[num];
  }

  public string KNumToStr(int num) {
    return b_keys[num];
  }

  /// <summary>
  /// Returns the first index holding key, or -1 when the key is not listed. Callers must check for
  /// -1 before passing the result to KNumToKey or KNumToStr.
  /// </summary>
  public int KKeyToNum(KeyCode key) {
    int i;
    int n = -1;
    for (i=0; i<b_keyc.Length; i++) {
      if (b_keyc[i] == key) {
        n = i;
        break;
      }
    }

    return n;
  }

  /// <summary>
  /// An unlisted key gives "" rather than null.
  /// </summary>
  public string KKeyToStr(KeyCode key) {
    int i;
    string s = "";
    for (i=0; i<b_keyc.Length; i++) {
      if (b_keyc[i] == key) {
        s = b_keys[i];
        break;
      }
    }

    return s;
  }

  /// <summary>
  /// String == is an ordinal, case-sensitive comparison, so "a" does not match "A" and the method
  /// returns -1.
  /// </summary>
  public int KStrToNum(string str) {
    int i;
    int n = -1;
    for (i=0; i<b_keys.Length; i++) {
      if (b_keys[i] == str) {
        n = i;
        break;
      }
    }

    return n;
  }

  /// <summary>
  /// KeyCode.None is the result when no label matches.
  /// </summary>
  public KeyCode KStrToKey(string str) {
    int i;
    KeyCode a = KeyCode.None;
    for (i=0; i<b_keys.Length; i++) {
      if (b_keys[i] == str) {
        a = b_keyc[i];
        break;
      }
    }

    return a;
  }

  /// <summary>
  /// Indices 0 to 19 hold Joystick1Button0 to 19, and indices 20 to 39 hold Joystick2Button0 to 19.
  /// Button b of the second joystick is therefore at index 20 + b, and b_pads must follow the same
  /// order.
  /// </summary>
  public static KeyCode[] b_padc = { KeyCode.Joystick1Button0, KeyCode.Joystick1Button1, KeyCode.Joystick1Button2, KeyCode.Joystick1Button3,
  KeyCode.Joystick1Button4, KeyCode.Joystick1Button5, KeyCode.Joystick1Button6, KeyCode.Joystick1Button7,
  KeyCode.Joystick1Button8, KeyCode.Joystick1Button9, KeyCode.Joystick1Button10, KeyCode.Joystick1Button11,
  KeyCode.Joystick1Button12, KeyCode.Joystick1Button13, KeyCode.Joystick1Button14, KeyCode.Joystick1Button15,
  KeyCode.Joystick1Button16, KeyCode.Joystick1Button17, KeyCode.Joystick1Button18, KeyCode.Joystick1Button19,
    KeyCode.Joystick2Button0, KeyCode.Joystick2Button1, KeyCode.Joystick2Button2, KeyCode.Joystick2Button3,
  KeyCode.Joystick2Button4, KeyCode.Joystick2Button5, KeyCode.Joystick2Button6, KeyCode.Joystick2Button7,
  KeyCode.Joystick2Button8, KeyCode.Joystick2Button9, KeyCode.Joystick2Button10, KeyCode.Joystick2Button11,
  KeyCode.Joystick2Button12, KeyCode.Joystick2Button13, KeyCode.Joystick2Button14, KeyCode.Joystick2Button15,
  KeyCode.Joystick2Button16, KeyCode.Joystick2Button17, KeyCode.Joystick2Button18, KeyCode.Joystick2Button19 };
  public static string[] b_pads = { "Aパッド-00ボタン", "Aパッド-01ボタン", "Aパッド-02ボタン", "Aパッド-03ボタン",
  "Aパッド-04ボタン", "Aパッド-05ボタン", "Aパッド-06ボタン", "Aパッド-07ボタン",
  "Aパッド-08ボタン", "Aパッド-09ボタン", "Aパッド-10ボタン", "Aパッド-11ボタン",
  "Aパッド-12ボタン", "Aパッド-13ボタン", "Aパッド-14ボタン", "Aパッド-15ボタン",
  "Aパッド-16ボタン", "Aパッド-17ボタン", "Aパッド-18ボタン", "Aパッド-19ボタン",
    "Bパッド-00ボタン", "Bパッド-01ボタン", "Bパッド-02ボタン", "Bパッド-03ボタン",
  "Bパッド-04ボタン", "Bパッド-05ボタン", "Bパッド-06ボタン", "Bパッド-07ボタン",
  "Bパッド-08ボタン", "Bパッド-09ボタン", "Bパッド-10ボタン", "Bパッド-11ボタン",
  "Bパッド-12ボタン", "Bパッド-13ボタン", "Bパッド-14ボタン", "Bパッド-15ボタン",
  "Bパッド-16ボタン", "Bパッド-17ボタン", "Bパッド-18ボタン", "Bパッド-19ボタン" };

  /// <summary>
  /// Same unchecked indexing as KNumToKey, over the pad arrays.
  /// </summary>
  public KeyCode PNumToKey(int num) {
    return b_padc[num];
  }

  public string PNumToStr(int num) {
    return b_pads[num];
  }

  /// <summary>
  /// Example: KeyCode.Joystick2Button3 is found at index 23, while any keyboard KeyCode returns -1.
  /// </summary>
  public int PKeyToNum(KeyCode key) {
    int i;
    int n = -1;
    for (i=0; i<b_padc.Length; i++) {
      if (b_padc[i] == key) {
        n = i;
        break;
      }
    }

    return n;
  }

  /// <summary>
  /// Returns "" when key is not a listed joystick button.
  /// </summary>
  public string PKeyToStr(KeyCode key) {
    int i;
    string s = "";
    for (i=0; i<b_padc.Length; i++) {
      if (b_padc[i] == key) {
        s = b_pads[i];
        break;
      }
    }

    return s;
  }

  /// <summary>
  /// Label matching is exact, so a label must match a b_pads entry character for character.
  /// </summary>
  public int PStrToNum(string str) {
    int i;
    int n = -1;
    for (i=0; i<b_pads.Length; i++) {
      if (b_pads[i] == str) {
        n = i;
        break;
      }
    }

    return n;
  }

  /// <summary>
  /// Returns KeyCode.None for an unknown label, the same fallback that KStrToKey uses.
  /// </summary>
  public KeyCode PStrToKey(string str) {
    int i;
    KeyCode a = KeyCode.None;
    for (i=0; i<b_pads.Length; i++) {
      if (b_pads[i] == str) {
        a = b_padc[i];
        break;
      }
    }

    return a;
  }
}
