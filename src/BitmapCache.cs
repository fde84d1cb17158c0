/*
 * Keeps a fixed set of numbered static SKBitmap slots that other code reads and writes through one
 * get and one set method per slot. InitializeBitmaps fills a subset of the slots. For most of them
 * it constructs a drawing object, passes it the value of RenderDefaults.CornerRadius and keeps its
 * bitmap field; four get literal numbers instead, and one slot gets a bare bitmap. It then asks
 * RenderDefaults.GetBrand for the brand and, for one brand, points several slots at bitmaps
 * already held in other slots. Because that step reads slots as they stand, setter calls made
 * before InitializeBitmaps can change what it copies.
 */
using SkiaSharp;

/// <summary>
/// Static store of one shared SKBitmap per slot. Every slot stays null until
/// InitializeBitmaps runs, so getters called earlier return null. There is no locking, so reads and
/// writes from several threads are not ordered against each other.
/// </summary>
internal sealed class BitmapCache
{
	/// <summary>
	/// Like every slot, this field starts as null and, being static, is shared by all code in the
	/// process. InitializeBitmaps gives it a bare bitmap rather than one taken from a drawing
	/// class.
	/// </summary>
	private static SKBitmap cachedBitmap001;
	/// <summary>
	/// Slots 002 to 005 get no value from InitializeBitmaps, so they hold only what
	/// SetCachedBitmap002 to SetCachedBitmap005 store, or null.
	/// </summary>
	private static SKBitmap cachedBitmap002;
	private static SKBitmap cachedBitmap003;
	private static SKBitmap cachedBitmap004;
	private static SKBitmap cachedBitmap005;
	/// <summary>
	/// InitializeBitmaps builds a bitmap for this slot, but for the brand handled in its switch it
	/// then overwrites the slot with the reference held in slot 014.
	/// </summary>
	private static SKBitmap cachedBitmap006;
	/// <summary>
	/// InitializeBitmaps assigns this slot only in its brand case, copying the reference from slot
	/// 015; for any other brand the slot keeps what its setter stored, or null.
	/// </summary>
	private static SKBitmap cachedBitmap007;
	private static SKBitmap cachedBitmap008;
	/// <summary>
	/// Filled by InitializeBitmaps only in its brand case, from slot 016; otherwise only the setter
	/// gives it a value.
	/// </summary>
	private static SKBitmap cachedBitmap009;
	/// <summary>
	/// Filled by InitializeBitmaps only in its brand case, from slot 017, which that method itself
	/// never assigns.
	/// </summary>
	private static SKBitmap cachedBitmap010;
	/// <summary>
	/// Nothing in this class but SetCachedBitmap011 assigns this slot.
	/// </summary>
	private static SKBitmap cachedBitmap011;
	/// <summary>
	/// Filled by InitializeBitmaps only in its brand case, from slot 018. That makes both slots
	/// refer to one SKBitmap object, so pixels drawn through either getter show up through the
	/// other.
	/// </summary>
	private static SKBitmap cachedBitmap012;
	/// <summary>
	/// The first commit filled this slot in the static initializer with a drawing class (bjf) that
	/// it does not hold, so it stays null; InitializeBitmaps never fills it.
	/// </summary>
	private static SKBitmap cachedBitmap013;
	/// <summary>
	/// InitializeBitmaps never assigns this slot but reads it in its brand case to fill slot 006.
	/// Slot 006 therefore ends up with whatever SetCachedBitmap014 stored before that call, or null
	/// if it was never called.
	/// </summary>
	private static SKBitmap cachedBitmap014;
	/// <summary>
	/// Built by InitializeBitmaps and, in its brand case, also copied into slot 007, after which
	/// both slots share one object.
	/// </summary>
	private static SKBitmap cachedBitmap015;
	/// <summary>
	/// Built by InitializeBitmaps and, in its brand case, also copied into slot 009, after which
	/// both slots share one object.
	/// </summary>
	private static SKBitmap cachedBitmap016;
	/// <summary>
	/// Like slot 014, this slot is read but not assigned by InitializeBitmaps; its value at that
	/// moment becomes slot 010's value in the brand case.
	/// </summary>
	private static SKBitmap cachedBitmap017;
	/// <summary>
	/// Built by InitializeBitmaps before the brand switch reads it. In the brand case slot 012
	/// therefore receives this freshly built bitmap, not one that an earlier SetCachedBitmap018
	/// call stored.
	/// </summary>
	private static SKBitmap cachedBitmap018;
	/// <summary>
	/// Slots 019 to 028 get no value from InitializeBitmaps; only their setters fill them.
	/// </summary>
	private static SKBitmap cachedBitmap019;
	private static SKBitmap cachedBitmap020;
	private static SKBitmap cachedBitmap021;
	private static SKBitmap cachedBitmap022;
	private static SKBitmap cachedBitmap023;
	private static SKBitmap cachedBitmap024;
	private static SKBitmap cachedBitmap025;
	private static SKBitmap cachedBitmap026;
	private static SKBitmap cachedBitmap027;
	private static SKBitmap cachedBitmap028;
	private static SKBitmap cachedBitmap029;
	private static SKBitmap cachedBitmap030;
	private static SKBitmap cachedBitmap031;
	private static SKBitmap cachedBitmap032;
	private static SKBitmap cachedBitmap033;
	/// <summary>
	/// Slots 034 to 042 get no value from InitializeBitmaps either; they hold only what their
	/// setters store.
	/// </summary>
	private static SKBitmap cachedBitmap034;
	private static SKBitmap cachedBitmap035;
	private static SKBitmap cachedBitmap036;
	private static SKBitmap cachedBitmap037;
	private static SKBitmap cachedBitmap038;
	private static SKBitmap cachedBitmap039;
	private static SKBitmap cachedBitmap040;
	private static SKBitmap cachedBitmap041;
	private static SKBitmap cachedBitmap042;
	private static SKBitmap cachedBitmap043;
	private static SKBitmap cachedBitmap044;
	private static SKBitmap cachedBitmap045;
	private static SKBitmap cachedBitmap046;
	private static SKBitmap cachedBitmap047;
	private static SKBitmap cachedBitmap048;
	private static SKBitmap cachedBitmap049;
	private static SKBitmap cachedBitmap050;
	private static SKBitmap cachedBitmap051;
	private static SKBitmap cachedBitmap052;
	private static SKBitmap cachedBitmap053;
	private static SKBitmap cachedBitmap054;
	private static SKBitmap cachedBitmap055;
	private static SKBitmap cachedBitmap056;
	private static SKBitmap cachedBitmap057;
	private static SKBitmap cachedBitmap058;
	private static SKBitmap cachedBitmap059;
	private static SKBitmap cachedBitmap060;
	private static SKBitmap cachedBitmap061;
	private static SKBitmap cachedBitmap062;
	private static SKBitmap cachedBitmap063;
	private static SKBitmap cachedBitmap064;
	private static SKBitmap cachedBitmap065;
	private static SKBitmap cachedBitmap066;
	private static SKBitmap cachedBitmap067;
	private static SKBitmap cachedBitmap068;
	private static SKBitmap cachedBitmap069;
	private static SKBitmap cachedBitmap070;
	private static SKBitmap cachedBitmap071;
	private static SKBitmap cachedBitmap072;
	private static SKBitmap cachedBitmap073;
	private static SKBitmap cachedBitmap074;
	private static SKBitmap cachedBitmap075;
	private static SKBitmap cachedBitmap076;
	private static SKBitmap cachedBitmap077;
	private static SKBitmap cachedBitmap078;
	private static SKBitmap cachedBitmap079;
	private static SKBitmap cachedBitmap080;
	private static SKBitmap cachedBitmap081;
	private static SKBitmap cachedBitmap082;
	private static SKBitmap cachedBitmap083;
	private static SKBitmap cachedBitmap084;
	/// <summary>
	/// Slots 085 to 100 are not assigned by InitializeBitmaps, so each reads as null until its own
	/// setter runs.
	/// </summary>
	private static SKBitmap cachedBitmap085;
	private static SKBitmap cachedBitmap086;
	private static SKBitmap cachedBitmap087;
	private static SKBitmap cachedBitmap088;
	private static SKBitmap cachedBitmap089;
	private static SKBitmap cachedBitmap090;
	private static SKBitmap cachedBitmap091;
	private static SKBitmap cachedBitmap092;
	private static SKBitmap cachedBitmap093;
	private static SKBitmap cachedBitmap094;
	private static SKBitmap cachedBitmap095;
	private static SKBitmap cachedBitmap096;
	private static SKBitmap cachedBitmap097;
	private static SKBitmap cachedBitmap098;
	private static SKBitmap cachedBitmap099;
	private static SKBitmap cachedBitmap100;
	private static SKBitmap cachedBitmap101;
	private static SKBitmap cachedBitmap102;
	private static SKBitmap cachedBitmap103;
	private static SKBitmap cachedBitmap104;
	private static SKBitmap cachedBitmap105;
	private static SKBitmap cachedBitmap106;
	private static SKBitmap cachedBitmap107;
	private static SKBitmap cachedBitmap108;
	private static SKBitmap cachedBitmap109;
	private static SKBitmap cachedBitmap110;
	private static SKBitmap cachedBitmap111;
	private static SKBitmap cachedBitmap112;
	private static SKBitmap cachedBitmap113;
	private static SKBitmap cachedBitmap114;
	private static SKBitmap cachedBitmap115;
	private static SKBitmap cachedBitmap116;
	private static SKBitmap cachedBitmap117;
	private static SKBitmap cachedBitmap118;
	private static SKBitmap cachedBitmap119;
	private static SKBitmap cachedBitmap120;
	private static SKBitmap cachedBitmap121;
	private static SKBitmap cachedBitmap122;
	private static SKBitmap cachedBitmap123;
	private static SKBitmap cachedBitmap124;
	private static SKBitmap cachedBitmap125;
	private static SKBitmap cachedBitmap126;
	private static SKBitmap cachedBitmap127;
	private static SKBitmap cachedBitmap128;
	private static SKBitmap cachedBitmap129;
	private static SKBitmap cachedBitmap130;
	private static SKBitmap cachedBitmap131;
	private static SKBitmap cachedBitmap132;
	private static SKBitmap cachedBitmap133;
	private static SKBitmap cachedBitmap134;
	private static SKBitmap cachedBitmap135;
	private static SKBitmap cachedBitmap136;
	private static SKBitmap cachedBitmap137;
	private static SKBitmap cachedBitmap138;
	private static SKBitmap cachedBitmap139;
	private static SKBitmap cachedBitmap140;
	private static SKBitmap cachedBitmap141;
	private static SKBitmap cachedBitmap142;
	private static SKBitmap cachedBitmap143;
	private static SKBitmap cachedBitmap144;
	private static SKBitmap cachedBitmap145;
	private static SKBitmap cachedBitmap146;
	private static SKBitmap cachedBitmap147;
	private static SKBitmap cachedBitmap148;
	private static SKBitmap cachedBitmap149;
	private static SKBitmap cachedBitmap150;
	private static SKBitmap cachedBitmap151;
	private static SKBitmap cachedBitmap152;
	private static SKBitmap cachedBitmap153;
	private static SKBitmap cachedBitmap154;
	private static SKBitmap cachedBitmap155;
	private static SKBitmap cachedBitmap156;
	private static SKBitmap cachedBitmap157;
	private static SKBitmap cachedBitmap158;
	private static SKBitmap cachedBitmap159;
	private static SKBitmap cachedBitmap160;
	private static SKBitmap cachedBitmap161;
	private static SKBitmap cachedBitmap162;
	private static SKBitmap cachedBitmap163;
	private static SKBitmap cachedBitmap164;
	private static SKBitmap cachedBitmap165;
	private static SKBitmap cachedBitmap166;
	private static SKBitmap cachedBitmap167;
	private static SKBitmap cachedBitmap168;
	private static SKBitmap cachedBitmap169;
	private static SKBitmap cachedBitmap170;
	/// <summary>
	/// Slots 171 to 176 are not assigned by InitializeBitmaps; only their setters fill them.
	/// </summary>
	private static SKBitmap cachedBitmap171;
	private static SKBitmap cachedBitmap172;
	private static SKBitmap cachedBitmap173;
	private static SKBitmap cachedBitmap174;
	private static SKBitmap cachedBitmap175;
	private static SKBitmap cachedBitmap176;
	private static SKBitmap cachedBitmap177;
	/// <summary>
	/// Returns the stored reference itself, not a copy. A caller that draws into or disposes the
	/// returned SKBitmap therefore affects every other reader of this slot, and of any slot the
	/// brand case made share the same object. Every getter below behaves the same way.
	/// </summary>
	public static SKBitmap GetCachedBitmap001()
	{
		return cachedBitmap001;
	}
	/// <summary>
	/// Stores the given reference as it is; null is accepted and empties the slot. The bitmap it
	/// replaces is only dropped from the slot, not disposed here. A later InitializeBitmaps call
	/// overwrites this slot with a new bare bitmap. Every setter below works the same way.
	/// </summary>
	public static void SetCachedBitmap001(SKBitmap bitmap)
	{
		cachedBitmap001 = bitmap;
	}
	public static SKBitmap GetCachedBitmap002()
	{
		return cachedBitmap002;
	}
	public static void SetCachedBitmap002(SKBitmap bitmap)
	{
		cachedBitmap002 = bitmap;
	}
	public static SKBitmap GetCachedBitmap003()
	{
		return cachedBitmap003;
	}
	public static void SetCachedBitmap003(SKBitmap bitmap)
	{
		cachedBitmap003 = bitmap;
	}
	public static SKBitmap GetCachedBitmap004()
	{
		return cachedBitmap004;
	}
	public static void SetCachedBitmap004(SKBitmap bitmap)
	{
		cachedBitmap004 = bitmap;
	}
	public static SKBitmap GetCachedBitmap005()
	{
		return cachedBitmap005;
	}
	public static void SetCachedBitmap005(SKBitmap bitmap)
	{
		cachedBitmap005 = bitmap;
	}
	/// <summary>
	/// Which bitmap this returns depends on the brand when InitializeBitmaps last ran: either the
	/// one built for this slot, or, for the brand case, the reference copied from slot 014.
	/// </summary>
	public static SKBitmap GetCachedBitmap006()
	{
		return cachedBitmap006;
	}
	/// <summary>
	/// A value stored here before InitializeBitmaps is overwritten by it; a value stored after it
	/// stays until the next InitializeBitmaps call.
	/// </summary>
	public static void SetCachedBitmap006(SKBitmap bitmap)
	{
		cachedBitmap006 = bitmap;
	}
	public static SKBitmap GetCachedBitmap007()
	{
		return cachedBitmap007;
	}
	/// <summary>
	/// For the brand handled in the InitializeBitmaps switch, that method replaces whatever is
	/// stored here with slot 015's reference; for other brands a value stored here survives the
	/// call.
	/// </summary>
	public static void SetCachedBitmap007(SKBitmap bitmap)
	{
		cachedBitmap007 = bitmap;
	}
	public static SKBitmap GetCachedBitmap008()
	{
		return cachedBitmap008;
	}
	public static void SetCachedBitmap008(SKBitmap bitmap)
	{
		cachedBitmap008 = bitmap;
	}
	public static SKBitmap GetCachedBitmap009()
	{
		return cachedBitmap009;
	}
	public static void SetCachedBitmap009(SKBitmap bitmap)
	{
		cachedBitmap009 = bitmap;
	}
	public static SKBitmap GetCachedBitmap010()
	{
		return cachedBitmap010;
	}
	public static void SetCachedBitmap010(SKBitmap bitmap)
	{
		cachedBitmap010 = bitmap;
	}
	public static SKBitmap GetCachedBitmap011()
	{
		return cachedBitmap011;
	}
	public static void SetCachedBitmap011(SKBitmap bitmap)
	{
		cachedBitmap011 = bitmap;
	}
	/// <summary>
	/// Returns null until either its setter runs or InitializeBitmaps runs for the brand case. In
	/// the latter case it returns the same object as GetCachedBitmap018.
	/// </summary>
	public static SKBitmap GetCachedBitmap012()
	{
		return cachedBitmap012;
	}
	public static void SetCachedBitmap012(SKBitmap bitmap)
	{
		cachedBitmap012 = bitmap;
	}
	public static SKBitmap GetCachedBitmap013()
	{
		return cachedBitmap013;
	}
	public static void SetCachedBitmap013(SKBitmap bitmap)
	{
		cachedBitmap013 = bitmap;
	}
	public static SKBitmap GetCachedBitmap014()
	{
		return cachedBitmap014;
	}
	/// <summary>
	/// Only a call made before InitializeBitmaps affects slot 006 in the brand case, because that
	/// method copies the reference once. Storing a new bitmap here afterwards changes slot 014
	/// alone.
	/// </summary>
	public static void SetCachedBitmap014(SKBitmap bitmap)
	{
		cachedBitmap014 = bitmap;
	}
	public static SKBitmap GetCachedBitmap015()
	{
		return cachedBitmap015;
	}
	public static void SetCachedBitmap015(SKBitmap bitmap)
	{
		cachedBitmap015 = bitmap;
	}
	public static SKBitmap GetCachedBitmap016()
	{
		return cachedBitmap016;
	}
	public static void SetCachedBitmap016(SKBitmap bitmap)
	{
		cachedBitmap016 = bitmap;
	}
	public static SKBitmap GetCachedBitmap017()
	{
		return cachedBitmap017;
	}
	/// <summary>
	/// As with slot 014, a value stored here before InitializeBitmaps is copied into slot 010 for
	/// the brand case; later calls update this slot only.
	/// </summary>
	public static void SetCachedBitmap017(SKBitmap bitmap)
	{
		cachedBitmap017 = bitmap;
	}
	public static SKBitmap GetCachedBitmap018()
	{
		return cachedBitmap018;
	}
	/// <summary>
	/// A value stored here before InitializeBitmaps is lost, because that method rebuilds slot 018
	/// before the brand case copies it into slot 012.
	/// </summary>
	public static void SetCachedBitmap018(SKBitmap bitmap)
	{
		cachedBitmap018 = bitmap;
	}
	public static SKBitmap GetCachedBitmap019()
	{
		return cachedBitmap019;
	}
	public static void SetCachedBitmap019(SKBitmap bitmap)
	{
		cachedBitmap019 = bitmap;
	}
	public static SKBitmap GetCachedBitmap020()
	{
		return cachedBitmap020;
	}
	public static void SetCachedBitmap020(SKBitmap bitmap)
	{
		cachedBitmap020 = bitmap;
	}
	public static SKBitmap GetCachedBitmap021()
	{
		return cachedBitmap021;
	}
	public static void SetCachedBitmap021(SKBitmap bitmap)
	{
		cachedBitmap021 = bitmap;
	}
	public static SKBitmap GetCachedBitmap022()
	{
		return cachedBitmap022;
	}
	public static void SetCachedBitmap022(SKBitmap bitmap)
	{
		cachedBitmap022 = bitmap;
	}
	public static SKBitmap GetCachedBitmap023()
	{
		return cachedBitmap023;
	}
	public static void SetCachedBitmap023(SKBitmap bitmap)
	{
		cachedBitmap023 = bitmap;
	}
	public static SKBitmap GetCachedBitmap024()
	{
		return cachedBitmap024;
	}
	public static void SetCachedBitmap024(SKBitmap bitmap)
	{
		cachedBitmap024 = bitmap;
	}
	public static SKBitmap GetCachedBitmap025()
	{
		return cachedBitmap025;
	}
	public static void SetCachedBitmap025(SKBitmap bitmap)
	{
		cachedBitmap025 = bitmap;
	}
	public static SKBitmap GetCachedBitmap026()
	{
		return cachedBitmap026;
	}
	public static void SetCachedBitmap026(SKBitmap bitmap)
	{
		cachedBitmap026 = bitmap;
	}
	public static SKBitmap GetCachedBitmap027()
	{
		return cachedBitmap027;
	}
	public static void SetCachedBitmap027(SKBitmap bitmap)
	{
		cachedBitmap027 = bitmap;
	}
	public static SKBitmap GetCachedBitmap028()
	{
		return cachedBitmap028;
	}
	public static void SetCachedBitmap028(SKBitmap bitmap)
	{
		cachedBitmap028 = bitmap;
	}
	public static SKBitmap GetCachedBitmap029()
	{
		return cachedBitmap029;
	}
	public static void SetCachedBitmap029(SKBitmap bitmap)
	{
		cachedBitmap029 = bitmap;
	}
	public static SKBitmap GetCachedBitmap030()
	{
		return cachedBitmap030;
	}
	public static void SetCachedBitmap030(SKBitmap bitmap)
	{
		cachedBitmap030 = bitmap;
	}
	public static SKBitmap GetCachedBitmap031()
	{
		return cachedBitmap031;
	}
	public static void SetCachedBitmap031(SKBitmap bitmap)
	{
		cachedBitmap031 = bitmap;
	}
	public static SKBitmap GetCachedBitmap032()
	{
		return cachedBitmap032;
	}
	public static void SetCachedBitmap032(SKBitmap bitmap)
	{
		cachedBitmap032 = bitmap;
	}
	public static SKBitmap GetCachedBitmap033()
	{
		return cachedBitmap033;
	}
	public static void SetCachedBitmap033(SKBitmap bitmap)
	{
		cachedBitmap033 = bitmap;
	}
	public static SKBitmap GetCachedBitmap034()
	{
		return cachedBitmap034;
	}
	public static void SetCachedBitmap034(SKBitmap bitmap)
	{
		cachedBitmap034 = bitmap;
	}
	public static SKBitmap GetCachedBitmap035()
	{
		return cachedBitmap035;
	}
	public static void SetCachedBitmap035(SKBitmap bitmap)
	{
		cachedBitmap035 = bitmap;
	}
	public static SKBitmap GetCachedBitmap036()
	{
		return cachedBitmap036;
	}
	public static void SetCachedBitmap036(SKBitmap bitmap)
	{
		cachedBitmap036 = bitmap;
	}
	public static SKBitmap GetCachedBitmap037()
	{
		return cachedBitmap037;
	}
	public static void SetCachedBitmap037(SKBitmap bitmap)
	{
		cachedBitmap037 = bitmap;
	}
	public static SKBitmap GetCachedBitmap038()
	{
		return cachedBitmap038;
	}
	public static void SetCachedBitmap038(SKBitmap bitmap)
	{
		cachedBitmap038 = bitmap;
	}
	public static SKBitmap GetCachedBitmap039()
	{
		return cachedBitmap039;
	}
	public static void SetCachedBitmap039(SKBitmap bitmap)
	{
		cachedBitmap039 = bitmap;
	}
	public static SKBitmap GetCachedBitmap040()
	{
		return cachedBitmap040;
	}
	public static void SetCachedBitmap040(SKBitmap bitmap)
	{
		cachedBitmap040 = bitmap;
	}
	public static SKBitmap GetCachedBitmap041()
	{
		return cachedBitmap041;
	}
	public static void SetCachedBitmap041(SKBitmap bitmap)
	{
		cachedBitmap041 = bitmap;
	}
	public static SKBitmap GetCachedBitmap042()
	{
		return cachedBitmap042;
	}
	public static void SetCachedBitmap042(SKBitmap bitmap)
	{
		cachedBitmap042 = bitmap;
	}
	public static SKBitmap GetCachedBitmap043()
	{
		return cachedBitmap043;
	}
	public static void SetCachedBitmap043(SKBitmap bitmap)
	{
		cachedBitmap043 = bitmap;
	}
	public static SKBitmap GetCachedBitmap044()
	{
		return cachedBitmap044;
	}
	public static void SetCachedBitmap044(SKBitmap bitmap)
	{
		cachedBitmap044 = bitmap;
	}
	public static SKBitmap GetCachedBitmap045()
	{
		return cachedBitmap045;
	}
	public static void SetCachedBitmap045(SKBitmap bitmap)
	{
		cachedBitmap045 = bitmap;
	}
	public static SKBitmap GetCachedBitmap046()
	{
		return cachedBitmap046;
	}
	public static void SetCachedBitmap046(SKBitmap bitmap)
	{
		cachedBitmap046 = bitmap;
	}
	public static SKBitmap GetCachedBitmap047()
	{
		return cachedBitmap047;
	}
	public static void SetCachedBitmap047(SKBitmap bitmap)
	{
		cachedBitmap047 = bitmap;
	}
	public static SKBitmap GetCachedBitmap048()
	{
		return cachedBitmap048;
	}
	public static void SetCachedBitmap048(SKBitmap bitmap)
	{
		cachedBitmap048 = bitmap;
	}
	public static SKBitmap GetCachedBitmap049()
	{
		return cachedBitmap049;
	}
	public static void SetCachedBitmap049(SKBitmap bitmap)
	{
		cachedBitmap049 = bitmap;
	}
	public static SKBitmap GetCachedBitmap050()
	{
		return cachedBitmap050;
	}
	public static void SetCachedBitmap050(SKBitmap bitmap)
	{
		cachedBitmap050 = bitmap;
	}
	public static SKBitmap GetCachedBitmap051()
	{
		return cachedBitmap051;
	}
	public static void SetCachedBitmap051(SKBitmap bitmap)
	{
		cachedBitmap051 = bitmap;
	}
	public static SKBitmap GetCachedBitmap052()
	{
		return cachedBitmap052;
	}
	public static void SetCachedBitmap052(SKBitmap bitmap)
	{
		cachedBitmap052 = bitmap;
	}
	public static SKBitmap GetCachedBitmap053()
	{
		return cachedBitmap053;
	}
	public static void SetCachedBitmap053(SKBitmap bitmap)
	{
		cachedBitmap053 = bitmap;
	}
	public static SKBitmap GetCachedBitmap054()
	{
		return cachedBitmap054;
	}
	public static void SetCachedBitmap054(SKBitmap bitmap)
	{
		cachedBitmap054 = bitmap;
	}
	public static SKBitmap GetCachedBitmap055()
	{
		return cachedBitmap055;
	}
	public static void SetCachedBitmap055(SKBitmap bitmap)
	{
		cachedBitmap055 = bitmap;
	}
	public static SKBitmap GetCachedBitmap056()
	{
		return cachedBitmap056;
	}
	public static void SetCachedBitmap056(SKBitmap bitmap)
	{
		cachedBitmap056 = bitmap;
	}
	public static SKBitmap GetCachedBitmap057()
	{
		return cachedBitmap057;
	}
	public static void SetCachedBitmap057(SKBitmap bitmap)
	{
		cachedBitmap057 = bitmap;
	}
	public static SKBitmap GetCachedBitmap058()
	{
		return cachedBitmap058;
	}
	public static void SetCachedBitmap058(SKBitmap bitmap)
	{
		cachedBitmap058 = bitmap;
	}
	public static SKBitmap GetCachedBitmap059()
	{
		return cachedBitmap059;
	}
	public static void SetCachedBitmap059(SKBitmap bitmap)
	{
		cachedBitmap059 = bitmap;
	}
	public static SKBitmap GetCachedBitmap060()
	{
		return cachedBitmap060;
	}
	public static void SetCachedBitmap060(SKBitmap bitmap)
	{
		cachedBitmap060 = bitmap;
	}
	public static SKBitmap GetCachedBitmap061()
	{
		return cachedBitmap061;
	}
	public static void SetCachedBitmap061(SKBitmap bitmap)
	{
		cachedBitmap061 = bitmap;
	}
	public static SKBitmap GetCachedBitmap062()
	{
		return cachedBitmap062;
	}
	public static void SetCachedBitmap062(SKBitmap bitmap)
	{
		cachedBitmap062 = bitmap;
	}
	public static SKBitmap GetCachedBitmap063()
	{
		return cachedBitmap063;
	}
	public static void SetCachedBitmap063(SKBitmap bitmap)
	{
		cachedBitmap063 = bitmap;
	}
	public static SKBitmap GetCachedBitmap064()
	{
		return cachedBitmap064;
	}
	public static void SetCachedBitmap064(SKBitmap bitmap)
	{
		cachedBitmap064 = bitmap;
	}
	public static SKBitmap GetCachedBitmap065()
	{
		return cachedBitmap065;
	}
	public static void SetCachedBitmap065(SKBitmap bitmap)
	{
		cachedBitmap065 = bitmap;
	}
	public static SKBitmap GetCachedBitmap066()
	{
		return cachedBitmap066;
	}
	public static void SetCachedBitmap066(SKBitmap bitmap)
	{
		cachedBitmap066 = bitmap;
	}
	public static SKBitmap GetCachedBitmap067()
	{
		return cachedBitmap067;
	}
	public static void SetCachedBitmap067(SKBitmap bitmap)
	{
		cachedBitmap067 = bitmap;
	}
	public static SKBitmap GetCachedBitmap068()
	{
		return cachedBitmap068;
	}
	public static void SetCachedBitmap068(SKBitmap bitmap)
	{
		cachedBitmap068 = bitmap;
	}
	public static SKBitmap GetCachedBitmap069()
	{
		return cachedBitmap069;
	}
	public static void SetCachedBitmap069(SKBitmap bitmap)
	{
		cachedBitmap069 = bitmap;
	}
	public static SKBitmap GetCachedBitmap070()
	{
		return cachedBitmap070;
	}
	public static void SetCachedBitmap070(SKBitmap bitmap)
	{
		cachedBitmap070 = bitmap;
	}
	public static SKBitmap GetCachedBitmap071()
	{
		return cachedBitmap071;
	}
	public static void SetCachedBitmap071(SKBitmap bitmap)
	{
		cachedBitmap071 = bitmap;
	}
	public static SKBitmap GetCachedBitmap072()
	{
		return cachedBitmap072;
	}
	public static void SetCachedBitmap072(SKBitmap bitmap)
	{
		cachedBitmap072 = bitmap;
	}
	public static SKBitmap GetCachedBitmap073()
	{
		return cachedBitmap073;
	}
	public static void SetCachedBitmap073(SKBitmap bitmap)
	{
		cachedBitmap073 = bitmap;
	}
	public static SKBitmap GetCachedBitmap074()
	{
		return cachedBitmap074;
	}
	public static void SetCachedBitmap074(SKBitmap bitmap)
	{
		cachedBitmap074 = bitmap;
	}
	public static SKBitmap GetCachedBitmap075()
	{
		return cachedBitmap075;
	}
	public static void SetCachedBitmap075(SKBitmap bitmap)
	{
		cachedBitmap075 = bitmap;
	}
	public static SKBitmap GetCachedBitmap076()
	{
		return cachedBitmap076;
	}
	public static void SetCachedBitmap076(SKBitmap bitmap)
	{
		cachedBitmap076 = bitmap;
	}
	public static SKBitmap GetCachedBitmap077()
	{
		return cachedBitmap077;
	}
	public static void SetCachedBitmap077(SKBitmap bitmap)
	{
		cachedBitmap077 = bitmap;
	}
	public static SKBitmap GetCachedBitmap078()
	{
		return cachedBitmap078;
	}
	public static void SetCachedBitmap078(SKBitmap bitmap)
	{
		cachedBitmap078 = bitmap;
	}
	public static SKBitmap GetCachedBitmap079()
	{
		return cachedBitmap079;
	}
	public static void SetCachedBitmap079(SKBitmap bitmap)
	{
		cachedBitmap079 = bitmap;
	}
	public static SKBitmap GetCachedBitmap080()
	{
		return cachedBitmap080;
	}
	public static void SetCachedBitmap080(SKBitmap bitmap)
	{
		cachedBitmap080 = bitmap;
	}
	public static SKBitmap GetCachedBitmap081()
	{
		return cachedBitmap081;
	}
	public static void SetCachedBitmap081(SKBitmap bitmap)
	{
		cachedBitmap081 = bitmap;
	}
	public static SKBitmap GetCachedBitmap082()
	{
		return cachedBitmap082;
	}
	public static void SetCachedBitmap082(SKBitmap bitmap)
	{
		cachedBitmap082 = bitmap;
	}
	public static SKBitmap GetCachedBitmap083()
	{
		return cachedBitmap083;
	}
	public static void SetCachedBitmap083(SKBitmap bitmap)
	{
		cachedBitmap083 = bitmap;
	}
	public static SKBitmap GetCachedBitmap084()
	{
		return cachedBitmap084;
	}
	public static void SetCachedBitmap084(SKBitmap bitmap)
	{
		cachedBitmap084 = bitmap;
	}
	public static SKBitmap GetCachedBitmap085()
	{
		return cachedBitmap085;
	}
	public static void SetCachedBitmap085(SKBitmap bitmap)
	{
		cachedBitmap085 = bitmap;
	}
	public static SKBitmap GetCachedBitmap086()
	{
		return cachedBitmap086;
	}
	public static void SetCachedBitmap086(SKBitmap bitmap)
	{
		cachedBitmap086 = bitmap;
	}
	public static SKBitmap GetCachedBitmap087()
	{
		return cachedBitmap087;
	}
	public static void SetCachedBitmap087(SKBitmap bitmap)
	{
		cachedBitmap087 = bitmap;
	}
	public static SKBitmap GetCachedBitmap088()
	{
		return cachedBitmap088;
	}
	public static void SetCachedBitmap088(SKBitmap bitmap)
	{
		cachedBitmap088 = bitmap;
	}
	public static SKBitmap GetCachedBitmap089()
	{
		return cachedBitmap089;
	}
	public static void SetCachedBitmap089(SKBitmap bitmap)
	{
		cachedBitmap089 = bitmap;
	}
	public static SKBitmap GetCachedBitmap090()
	{
		return cachedBitmap090;
	}
	public static void SetCachedBitmap090(SKBitmap bitmap)
	{
		cachedBitmap090 = bitmap;
	}
	public static SKBitmap GetCachedBitmap091()
	{
		return cachedBitmap091;
	}
	public static void SetCachedBitmap091(SKBitmap bitmap)
	{
		cachedBitmap091 = bitmap;
	}
	public static SKBitmap GetCachedBitmap092()
	{
		return cachedBitmap092;
	}
	public static void SetCachedBitmap092(SKBitmap bitmap)
	{
		cachedBitmap092 = bitmap;
	}
	public static SKBitmap GetCachedBitmap093()
	{
		return cachedBitmap093;
	}
	public static void SetCachedBitmap093(SKBitmap bitmap)
	{
		cachedBitmap093 = bitmap;
	}
	public static SKBitmap GetCachedBitmap094()
	{
		return cachedBitmap094;
	}
	public static void SetCachedBitmap094(SKBitmap bitmap)
	{
		cachedBitmap094 = bitmap;
	}
	public static SKBitmap GetCachedBitmap095()
	{
		return cachedBitmap095;
	}
	public static void SetCachedBitmap095(SKBitmap bitmap)
	{
		cachedBitmap095 = bitmap;
	}
	public static SKBitmap GetCachedBitmap096()
	{
		return cachedBitmap096;
	}
	public static void SetCachedBitmap096(SKBitmap bitmap)
	{
		cachedBitmap096 = bitmap;
	}
	public static SKBitmap GetCachedBitmap097()
	{
		return cachedBitmap097;
	}
	public static void SetCachedBitmap097(SKBitmap bitmap)
	{
		cachedBitmap097 = bitmap;
	}
	public static SKBitmap GetCachedBitmap098()
	{
		return cachedBitmap098;
	}
	public static void SetCachedBitmap098(SKBitmap bitmap)
	{
		cachedBitmap098 = bitmap;
	}
	public static SKBitmap GetCachedBitmap099()
	{
		return cachedBitmap099;
	}
	public static void SetCachedBitmap099(SKBitmap bitmap)
	{
		cachedBitmap099 = bitmap;
	}
	public static SKBitmap GetCachedBitmap100()
	{
		return cachedBitmap100;
	}
	public static void SetCachedBitmap100(SKBitmap bitmap)
	{
		cachedBitmap100 = bitmap;
	}
	public static SKBitmap GetCachedBitmap101()
	{
		return cachedBitmap101;
	}
	public static void SetCachedBitmap101(SKBitmap bitmap)
	{
		cachedBitmap101 = bitmap;
	}
	public static SKBitmap GetCachedBitmap102()
	{
		return cachedBitmap102;
	}
	public static void SetCachedBitmap102(SKBitmap bitmap)
	{
		cachedBitmap102 = bitmap;
	}
	public static SKBitmap GetCachedBitmap103()
	{
		return cachedBitmap103;
	}
	public static void SetCachedBitmap103(SKBitmap bitmap)
	{
		cachedBitmap103 = bitmap;
	}
	public static SKBitmap GetCachedBitmap104()
	{
		return cachedBitmap104;
	}
	public static void SetCachedBitmap104(SKBitmap bitmap)
	{
		cachedBitmap104 = bitmap;
	}
	public static SKBitmap GetCachedBitmap105()
	{
		return cachedBitmap105;
	}
	public static void SetCachedBitmap105(SKBitmap bitmap)
	{
		cachedBitmap105 = bitmap;
	}
	public static SKBitmap GetCachedBitmap106()
	{
		return cachedBitmap106;
	}
	public static void SetCachedBitmap106(SKBitmap bitmap)
	{
		cachedBitmap106 = bitmap;
	}
	public static SKBitmap GetCachedBitmap107()
	{
		return cachedBitmap107;
	}
	public static void SetCachedBitmap107(SKBitmap bitmap)
	{
		cachedBitmap107 = bitmap;
	}
	public static SKBitmap GetCachedBitmap108()
	{
		return cachedBitmap108;
	}
	public static void SetCachedBitmap108(SKBitmap bitmap)
	{
		cachedBitmap108 = bitmap;
	}
	public static SKBitmap GetCachedBitmap109()
	{
		return cachedBitmap109;
	}
	public static void SetCachedBitmap109(SKBitmap bitmap)
	{
		cachedBitmap109 = bitmap;
	}
	public static SKBitmap GetCachedBitmap110()
	{
		return cachedBitmap110;
	}
	public static void SetCachedBitmap110(SKBitmap bitmap)
	{
		cachedBitmap110 = bitmap;
	}
	public static SKBitmap GetCachedBitmap111()
	{
		return cachedBitmap111;
	}
	public static void SetCachedBitmap111(SKBitmap bitmap)
	{
		cachedBitmap111 = bitmap;
	}
	public static SKBitmap GetCachedBitmap112()
	{
		return cachedBitmap112;
	}
	public static void SetCachedBitmap112(SKBitmap bitmap)
	{
		cachedBitmap112 = bitmap;
	}
	public static SKBitmap GetCachedBitmap113()
	{
		return cachedBitmap113;
	}
	public static void SetCachedBitmap113(SKBitmap bitmap)
	{
		cachedBitmap113 = bitmap;
	}
	public static SKBitmap GetCachedBitmap114()
	{
		return cachedBitmap114;
	}
	public static void SetCachedBitmap114(SKBitmap bitmap)
	{
		cachedBitmap114 = bitmap;
	}
	public static SKBitmap GetCachedBitmap115()
	{
		return cachedBitmap115;
	}
	public static void SetCachedBitmap115(SKBitmap bitmap)
	{
		cachedBitmap115 = bitmap;
	}
	public static SKBitmap GetCachedBitmap116()
	{
		return cachedBitmap116;
	}
	public static void SetCachedBitmap116(SKBitmap bitmap)
	{
		cachedBitmap116 = bitmap;
	}
	public static SKBitmap GetCachedBitmap117()
	{
		return cachedBitmap117;
	}
	public static void SetCachedBitmap117(SKBitmap bitmap)
	{
		cachedBitmap117 = bitmap;
	}
	public static SKBitmap GetCachedBitmap118()
	{
		return cachedBitmap118;
	}
	public static void SetCachedBitmap118(SKBitmap bitmap)
	{
		cachedBitmap118 = bitmap;
	}
	public static SKBitmap GetCachedBitmap119()
	{
		return cachedBitmap119;
	}
	public static void SetCachedBitmap119(SKBitmap bitmap)
	{
		cachedBitmap119 = bitmap;
	}
	public static SKBitmap GetCachedBitmap120()
	{
		return cachedBitmap120;
	}
	public static void SetCachedBitmap120(SKBitmap bitmap)
	{
		cachedBitmap120 = bitmap;
	}
	public static SKBitmap GetCachedBitmap121()
	{
		return cachedBitmap121;
	}
	public static void SetCachedBitmap121(SKBitmap bitmap)
	{
		cachedBitmap121 = bitmap;
	}
	public static SKBitmap GetCachedBitmap122()
	{
		return cachedBitmap122;
	}
	public static void SetCachedBitmap122(SKBitmap bitmap)
	{
		cachedBitmap122 = bitmap;
	}
	public static SKBitmap GetCachedBitmap123()
	{
		return cachedBitmap123;
	}
	public static void SetCachedBitmap123(SKBitmap bitmap)
	{
		cachedBitmap123 = bitmap;
	}
	public static SKBitmap GetCachedBitmap124()
	{
		return cachedBitmap124;
	}
	public static void SetCachedBitmap124(SKBitmap bitmap)
	{
		cachedBitmap124 = bitmap;
	}
	public static SKBitmap GetCachedBitmap125()
	{
		return cachedBitmap125;
	}
	public static void SetCachedBitmap125(SKBitmap bitmap)
	{
		cachedBitmap125 = bitmap;
	}
	public static SKBitmap GetCachedBitmap126()
	{
		return cachedBitmap126;
	}
	public static void SetCachedBitmap126(SKBitmap bitmap)
	{
		cachedBitmap126 = bitmap;
	}
	public static SKBitmap GetCachedBitmap127()
	{
		return cachedBitmap127;
	}
	public static void SetCachedBitmap127(SKBitmap bitmap)
	{
		cachedBitmap127 = bitmap;
	}
	public static SKBitmap GetCachedBitmap128()
	{
		return cachedBitmap128;
	}
	public static void SetCachedBitmap128(SKBitmap bitmap)
	{
		cachedBitmap128 = bitmap;
	}
	public static SKBitmap GetCachedBitmap129()
	{
		return cachedBitmap129;
	}
	public static void SetCachedBitmap129(SKBitmap bitmap)
	{
		cachedBitmap129 = bitmap;
	}
	public static SKBitmap GetCachedBitmap130()
	{
		return cachedBitmap130;
	}
	public static void SetCachedBitmap130(SKBitmap bitmap)
	{
		cachedBitmap130 = bitmap;
	}
	public static SKBitmap GetCachedBitmap131()
	{
		return cachedBitmap131;
	}
	public static void SetCachedBitmap131(SKBitmap bitmap)
	{
		cachedBitmap131 = bitmap;
	}
	public static SKBitmap GetCachedBitmap132()
	{
		return cachedBitmap132;
	}
	public static void SetCachedBitmap132(SKBitmap bitmap)
	{
		cachedBitmap132 = bitmap;
	}
	public static SKBitmap GetCachedBitmap133()
	{
		return cachedBitmap133;
	}
	public static void SetCachedBitmap133(SKBitmap bitmap)
	{
		cachedBitmap133 = bitmap;
	}
	public static SKBitmap GetCachedBitmap134()
	{
		return cachedBitmap134;
	}
	public static void SetCachedBitmap134(SKBitmap bitmap)
	{
		cachedBitmap134 = bitmap;
	}
	public static SKBitmap GetCachedBitmap135()
	{
		return cachedBitmap135;
	}
	public static void SetCachedBitmap135(SKBitmap bitmap)
	{
		cachedBitmap135 = bitmap;
	}
	public static SKBitmap GetCachedBitmap136()
	{
		return cachedBitmap136;
	}
	public static void SetCachedBitmap136(SKBitmap bitmap)
	{
		cachedBitmap136 = bitmap;
	}
	public static SKBitmap GetCachedBitmap137()
	{
		return cachedBitmap137;
	}
	public static void SetCachedBitmap137(SKBitmap bitmap)
	{
		cachedBitmap137 = bitmap;
	}
	public static SKBitmap GetCachedBitmap138()
	{
		return cachedBitmap138;
	}
	public static void SetCachedBitmap138(SKBitmap bitmap)
	{
		cachedBitmap138 = bitmap;
	}
	public static SKBitmap GetCachedBitmap139()
	{
		return cachedBitmap139;
	}
	public static void SetCachedBitmap139(SKBitmap bitmap)
	{
		cachedBitmap139 = bitmap;
	}
	public static SKBitmap GetCachedBitmap140()
	{
		return cachedBitmap140;
	}
	public static void SetCachedBitmap140(SKBitmap bitmap)
	{
		cachedBitmap140 = bitmap;
	}
	public static SKBitmap GetCachedBitmap141()
	{
		return cachedBitmap141;
	}
	public static void SetCachedBitmap141(SKBitmap bitmap)
	{
		cachedBitmap141 = bitmap;
	}
	public static SKBitmap GetCachedBitmap142()
	{
		return cachedBitmap142;
	}
	public static void SetCachedBitmap142(SKBitmap bitmap)
	{
		cachedBitmap142 = bitmap;
	}
	public static SKBitmap GetCachedBitmap143()
	{
		return cachedBitmap143;
	}
	public static void SetCachedBitmap143(SKBitmap bitmap)
	{
		cachedBitmap143 = bitmap;
	}
	public static SKBitmap GetCachedBitmap144()
	{
		return cachedBitmap144;
	}
	public static void SetCachedBitmap144(SKBitmap bitmap)
	{
		cachedBitmap144 = bitmap;
	}
	public static SKBitmap GetCachedBitmap145()
	{
		return cachedBitmap145;
	}
	public static void SetCachedBitmap145(SKBitmap bitmap)
	{
		cachedBitmap145 = bitmap;
	}
	public static SKBitmap GetCachedBitmap146()
	{
		return cachedBitmap146;
	}
	public static void SetCachedBitmap146(SKBitmap bitmap)
	{
		cachedBitmap146 = bitmap;
	}
	public static SKBitmap GetCachedBitmap147()
	{
		return cachedBitmap147;
	}
	public static void SetCachedBitmap147(SKBitmap bitmap)
	{
		cachedBitmap147 = bitmap;
	}
	public static SKBitmap GetCachedBitmap148()
	{
		return cachedBitmap148;
	}
	public static void SetCachedBitmap148(SKBitmap bitmap)
	{
		cachedBitmap148 = bitmap;
	}
	public static SKBitmap GetCachedBitmap149()
	{
		return cachedBitmap149;
	}
	public static void SetCachedBitmap149(SKBitmap bitmap)
	{
		cachedBitmap149 = bitmap;
	}
	public static SKBitmap GetCachedBitmap150()
	{
		return cachedBitmap150;
	}
	public static void SetCachedBitmap150(SKBitmap bitmap)
	{
		cachedBitmap150 = bitmap;
	}
	public static SKBitmap GetCachedBitmap151()
	{
		return cachedBitmap151;
	}
	public static void SetCachedBitmap151(SKBitmap bitmap)
	{
		cachedBitmap151 = bitmap;
	}
	public static SKBitmap GetCachedBitmap152()
	{
		return cachedBitmap152;
	}
	public static void SetCachedBitmap152(SKBitmap bitmap)
	{
		cachedBitmap152 = bitmap;
	}
	public static SKBitmap GetCachedBitmap153()
	{
		return cachedBitmap153;
	}
	public static void SetCachedBitmap153(SKBitmap bitmap)
	{
		cachedBitmap153 = bitmap;
	}
	public static SKBitmap GetCachedBitmap154()
	{
		return cachedBitmap154;
	}
	public static void SetCachedBitmap154(SKBitmap bitmap)
	{
		cachedBitmap154 = bitmap;
	}
	public static SKBitmap GetCachedBitmap155()
	{
		return cachedBitmap155;
	}
	public static void SetCachedBitmap155(SKBitmap bitmap)
	{
		cachedBitmap155 = bitmap;
	}
	public static SKBitmap GetCachedBitmap156()
	{
		return cachedBitmap156;
	}
	public static void SetCachedBitmap156(SKBitmap bitmap)
	{
		cachedBitmap156 = bitmap;
	}
	public static SKBitmap GetCachedBitmap157()
	{
		return cachedBitmap157;
	}
	public static void SetCachedBitmap157(SKBitmap bitmap)
	{
		cachedBitmap157 = bitmap;
	}
	public static SKBitmap GetCachedBitmap158()
	{
		return cachedBitmap158;
	}
	public static void SetCachedBitmap158(SKBitmap bitmap)
	{
		cachedBitmap158 = bitmap;
	}
	public static SKBitmap GetCachedBitmap159()
	{
		return cachedBitmap159;
	}
	public static void SetCachedBitmap159(SKBitmap bitmap)
	{
		cachedBitmap159 = bitmap;
	}
	public static SKBitmap GetCachedBitmap160()
	{
		return cachedBitmap160;
	}
	public static void SetCachedBitmap160(SKBitmap bitmap)
	{
		cachedBitmap160 = bitmap;
	}
	public static SKBitmap GetCachedBitmap161()
	{
		return cachedBitmap161;
	}
	public static void SetCachedBitmap161(SKBitmap bitmap)
	{
		cachedBitmap161 = bitmap;
	}
	public static SKBitmap GetCachedBitmap162()
	{
		return cachedBitmap162;
	}
	public static void SetCachedBitmap162(SKBitmap bitmap)
	{
		cachedBitmap162 = bitmap;
	}
	public static SKBitmap GetCachedBitmap163()
	{
		return cachedBitmap163;
	}
	public static void SetCachedBitmap163(SKBitmap bitmap)
	{
		cachedBitmap163 = bitmap;
	}
	public static SKBitmap GetCachedBitmap164()
	{
		return cachedBitmap164;
	}
	public static void SetCachedBitmap164(SKBitmap bitmap)
	{
		cachedBitmap164 = bitmap;
	}
	public static SKBitmap GetCachedBitmap165()
	{
		return cachedBitmap165;
	}
	public static void SetCachedBitmap165(SKBitmap bitmap)
	{
		cachedBitmap165 = bitmap;
	}
	public static SKBitmap GetCachedBitmap166()
	{
		return cachedBitmap166;
	}
	public static void SetCachedBitmap166(SKBitmap bitmap)
	{
		cachedBitmap166 = bitmap;
	}
	public static SKBitmap GetCachedBitmap167()
	{
		return cachedBitmap167;
	}
	public static void SetCachedBitmap167(SKBitmap bitmap)
	{
		cachedBitmap167 = bitmap;
	}
	public static SKBitmap GetCachedBitmap168()
	{
		return cachedBitmap168;
	}
	public static void SetCachedBitmap168(SKBitmap bitmap)
	{
		cachedBitmap168 = bitmap;
	}
	public static SKBitmap GetCachedBitmap169()
	{
		return cachedBitmap169;
	}
	public static void SetCachedBitmap169(SKBitmap bitmap)
	{
		cachedBitmap169 = bitmap;
	}
	public static SKBitmap GetCachedBitmap170()
	{
		return cachedBitmap170;
	}
	public static void SetCachedBitmap170(SKBitmap bitmap)
	{
		cachedBitmap170 = bitmap;
	}
	public static SKBitmap GetCachedBitmap171()
	{
		return cachedBitmap171;
	}
	public static void SetCachedBitmap171(SKBitmap bitmap)
	{
		cachedBitmap171 = bitmap;
	}
	public static SKBitmap GetCachedBitmap172()
	{
		return cachedBitmap172;
	}
	public static void SetCachedBitmap172(SKBitmap bitmap)
	{
		cachedBitmap172 = bitmap;
	}
	public static SKBitmap GetCachedBitmap173()
	{
		return cachedBitmap173;
	}
	public static void SetCachedBitmap173(SKBitmap bitmap)
	{
		cachedBitmap173 = bitmap;
	}
	public static SKBitmap GetCachedBitmap174()
	{
		return cachedBitmap174;
	}
	public static void SetCachedBitmap174(SKBitmap bitmap)
	{
		cachedBitmap174 = bitmap;
	}
	public static SKBitmap GetCachedBitmap175()
	{
		return cachedBitmap175;
	}
	public static void SetCachedBitmap175(SKBitmap bitmap)
	{
		cachedBitmap175 = bitmap;
	}
	public static SKBitmap GetCachedBitmap176()
	{
		return cachedBitmap176;
	}
	public static void SetCachedBitmap176(SKBitmap bitmap)
	{
		cachedBitmap176 = bitmap;
	}
	/// <summary>
	/// Once InitializeBitmaps has run and no setter has since replaced it, this returns the bitmap
	/// built with the constructor argument 24, which does not depend on
	/// RenderDefaults.CornerRadius.
	/// </summary>
	public static SKBitmap GetCachedBitmap177()
	{
		return cachedBitmap177;
	}
	/// <summary>
	/// Storing a bitmap here before InitializeBitmaps has no lasting effect, since that method's
	/// first assignment replaces this slot.
	/// </summary>
	public static void SetCachedBitmap177(SKBitmap bitmap)
	{
		cachedBitmap177 = bitmap;
	}
	/// <summary>
	/// Rebuilds the slots it knows from scratch on every call. It reads one size value, constructs
	/// each drawing object with that value or a literal, and stores the object's bitmap field. Only
	/// after all builds does it apply the brand-specific copies between slots. The copies must come
	/// last, because they read slots 015, 016 and 018, which the builds fill; run first, they would
	/// copy the previous call's bitmaps or null. Slots it does not assign keep their earlier
	/// values, and the bitmaps it replaces are not disposed here.
	/// </summary>
	public static void InitializeBitmaps()
	{
		// Reading the value once means every bitmap built in this call gets the same number, even
		// if RenderDefaults.CornerRadius would return something else on a later read.
		int size = RenderDefaults.CornerRadius;
		// The first four builds use literal arguments (24, 150, 32, 32) that stay the same
		// whatever size holds. If any constructor here throws, the method stops: slots assigned
		// before it keep their new bitmaps, later slots keep their old values, and the brand
		// switch never runs.
		cachedBitmap177 = new ShadedTriangleIcon(24).bitmap;
		cachedBitmap170 = new StrokePatternRecipe(150).bitmap;
		cachedBitmap168 = new TriangleScene(32).bitmap;
		cachedBitmap169 = new CrosshairDrawable(32).bitmap;
		// From here on each drawing object receives size, and only its bitmap field is kept in the
		// slot; the drawing object itself is not stored anywhere in this class.
		cachedBitmap160 = new ArcLineTriangleOverlay(size).bitmap;
		cachedBitmap158 = new WaveIcon(size).bitmap;
		cachedBitmap153 = new PolygonShapeDrawer(size).bitmap;
		cachedBitmap150 = new DemoShapesScene(size).bitmap;
		cachedBitmap152 = new CurveDemo(size).bitmap;
		// This is the one slot not taken from a drawing class: a bare size-by-size SKBitmap, where
		// false asks for a non-opaque bitmap. With size 64, for example, it would be 64 by 64
		// pixels.
		cachedBitmap001 = new SKBitmap(size, size, false);
		cachedBitmap120 = new DodgerBlueScene(size).bitmap;
		cachedBitmap122 = new GoldTriangleSign(size).bitmap;
		cachedBitmap125 = new SymbolDrawing(size).bitmap;
		cachedBitmap110 = new CrossIcon(size).bitmap;
		cachedBitmap115 = new ArcSceneSetup(size).bitmap;
		cachedBitmap101 = new CircleMarkerOverlay(size).bitmap;
		cachedBitmap106 = new GreenCrossStamp(size).bitmap;
		cachedBitmap107 = new RedCrossStamp(size).bitmap;
		cachedBitmap105 = new TriangleArtwork(size).bitmap;
		cachedBitmap108 = new LogoDrawer(size).bitmap;
		// Slot 006 gets its own bitmap here, but in the brand case below the switch replaces this
		// reference with slot 014's, and this bitmap is then no longer reachable through the
		// cache.
		cachedBitmap006 = new WaveRecipe(size).bitmap;
		cachedBitmap008 = new TitleDrawing(size).bitmap;
		// Slots 016, 015 and 018, assigned here and in the next two statements, are the sources
		// the brand case copies into slots 009, 007 and 012, so they must be assigned before the
		// switch.
		cachedBitmap016 = new DefaultLayout(size).bitmap;
		cachedBitmap015 = new BackdropScene(size).bitmap;
		cachedBitmap018 = new SceneSetup(size).bitmap;
		cachedBitmap029 = new PolygonSamples(size).bitmap;
		cachedBitmap030 = new GridPainter2(size).bitmap;
		cachedBitmap033 = new SixRectangleIcon(size).bitmap;
		cachedBitmap043 = new DefaultPlateLayout(size).bitmap;
		cachedBitmap045 = new CircleLineIcon(size).bitmap;
		cachedBitmap047 = new GridPainter(size).bitmap;
		cachedBitmap049 = new BoxIconDrawer(size).bitmap;
		cachedBitmap050 = new DefaultSketch(size).bitmap;
		cachedBitmap051 = new GuideOverlay(size).bitmap;
		cachedBitmap052 = new SupportIcon(size).bitmap;
		cachedBitmap058 = new DefaultSeedLayout(size).bitmap;
		cachedBitmap059 = new ThreePointDiagram(size).bitmap;
		cachedBitmap065 = new MarkerScene(size).bitmap;
		cachedBitmap066 = new BlackOutline(size).bitmap;
		cachedBitmap068 = new SprueIconPainter(size).bitmap;
		cachedBitmap075 = new GlyphOverlay(size).bitmap;
		cachedBitmap083 = new ShapesScene(size).bitmap;
		cachedBitmap084 = new ShapeSampleScene(size).bitmap;
		cachedBitmap132 = new RectangleArtwork(size).bitmap;
		cachedBitmap137 = new WireframeScene(size).bitmap;
		cachedBitmap138 = new WaveArcDrawable(size).bitmap;
		cachedBitmap143 = new GradientLinesScene(size).bitmap;
		// This is the last build. Every slot the switch reads from, except 014 and 017, has been
		// refreshed by this point.
		cachedBitmap144 = new GridDiagram(size).bitmap;
		// Brands with no case here, as well as FENVATO and Formosa, keep the bitmaps built above
		// unchanged.
		switch (RenderDefaults.GetBrand())
		{
			case MiteZa.WhiteLabel.FENVATO:
			case MiteZa.WhiteLabel.Formosa:
				break;
			// For this brand, five slots are repointed, each by copying a reference. Afterwards
			// the pairs 012 and 018, 007 and 015, and 009 and 016 each share one SKBitmap. Slots
			// 006 and 010 take whatever slots 014 and 017 hold, which is null if no setter has
			// filled them.
			case MiteZa.WhiteLabel.Tethonware:
				// This replaces the bitmap built for slot 006 above; if SetCachedBitmap014 was
				// never called, GetCachedBitmap006 then returns null for this brand.
				cachedBitmap006 = cachedBitmap014;
				// After this, drawing into the result of GetCachedBitmap012 also changes what
				// GetCachedBitmap018 returns, since both hold the same object.
				cachedBitmap012 = cachedBitmap018;
				// Slot 007 gets no value from the builds above. For this brand it reads as the
				// bitmap from slot 015; for other brands it keeps its setter value or null.
				cachedBitmap007 = cachedBitmap015;
				// The same sharing applies here, between slot 009 and the bitmap built for slot
				// 016.
				cachedBitmap009 = cachedBitmap016;
				// Slot 017 is not built above, so slot 010 gets the reference that a setter stored
				// in slot 017, or null. The copy is made once, so later SetCachedBitmap017 calls
				// do not reach slot 010.
				cachedBitmap010 = cachedBitmap017;
				break;
		}
	}
}
