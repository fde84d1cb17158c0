/*
 * Wraps single values of fixed types behind the shared Primitive base, so callers can read and
 * write them in boxed form, duplicate them, and convert one wrapper's value into another's type.
 * Each CopyFrom first copies the source's flags. It then switches on the source's kind byte, casts
 * the source to the concrete class that kind stands for, and converts its value into this
 * wrapper's type. Any kind not listed throws ArgumentOutOfRangeException. Clone builds a new
 * instance carrying the same value and flags, and ArrayPairWrapper instead addresses one element
 * of an array through an index vector.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

/// <summary>
/// Holds a 16-bit signed value; most conversions into it narrow by cast and so wrap silently, while
/// the Convert-based paths throw on out-of-range input instead.
/// </summary>
internal sealed class ShortWrapper : Primitive
{
    private short shortValue;
    public short GetShortValue()
    {
        return this.shortValue;
    }
    public void SetShortValue(short v)
    {
        this.shortValue = v;
    }
    [SpecialName]
    public override object GetBoxedValue()
    {
        return this.GetShortValue();
    }
    [SpecialName]
    public override void SetBoxedValue(object boxed)
    {
        // Each numeric type is tested in turn and narrowed by an explicit cast, which in the
        // default unchecked context keeps the low 16 bits: a boxed int 70000 becomes 70000 - 65536
        // = 4464, and a boxed ushort 40000 becomes -25536.
        if (boxed is int)
        {
            this.SetShortValue((short)(int)boxed);
            return;
        }
        if (boxed is long)
        {
            this.SetShortValue((short)(long)boxed);
            return;
        }
        if (boxed is ushort)
        {
            this.SetShortValue((short)(ushort)boxed);
            return;
        }
        if (boxed is uint)
        {
            this.SetShortValue((short)(uint)boxed);
            return;
        }
        if (boxed is ulong)
        {
            this.SetShortValue((short)(ulong)boxed);
            return;
        }
        if (boxed is float)
        {
            // In-range floating-point values truncate toward zero, so 3.9f becomes 3 and -3.9
            // becomes -3.
            this.SetShortValue((short)(float)boxed);
            return;
        }
        if (boxed is double)
        {
            this.SetShortValue((short)(double)boxed);
            return;
        }
        // Any other type, a boxed short included, goes through Convert.ToInt16, which throws
        // OverflowException for an out-of-range value and FormatException for an unparsable
        // string, and turns null into 0.
        this.SetShortValue(Convert.ToInt16(boxed));
    }
    public override Primitive Clone()
    {
        // The value and the flags go into a fresh instance; the receiver itself is left unchanged.
        ShortWrapper copy = new ShortWrapper();
        copy.SetShortValue(this.shortValue);
        copy.SetFlags(this.GetFlags());
        return copy;
    }
    public override Primitive CopyFrom(Primitive source)
    {
        // Flags are taken from the source before the kind is checked, so when the default branch
        // throws, this object already carries the source's flags.
        this.SetFlags(source.GetFlags());
        byte kind = source.GetKind();
        switch (kind)
        {
            case 7:
                // Kind 7 goes through Convert rather than a cast, so a value outside -32768..32767
                // throws OverflowException instead of wrapping.
                this.SetShortValue(Convert.ToInt16(((DecimalValue)source).GetValue()));
                break;
            case 9:
                this.SetShortValue((short)((UShortWrapper)source).GetUShortValue());
                break;
            case 10:
                this.SetShortValue(Convert.ToInt16(((CharValue)source).GetValue()));
                break;
            case 11:
                this.SetShortValue((short)((Int64Value)source).GetValue());
                break;
            case 15:
                this.SetShortValue((short)((Int16Value)source).GetValue());
                break;
            case 17:
                this.SetShortValue((short)((UInt64Variant)source).GetValue());
                break;
            case 18:
                this.SetShortValue(((UInt16Value)source).GetValue());
                break;
            case 19:
                // The value passes through Convert.ToByte before widening to short, so anything
                // outside 0..255 throws OverflowException.
                this.SetShortValue(Convert.ToByte(((ByteValue)source).GetValue()));
                break;
            case 20:
                this.SetShortValue(((ShortWrapper)source).GetShortValue());
                break;
            case 21:
                this.SetShortValue((short)((UInt64Holder)source).GetValue());
                break;
            case 22:
                this.SetShortValue((short)((IntPtrWrapper)source).GetIntPtrValue());
                break;
            case 23:
                this.SetShortValue(((ByteHolder)source).GetByte());
                break;
            case 24:
                this.SetShortValue((short)((PointerSlot)source).GetValue());
                break;
            case 26:
                this.SetShortValue((short)((DoubleValue)source).GetValue());
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
        // Returning this lets the caller use the updated target directly.
        return this;
    }
}
internal sealed class IntPtrWrapper : Primitive
{
    private IntPtr pointerValue;
    public IntPtr GetIntPtrValue()
    {
        return this.pointerValue;
    }
    public void SetIntPtrValue(IntPtr v)
    {
        this.pointerValue = v;
    }
    public override Primitive Clone()
    {
        IntPtrWrapper copy = new IntPtrWrapper();
        copy.SetIntPtrValue(this.pointerValue);
        copy.SetFlags(this.GetFlags());
        return copy;
    }
    [SpecialName]
    public override object GetBoxedValue()
    {
        return this.GetIntPtrValue();
    }
    [SpecialName]
    public override void SetBoxedValue(object boxed)
    {
        // The unboxing cast needs the boxed object to be exactly an IntPtr; a boxed int or long
        // throws InvalidCastException rather than converting, unlike ShortWrapper's SetBoxedValue.
        this.SetIntPtrValue((IntPtr)boxed);
    }
    public override Primitive CopyFrom(Primitive source)
    {
        this.SetFlags(source.GetFlags());
        byte kind = source.GetKind();
        // This kind list differs from ShortWrapper's: kind 12 is accepted and kind 19 is not, so a
        // kind 19 source reaches the default branch and throws.
        switch (kind)
        {
            case 7:
                this.SetIntPtrValue((IntPtr)((DecimalValue)source).GetValue());
                break;
            case 9:
                // Sixteen-bit and byte sources are widened to int and then implicitly converted to
                // IntPtr, so the value is kept exactly; a short -5 stays -5.
                this.SetIntPtrValue((int)((UShortWrapper)source).GetUShortValue());
                break;
            case 10:
                // The value goes through Convert.ToInt64 before the IntPtr is built, so a char 'A'
                // yields 65.
                this.SetIntPtrValue(new IntPtr(Convert.ToInt64(((CharValue)source).GetValue())));
                break;
            case 11:
                this.SetIntPtrValue((IntPtr)(long)((Int64Value)source).GetValue());
                break;
            case 12:
                MethodHolder method = (MethodHolder)source;
                // Kind 12 stores the function pointer taken from the held method, not a numeric
                // conversion.
                this.SetIntPtrValue(method.GetFunctionPointer());
                break;
            case 15:
                this.SetIntPtrValue((IntPtr)((Int16Value)source).GetValue());
                break;
            case 17:
                this.SetIntPtrValue((IntPtr)(long)((UInt64Variant)source).GetValue());
                break;
            case 18:
                this.SetIntPtrValue((int)((UInt16Value)source).GetValue());
                break;
            case 20:
                this.SetIntPtrValue((int)((ShortWrapper)source).GetShortValue());
                break;
            case 21:
                this.SetIntPtrValue((IntPtr)(long)((UInt64Holder)source).GetValue());
                break;
            case 22:
                this.SetIntPtrValue(((IntPtrWrapper)source).GetIntPtrValue());
                break;
            case 23:
                this.SetIntPtrValue((int)((ByteHolder)source).GetByte());
                break;
            case 24:
                this.SetIntPtrValue((IntPtr)(long)((PointerSlot)source).GetValue());
                break;
            case 26:
                this.SetIntPtrValue((IntPtr)((DoubleValue)source).GetValue());
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
        return this;
    }
}
internal sealed class ArrayWrapper : Primitive
{
    private Array arrayValue;
    public Array GetArray()
    {
        return this.arrayValue;
    }
    public void SetArray(Array v)
    {
        this.arrayValue = v;
    }

    [SpecialName]
    public override object GetBoxedValue()
    {
        return this.GetArray();
    }

    [SpecialName]
    public override void SetBoxedValue(object boxed)
    {
        this.SetArray((Array)boxed);
    }

    public override Primitive Clone()
    {
        ArrayWrapper copy = new ArrayWrapper();
        // Only the reference is copied, so the clone and the original share one array and writes
        // through either are seen by both.
        copy.SetArray(this.arrayValue);
        copy.SetFlags(this.GetFlags());
        return copy;
    }

    public override Primitive CopyFrom(Primitive source)
    {
        this.SetFlags(source.GetFlags());
        byte kind = source.GetKind();
        // Only kind 5, another ArrayWrapper, and kind 7 are accepted; kind 7's value is cast to
        // Array, which throws InvalidCastException for a non-array and gives a null array for
        // null.
        if (kind != 5)
        {
            if (kind != 7)
            {
                throw new ArgumentOutOfRangeException();
            }
            this.SetArray((Array)((DecimalValue)source).GetValue());
        }
        else
        {
            this.SetArray(((ArrayWrapper)source).GetArray());
        }
        return this;
    }
}
internal sealed class UShortWrapper : Primitive
{
    private ushort ushortValue;
    public ushort GetUShortValue()
    {
        return this.ushortValue;
    }
    public void SetUShortValue(ushort v)
    {
        this.ushortValue = v;
    }

    [SpecialName]
    public override object GetBoxedValue()
    {
        return this.GetUShortValue();
    }

    [SpecialName]
    public override void SetBoxedValue(object boxed)
    {
        // Signed and wider sources are narrowed by cast, keeping the low 16 bits: a boxed short -1
        // becomes 65535 and an int 70000 becomes 4464.
        if (boxed is short)
        {
            this.SetUShortValue((ushort)(short)boxed);
        }
        else if (boxed is int)
        {
            this.SetUShortValue((ushort)(int)boxed);
        }
        else if (boxed is long)
        {
            this.SetUShortValue((ushort)(long)boxed);
        }
        else if (boxed is uint)
        {
            this.SetUShortValue((ushort)(uint)boxed);
        }
        else if (boxed is ulong)
        {
            this.SetUShortValue((ushort)(ulong)boxed);
        }
        else if (boxed is float)
        {
            this.SetUShortValue((ushort)(float)boxed);
        }
        else if (boxed is double)
        {
            this.SetUShortValue((ushort)(double)boxed);
        }
        else
        {
            // A boxed ushort falls through here with every unlisted type; Convert.ToUInt16 throws
            // OverflowException for negative or too-large values and turns null into 0.
            this.SetUShortValue(Convert.ToUInt16(boxed));
        }
    }

    public override Primitive Clone()
    {
        UShortWrapper copy = new UShortWrapper();
        copy.SetUShortValue(this.ushortValue);
        copy.SetFlags(this.GetFlags());
        return copy;
    }

    public override Primitive CopyFrom(Primitive source)
    {
        this.SetFlags(source.GetFlags());
        byte kind = source.GetKind();
        // This switch also accepts kind 14, read through ReadPointer and cast to ushort; the short
        // and IntPtr wrappers reject that kind.
        switch (kind)
        {
            case 7:
                this.SetUShortValue(Convert.ToUInt16(((DecimalValue)source).GetValue()));
                break;
            case 9:
                this.SetUShortValue(((UShortWrapper)source).GetUShortValue());
                break;
            case 10:
                this.SetUShortValue(Convert.ToUInt16(((CharValue)source).GetValue()));
                break;
            case 11:
                this.SetUShortValue((ushort)((Int64Value)source).GetValue());
                break;
            case 14:
                this.SetUShortValue((ushort)((PointerWrapper)source).ReadPointer());
                break;
            case 15:
                this.SetUShortValue((ushort)((Int16Value)source).GetValue());
                break;
            case 17:
                this.SetUShortValue((ushort)((UInt64Variant)source).GetValue());
                break;
            case 18:
                this.SetUShortValue((ushort)((UInt16Value)source).GetValue());
                break;
            case 19:
                this.SetUShortValue(Convert.ToByte(((ByteValue)source).GetValue()));
                break;
            case 20:
                // A negative short wraps, so -2 becomes 65534.
                this.SetUShortValue((ushort)((ShortWrapper)source).GetShortValue());
                break;
            case 21:
                this.SetUShortValue((ushort)((UInt64Holder)source).GetValue());
                break;
            case 22:
                this.SetUShortValue((ushort)((IntPtrWrapper)source).GetIntPtrValue());
                break;
            case 23:
                this.SetUShortValue(((ByteHolder)source).GetByte());
                break;
            case 24:
                this.SetUShortValue((ushort)((PointerSlot)source).GetValue());
                break;
            case 26:
                this.SetUShortValue((ushort)((DoubleValue)source).GetValue());
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
        return this;
    }
}
/// <summary>
/// Addresses one element of an array by an index vector; element reads and writes go straight
/// through to that array, so changes are visible to every holder of it.
/// </summary>
internal sealed class ArrayPairWrapper : EquatableBase
{
    private Array elements;
    private int[] indices;
    public Array GetElements()
    {
        return this.elements;
    }
    public void SetElements(Array v)
    {
        this.elements = v;
    }
    public int[] GetIndices()
    {
        return this.indices;
    }
    public void SetIndices(int[] v)
    {
        this.indices = v;
    }
    [SpecialName]
    public override object GetElement()
    {
        // Array.GetValue(int[]) needs one index per dimension: for a 2×3 array, indices {1, 2}
        // read the last element, a wrong index count throws ArgumentException and an out-of-range
        // index throws IndexOutOfRangeException.
        return this.GetElements().GetValue(this.GetIndices());
    }

    [SpecialName]
    public override void SetElement(object element)
    {
        this.GetElements().SetValue(element, this.GetIndices());
    }

    public override Primitive Clone()
    {
        ArrayPairWrapper copy = new ArrayPairWrapper();
        copy.SetElements(this.GetElements());
        copy.SetIndices(this.GetIndices());
        // Array, index vector and owner references are shared with the original, so the clone
        // addresses the same element.
        copy.SetOwner(this.GetOwner());
        copy.SetFlags(this.GetFlags());
        return copy;
    }

    public override Primitive CopyFrom(Primitive source)
    {
        this.SetFlags(source.GetFlags());
        // Only kind 13 is accepted, matching the cast to ArrayPairWrapper that follows.
        if (source.GetKind() != 13)
        {
            throw new ArgumentOutOfRangeException();
        }
        ArrayPairWrapper other = (ArrayPairWrapper)source;
        this.SetElements(other.GetElements());
        this.SetIndices(other.GetIndices());
        this.SetOwner(other.GetOwner());
        return this;
    }

    public override bool ContentEquals(EquatableBase obj)
    {
        var other = (ArrayPairWrapper)obj;
        // Arrays compare by reference, so two wrappers over distinct arrays with equal contents
        // are unequal; the cast throws InvalidCastException when obj is another EquatableBase
        // type.
        return this.GetElements() == other.GetElements() && IndexComparer.AreEqual(this.GetIndices(), other.GetIndices());
    }
}
internal static class EmptyArray<T0>
{
    /// <summary>
    /// One zero-length array exists per element type, created with EmptyArray&lt;T0&gt; and shared
    /// by every caller afterwards; having no elements, it has nothing to change.
    /// </summary>
    public static readonly T0[] Empty = new T0[0];
}
/// <summary>
/// Holds a tag byte, a count and a payload without checks, so any value, a negative count or a null
/// payload included, is stored as given.
/// </summary>
internal sealed class TaggedRecord
{
    private byte tag;
    private int count;
    private RecordPayload payload;
    public byte GetTag()
    {
        return this.tag;
    }
    public void SetTag(byte v)
    {
        this.tag = v;
    }
    public int GetCount()
    {
        return this.count;
    }
    public void SetCount(int v)
    {
        this.count = v;
    }
    public RecordPayload GetPayload()
    {
        return this.payload;
    }
    public void SetPayload(RecordPayload v)
    {
        this.payload = v;
    }
}
