using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using MiteZa.fsettings;
using Xunit;

public class SettingsTests
{
	// Machines page, export and import: Machine.Export writes the .xml, and the import reads it as
	// MachineListPresenter.OnImport does, then gives the machine and its profiles a new id.
	[Fact]
	public void ExportedMachineIsImportedWithItsProfilesUnderANewId()
	{
		Machine machine = new Machine(MachineType.DLP, "Test printer");
		machine.CreateDefaultVariations();
		machine.printprofiles[0].PName = "Fine";
		machine.printprofiles[0].LayerThickness = 0.025f;
		machine.supportprofiles[0].SupportTreeSetting.DiameterObject = 0.7f;
		string file = Path.GetTempFileName();
		machine.Export(file);
		Machine imported;
		using (FileStream stream = new FileStream(file, FileMode.Open))
		{
			imported = (Machine)new XmlSerializer(typeof(Machine)).Deserialize(stream);
		}
		File.Delete(file);
		Assert.Equal(machine.Id, imported.Id);
		imported.ResetId();
		Assert.NotEqual(machine.Id, imported.Id);
		Assert.Equal(0.025f, imported.printprofiles.Single(p => p.PName == "Fine").LayerThickness);
		Assert.Equal(imported.Id, imported.printprofiles[0].PMachineId);
		Assert.Equal(0.7f, imported.supportprofiles[0].SupportTreeSetting.DiameterObject);
	}

	// A support profile's copy must not share its settings blocks with the original.
	[Fact]
	public void CopiedSupportProfileHasItsOwnSettings()
	{
		SupportProfile profile = new SupportProfile(Guid.NewGuid());
		SupportProfile copy = profile.CloneWithName(Guid.NewGuid(), " (2)");
		copy.SupportSingleSetting.DiameterTop = 2.5f;
		Assert.NotEqual(2.5f, profile.SupportSingleSetting.DiameterTop);
		Assert.Equal(profile.SName + " (2)", copy.SName);
	}
}
