using System.Windows.Forms;
using MiteZa.fservices.KeyService;
using Xunit;

public class StartTests
{
	[Fact]
	public void KeyFactoryTurnsWindowsKeysIntoShortcutKeys()
	{
		IKeyFactory keys = new KeyFactory();
		Assert.Equal(FKey.S | FKey.Control | FKey.Shift, keys.CreateKey((int)Keys.S, true, false, true, false));
		Assert.Equal(FKey.Enter | FKey.Alt, keys.CreateKey((int)Keys.Return, false, true, false, false));
		Assert.Equal(FKey.Meta, keys.CreateKey((int)Keys.F24, false, false, false, true));
		Assert.Equal("Ctrl+Shift+S", keys.SerializeKey(FKey.S | FKey.Control | FKey.Shift));
	}
}
