/*
 * Holds the limits and display details for one numeric setting in a mutable struct with public
 * fields.
 */
using MiteZa.fui;

namespace MiteZa.fsettings
{
    /// <summary>
    /// Because this is a struct, assigning it copies every field. A default instance has zero
    /// numbers, false flags and null strings.
    /// </summary>
    public struct FRange
    {
        public float Min;
        public float Max;
        public float Delta;
        public bool Editable;
        public string Name;
        public bool NameVisible;
        public string Unit;
        public int Decimals;

    }
}
