/*
 * Encodes a keyboard shortcut as one int. The low 16 bits hold a single key code and the high 16
 * bits hold modifier flags, and FKeyMasks splits the two halves apart. For example, Control | A is
 * 131072 | 32 = 131104. Masking with KeyCode gives 32 (A), and masking with ModifierCodes gives
 * 131072 (Control).
 */
using System;

namespace MiteZa.fservices.KeyService
{
    /// <summary>  Represents a keyboard key. Use bitwise 'or' (|) to combine modifiers with keys  e.g: Key.Control | Key.Shift | Key.A  </summary>
    [Flags]
    public enum FKey
    {
        /// <summary>
        /// Zero means no key, so a value that holds only modifiers has the key code Unknown once it
        /// is masked with KeyCode.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Key codes run in sequence from 1 to 95 and are not powers of two. At most one key fits
        /// in a value: OR-ing A (32) with B (33) gives 33, which reads as B.
        /// </summary>
        Escape = 1,
        F1 = 2,
        F2 = 3,
        F3 = 4,
        F4 = 5,
        F5 = 6,
        F6 = 7,
        F7 = 8,
        F8 = 9,
        F9 = 10,
        F10 = 11,
        F11 = 12,
        F12 = 13,
        F13 = 14,
        F14 = 15,
        F15 = 16,
        F16 = 17,
        Oemtilde = 18,
        D1 = 19,
        D2 = 20,
        D3 = 21,
        D4 = 22,
        D5 = 23,
        D6 = 24,
        D7 = 25,
        D8 = 26,
        D9 = 27,
        D0 = 28,
        OemMinus = 29,
        Oemplus = 30,
        Back = 31,
        A = 32,
        B = 33,
        C = 34,
        D = 35,
        E = 36,
        F = 37,
        G = 38,
        H = 39,
        I = 40,
        J = 41,
        K = 42,
        L = 43,
        M = 44,
        N = 45,
        O = 46,
        P = 47,
        Q = 48,
        R = 49,
        S = 50,
        T = 51,
        U = 52,
        V = 53,
        W = 54,
        X = 55,
        Y = 56,
        Z = 57,
        Tab = 58,
        Capital = 59,
        Space = 60,
        Enter = 61,
        OemOpenBrackets = 62,
        Oem6 = 63,
        OemBackslash = 64,
        Oem1 = 65,
        Oem7 = 66,
        Oem5 = 67,
        Oemcomma = 68,
        OemPeriod = 69,
        OemQuestion = 70,
        Left = 71,
        Right = 72,
        Up = 73,
        Down = 74,
        Insert = 75,
        Delete = 76,
        Home = 77,
        End = 78,
        PageUp = 79,
        PageDown = 80,
        NumPad0 = 81,
        NumPad1 = 82,
        NumPad2 = 83,
        NumPad3 = 84,
        NumPad4 = 85,
        NumPad5 = 86,
        NumPad6 = 87,
        NumPad7 = 88,
        NumPad8 = 89,
        NumPad9 = 90,
        Decimal = 91,
        Divide = 92,
        Multiply = 93,
        Subtract = 94,
        Add = 95,

        /// <summary>
        /// Each modifier is a single bit above 0xFFFF, so any mix of them leaves the key code
        /// intact. For example, Shift | Control is 196608, and masking it with KeyCode gives 0.
        /// </summary>
        Shift = 65536, // 0x00010000
        Control = 131072, // 0x00020000
        Alt = 262144, // 0x00040000
        Meta = 524288, // 0x00080000

    }

    /// <summary>
    /// Kept in a separate enum from FKey, so both operands must be cast to int before a bitwise
    /// and.
    /// </summary>
    internal enum FKeyMasks
    {
        /// <summary>
        /// Keeps bits 0 to 15, which is the key-code half of an FKey value.
        /// </summary>
        KeyCode = 65535, // 0x0000FFFF
        /// <summary>
        /// Equals 0xFFFF0000 read as a signed int, and keeps only the modifier bits 16 to 31.
        /// </summary>
        ModifierCodes = -65536, // 0xFFFF0000
    }
}
