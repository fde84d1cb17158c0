/*
 * Wraps a single unsigned 64-bit value behind the Primitive interface, with typed and boxed
 * accessors. SetBoxedValue and CopyFrom convert other numeric types into the stored ulong.
 * CopyFrom chooses the source's concrete type from the number returned by its cui(). Clone and
 * CopyFrom both pass along the state read through cuj() and written through cuk().
 */
using System;
using System.Runtime.CompilerServices;


internal sealed class UInt64Variant : Primitive
{
    private ulong storedValue;
    public ulong GetValue()
    {
        return storedValue;
    }

    public void SetValue(ulong value)
    {
        storedValue = value;
    }

    [SpecialName]
    public override object GetBoxedValue()
    {
        object result = GetValue();
        return result;
    }

    [SpecialName]
    public override void SetBoxedValue(object value)
    {
        // Explicit casts handle the signed and floating types, so in an unchecked context a
        // negative value wraps instead of throwing; for example, a long of -1 is stored as
        // 18446744073709551615.
        if (value is short)
        {
            SetValue((ulong)(short)value);
        }
        else if (value is int)
        {
            SetValue((ulong)(int)value);
        }
        else if (value is long)
        {
            SetValue((ulong)(long)value);
        }
        else if (value is float)
        {
            SetValue((ulong)(float)value);
        }
        else if (value is double)
        {
            SetValue((ulong)(double)value);
        }
        else
        {
            // Any other type goes to Convert.ToUInt64, which returns 0 for null and throws for
            // negative or out-of-range values.
            SetValue(Convert.ToUInt64(value));
        }
    }

    public override Primitive Clone()
    {
        // The clone copies the value and the cuj()/cuk() state, so it matches this instance
        // without sharing it.
        UInt64Variant copy = new UInt64Variant();
        copy.SetValue(storedValue);
        copy.cuk(cuj());
        return copy;
    }

    public override Primitive CopyFrom(Primitive a)
    {
        // The cuj()/cuk() state is copied before the type switch, so it has already changed even
        // if the switch throws.
        cuk(a.cuj());
        int num = a.cui();
        // The case label is cui() minus 7; for example, a source whose cui() is 17 hits case 10
        // and is read as another UInt64Variant.
        switch (num - 7)
        {
            case 0:
                SetValue(Convert.ToUInt64(((DecimalValue)a).dkt()));
                break;
            case 2:
                SetValue((uint)((UShortWrapper)a).GetUShortValue());
                break;
            case 3:
                SetValue(Convert.ToUInt64(((CharValue)a).cry()));
                break;
            case 4:
                SetValue((ulong)((Int64Value)a).dlc());
                break;
            case 7:
                SetValue((ulong)((PointerWrapper)a).ReadPointer());
                break;
            case 8:
                SetValue((ulong)((Int16Value)a).csb());
                break;
            case 11:
                SetValue((ulong)((UInt16Value)a).csz());
                break;
            case 10:
                SetValue(((UInt64Variant)a).GetValue());
                break;
            case 13:
                SetValue((ulong)((ShortWrapper)a).GetShortValue());
                break;
            case 12:
                SetValue((uint)Convert.ToByte(((ByteValue)a).dkq()));
                break;
            case 16:
                SetValue((uint)((ByteHolder)a).GetByte());
                break;
            case 15:
                SetValue((ulong)(long)((IntPtrWrapper)a).GetIntPtrValue());
                break;
            case 14:
                SetValue(((UInt64Holder)a).crh());
                break;
            case 17:
                SetValue((ulong)((PointerSlot)a).bwe());
                break;
            case 19:
                SetValue((ulong)((DoubleValue)a).dqa());
                break;
            default:
                // Any cui() value not mapped to a known source type throws.
                throw new ArgumentOutOfRangeException();
        }
        return this;
    }
}
