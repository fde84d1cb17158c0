using System;

// The decompiler's leftovers of the compiler's nullable metadata ([NullableContext(n)] as Flag/FlagAttribute,
// [Nullable(n)] as FlagAttribute2). They carry no behaviour; declared so that the marked members compile.
[AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
internal sealed class FlagAttribute : Attribute
{
	public FlagAttribute(byte value)
	{
	}
}

[AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
internal sealed class FlagAttribute2 : Attribute
{
	public FlagAttribute2(byte value)
	{
	}
}
