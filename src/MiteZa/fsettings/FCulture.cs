/*
 * Lists the user interface languages, with a display label for each. Values follow declaration
 * order rather than the alphabet, so de_DE is 0 and pl_PL is 12. Standard culture names such as
 * de-DE use a hyphen, which an identifier cannot hold, so the members use an underscore.
 */
using MiteZa.fui;
using MiteZa.fui.Configuration;
using System;

namespace MiteZa.fsettings
{
    [Serializable]

    public enum FCulture
    {
        [DisplayLabel("German")]
        de_DE,
        [DisplayLabel("English")]
        en_GB,
        [DisplayLabel("Spanish")]
        es_ES,
        [DisplayLabel("Chinese (Simplified, PRC)")]
        zh_CN, //chinese,simplified
        [DisplayLabel("Dutch")]
        nl_NL,
        [DisplayLabel("Korean")]
        ko_KR, //korean
        [DisplayLabel("Turkish")]
        tr_TR,
        [DisplayLabel("Japanese")]
        ja_JP, //japanese
        [DisplayLabel("Russian")]
        ru_RU,
        [DisplayLabel("Chinese (Traditional)")]
        zh_TW, //chinese traditional
        [DisplayLabel("French")]
        fr_FR,
        [DisplayLabel("Czech")]
        cs_CZ,
        [DisplayLabel("Polish")]
        pl_PL
    }
}
