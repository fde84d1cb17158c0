using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MiteZa.fservices.KeyService;

/// <summary>
/// Builds FKey values from Windows Forms key codes: the key of the same name, with the modifier
/// flags added. A key with no FKey of its name gives FKey.Unknown.
/// </summary>
internal sealed class KeyFactory : IKeyFactory
{
    private readonly Dictionary<Keys, FKey> keys = new Dictionary<Keys, FKey>();

    public KeyFactory()
    {
        foreach (FKey key in Enum.GetValues(typeof(FKey)))
        {
            if (((int)key & (int)FKeyMasks.ModifierCodes) == 0 && Enum.TryParse(key.ToString(), out Keys code))
            {
                keys[code] = key;
            }
        }
    }

    public FKey CreateKey(int count, bool optionA, bool optionB, bool optionC, bool optionD)
    {
        keys.TryGetValue((Keys)count, out FKey key);
        if (optionA)
        {
            key |= FKey.Control;
        }
        if (optionB)
        {
            key |= FKey.Alt;
        }
        if (optionC)
        {
            key |= FKey.Shift;
        }
        if (optionD)
        {
            key |= FKey.Meta;
        }
        return key;
    }

    public object SerializeKey(FKey key)
    {
        return key.ToShortcutText();
    }
}
