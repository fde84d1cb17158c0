using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Xunit;

public class LicenceTests
{
	// The user at the licence prompt (the program's MessageDialogs builds its prompt with hidden
	// strings): types a name at the prompt, and is shown what the check reports.
	private sealed class User : RealProxy
	{
		public readonly List<string> Calls = new List<string>();

		public User() : base(typeof(IMessageLogger))
		{
		}

		public override IMessage Invoke(IMessage message)
		{
			IMethodCallMessage call = (IMethodCallMessage)message;
			Calls.Add(call.MethodName);
			return new ReturnMessage(call.MethodName == "Combine" ? "Someone" : null, null, 0, call.LogicalCallContext, call);
		}
	}

	// The options dialog's licence check (LicenseVerifier.IsLicenseValid), with the licence flag
	// the start sets from the licensing switch: it asks for the licence's name, which matches
	// nothing outside the withheld store, so it refuses and reports it.
	[Fact]
	public void LicenceCheckRefuses()
	{
		User user = new User();
		bool licensed = RenderDefaults.GetIsLicensed();
		AppHost.SetTheme((IMessageLogger)user.GetTransparentProxy());
		RenderDefaults.SetIsLicensed(RenderDefaults.GetIsEnabled());
		try
		{
			Assert.False(LicenseVerifier.IsLicenseValid());
			Assert.Equal(new[] { "Combine", "Delete" }, user.Calls);
		}
		finally
		{
			RenderDefaults.SetIsLicensed(licensed);
			AppHost.SetTheme(null);
		}
	}
}
