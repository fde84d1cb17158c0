/*
 * Names the kinds of media a product can supply. The image members carry their pixel sizes in
 * their names.
 */
using System;

namespace MiteZa.fsettings.v2
{
    [Serializable]
    public enum ProductMediaType
    {
        SplashScreen_700x473_px,
        WelcomeBoxImage_300x400_px,
        WelcomeBoxText
    }
}
