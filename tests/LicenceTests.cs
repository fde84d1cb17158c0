using System;
using MiteZa;
using Xunit;

public class LicenceTests
{
	[Fact]
	public void LicenceCheckAtStartStopsInTheWithheldStore()
	{
		Assert.Throws<NotSupportedException>(() => new LicenseManager(WhiteLabel.ValviVo, true));
	}
}
