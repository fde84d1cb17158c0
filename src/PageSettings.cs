/*
 * Writes a settings object's state in a fixed order and draws a simple outline shape. PageSettings
 * keeps two ItemParameters, two ints, an offset and a mode vector, and Attach writes them in
 * sequence after a depth value. CurveDemo fills a five-point polygon and adds two black lines.
 */
using System;
using System.Runtime.CompilerServices;

[FlagAttribute(1)]
[ModelTypeAttribute(MiteZa.io.FTypes.IfTestObj2)]
[FlagAttribute2(0)]
internal sealed class PageSettings : SerializableBase, IPropertyHost {
	private ItemParameters primaryParameters = new ItemParameters();
	private int firstValue = 2;
	private int secondValue = 22;
	private ItemParameters secondaryParameters = new ItemParameters();
	private Vector33 offset = Vector33.UnitX;
	private Vector44 mode = Vector44.Zero;
	/// <summary>
	/// Defaults to 6, the number of values Attach writes after the depth.
	/// </summary>
	private short propertyCount = 6;
	public PageSettings() {
	}
	private Vector44 GetMode() {
		return mode;
	}
	private void SetMode(Vector44 value) {
		mode = value;
	}
	public short PropertyCount {
		get {
			return propertyCount;
		}
	}
	public void SetPropertyCount(short a) {
		propertyCount = a;
	}
	public void Attach(ISettingSetter a) {
		// Base-class state is written unless the shared SkipBaseState flag is set.
		if (!SerializationHelper.SkipBaseState) {
			base.Attach(a);
		}
		SerializationHelper.WriteDepth(a, PropertyCount);
		// The order of these writes defines the output layout, so reordering them changes what is
		// produced.
		a.Write<ItemParameters>(primaryParameters);
		a.Write(firstValue);
		a.Write(secondValue);
		a.Write<ItemParameters>(secondaryParameters);
		a.Write(offset);
		a.Write(GetMode());
	}
}
internal sealed class CurveDemo : SceneBase {
	public CurveDemo(int reso) : base(reso)
	{
	}

	protected override void DrawScene() {
		// The points form a unit-space rectangle from x 0.1 to 0.9, with the corner between
		// (0.6,0) and (0.9,0.3) cut off.
		SkiaSharp.SKPoint[] a = new SkiaSharp.SKPoint[] {
			new SkiaSharp.SKPoint(0.1f, 0f),
			new SkiaSharp.SKPoint(0.1f, 1f),
			new SkiaSharp.SKPoint(0.9f, 1f),
			new SkiaSharp.SKPoint(0.9f, 0.3f),
			new SkiaSharp.SKPoint(0.6f, 0f)
		};
		DrawPolygon(a, SkiaSharp.SKColors.White, true, StringTable.lkx(-1394808979));
		// These two lines run from (0.6,0) down to (0.6,0.3) and across to (0.9,0.3), closing the
		// cut corner.
		DrawLine(0.6f, 0f, 0.6f, 0.3f, SkiaSharp.SKColors.Black, 1f);
		DrawLine(0.6f, 0.3f, 0.9f, 0.3f, SkiaSharp.SKColors.Black, 1f);
	}
}
