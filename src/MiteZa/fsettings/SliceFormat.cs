/*
 * Lists the slice output formats. Each member carries three attributes: a System.ComponentModel
 * Category of Pixel or Vector, a display label key, and an ExportFormat giving a file extension
 * and an IsEditable flag. Values follow declaration order, from Png8 (0) to CXDLP (30). Adding a
 * member anywhere but the end renumbers every member after it. The categories are mixed through
 * the list, so a format's category has to be read from its attribute, not from where it sits.
 */
using MiteZa.fui;
using MiteZa.fui.Configuration;
using System;
using System.ComponentModel;

namespace MiteZa.fsettings
{
    [Serializable]
    public enum SliceFormat
    {
        /// <summary>
        /// Png8, Png24, Png32, CWS and Png24_MonoScreenXDir all declare the extension png. The
        /// extension alone therefore cannot tell which member wrote a file.
        /// </summary>
        [Category("Pixel")]
        [DisplayLabel("PNG8bit")]
        [ExportFormat(Extension = "png", IsEditable = false)]
        Png8,
        [Category("Pixel")]
        [ExportFormat(Extension = "png", IsEditable = false)]
        [DisplayLabel("PNG24bit")]
        Png24,
        [Category("Pixel")]
        [DisplayLabel("PNG32bit")]
        [ExportFormat(Extension = "png", IsEditable = false)]
        Png32,
        /// <summary>
        /// CWS is in the Pixel category and uses the png extension.
        /// </summary>
        [Category("Pixel")]
        [DisplayLabel("CWSPackaging")]
        [ExportFormat(Extension = "png", IsEditable = false)] 
        CWS, 
        /// <summary>
        /// Photon and Photon_V2 share the photon extension, and both have IsEditable true.
        /// </summary>
        [Category("Pixel")]
        [DisplayLabel(".Photon")]
        [ExportFormat(Extension = "photon", IsEditable = true)]
        Photon,
        [Category("Pixel")]
        [DisplayLabel(".Photon V2")]
        [ExportFormat(Extension = "photon", IsEditable = true)]
        Photon_V2,
        [Category("Pixel")]
        [ExportFormat(Extension = "photons", IsEditable = true)]
        [DisplayLabel(".PhotonS")]
        PhotonS,
        /// <summary>
        /// Cbddlp and Cbddlp_V2 share the cbddlp extension, and both have IsEditable true.
        /// </summary>
        [Category("Pixel")]
        [DisplayLabel("")]
        [ExportFormat(Extension = "cbddlp", IsEditable = true)]
        Cbddlp,
        [Category("Pixel")]
        [ExportFormat(Extension = "cbddlp", IsEditable = true)]
        [DisplayLabel("")]
        Cbddlp_V2,
        /// <summary>
        /// This is the first Vector member. Svg, Slc and GCode_SLA sit between Pixel members, and
        /// CHF comes later still.
        /// </summary>
        [Category("Vector")]
        [DisplayLabel(".SVG")]
        [ExportFormat(Extension = "svg", IsEditable = false)] 
        Svg,
        [Category("Vector")]
        [DisplayLabel(".SLC")]
        [ExportFormat(Extension = "slc", IsEditable = false)] 
        Slc,
        [Category("Vector")]
        [DisplayLabel("GCodeForSLAPrinters")]
        [ExportFormat(Extension = "gcode", IsEditable = false)] 
        GCode_SLA, 
        [Category("Pixel")]
        [DisplayLabel(".PWS")]
        [ExportFormat(Extension = "pws", IsEditable = true)] 
        PWS, 
        [Category("Pixel")]
        [DisplayLabel(".CTB")]
        [ExportFormat(Extension = "ctb", IsEditable = true)] 
        CTB, 
        [Category("Pixel")]
        [DisplayLabel(".PHZ_SonicMini")]
        [ExportFormat(Extension = "phz", IsEditable = true)] 
        PHZ_SonicMini,
        /// <summary>
        /// The plain and _Reversed members share one extension each, bmp or tiff, and have
        /// IsEditable false.
        /// </summary>
        [Category("Pixel")]
        [DisplayLabel("Bmp1bit")]
        [ExportFormat(Extension = "bmp", IsEditable = false)]
        Bmp1,
        [Category("Pixel")]
        [DisplayLabel("Bmp1bit_Reversed")]
        [ExportFormat(Extension = "bmp", IsEditable = false)]
        Bmp1_Reversed,
        [Category("Pixel")]
        [DisplayLabel("Tiff1bit")]
        [ExportFormat(Extension = "tiff", IsEditable = false)]
        Tiff1,
        [Category("Pixel")]
        [DisplayLabel("Tiff1bit_Reversed")]
        [ExportFormat(Extension = "tiff", IsEditable = false)]
        Tiff1_Reversed,
        [Category("Pixel")]
        [DisplayLabel(".PW0")]
        [ExportFormat(Extension = "pw0", IsEditable = true)] 
        PW0,
        [Category("Pixel")]
        [DisplayLabel(".PWMO")]
        [ExportFormat(Extension = "pwmo", IsEditable = true)] 
        PWMO,
        [Category("Pixel")]
        [DisplayLabel(".PWMS")]
        [ExportFormat(Extension = "pwms", IsEditable = true)] 
        PWMS,
        [Category("Pixel")]
        [DisplayLabel(".PWMX")]
        [ExportFormat(Extension = "pwmx", IsEditable = true)] 
        PWMX,
        /// <summary>
        /// An identifier cannot start with a digit, so the member is written _3wn. The actual
        /// extension, 3wn, comes from its attribute.
        /// </summary>
        [Category("Pixel")]
        [DisplayLabel(".3wn")]
        [ExportFormat(Extension = "3wn", IsEditable = true)] 
        _3wn,
        [Category("Pixel")]
        [DisplayLabel("PNG24bitForMonoScreenXDir")]
        [ExportFormat(Extension = "png", IsEditable = false)]
        Png24_MonoScreenXDir,
        /// <summary>
        /// CHF is the last Vector member, with the chf extension.
        /// </summary>
        [Category("Vector")]
        [DisplayLabel("CircularHatchFile")]
        [ExportFormat(Extension = "chf", IsEditable = false)]
        CHF,
        /// <summary>
        /// Shares the ctb extension and IsEditable true with CTB, but it is a separate member with
        /// value 26, while CTB is 13.
        /// </summary>
        [Category("Pixel")]
        [DisplayLabel(".CTB V4 (SDK)")]
        [ExportFormat(Extension = "ctb", IsEditable = true)] 
        CTBSdk,
        [Category("Pixel")]
        [DisplayLabel(".PWMA")]
        [ExportFormat(Extension = "pwma", IsEditable = true)] 
        PWMA,
        [Category("Pixel")]
        [DisplayLabel(".PMSQ")]
        [ExportFormat(Extension = "pmsq", IsEditable = true)] 
        PMSQ,
        [Category("Pixel")]
        [DisplayLabel(".PWMB")]
        [ExportFormat(Extension = "pwmb", IsEditable = true)] 
        PWMB,
        [Category("Pixel")]
        [DisplayLabel(".CXDLP")]
        [ExportFormat(Extension = "cxdlp", IsEditable = true)] 
        CXDLP
    }
}
