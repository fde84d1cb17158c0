/*
 * Lists the white-label variants as a closed set. It is internal, so only its own assembly sees
 * it, and it has no display labels. The 32 members are numbered 0 to 31 in declaration order, and
 * the first member is the default value.
 */
using MiteZa.fsettings;
using MiteZa.fui;

namespace MiteZa
{
    internal enum WhiteLabel
    {
        ValviVo,
        BribeTo,
        Bratelor,
        G3D,
        BrareVo,
        CyriBex,
        PriraLin,
        MiraTix,
        MicroForm,
        TalnoNex,
        Rensalix,
        BribeDor,
        FENVATO,
        CalveDor,
        Telvetix,
        Ixvetix,
        Formosa,
        GarleRio,
        DordaNor,
        CytaRel,
        Intrepid,
        Eldera,
        Sybelix,
        AlbeRio,
        CylaTec,
        ZendaVan,
        TalroLia,
        ElderaLTE,
        Demo,
        Dalmero,
        Jaltarix,
        Tethonware
    }
}
