using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Xml.Serialization;
using MiteZa.code;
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

	// Options dialog, general page: an edit stays on the page until the dialog saves it
	// (ExposureJob.IsSelected writes each setting's DefaultValueFactory), and a changed setting
	// that needs a restart is reported.
	[Fact]
	public void OptionsPageEditReachesTheSettingsOnlyWhenSaved()
	{
		FSettings settings = (FSettings)FormatterServices.GetUninitializedObject(typeof(FSettings));
		List<ModelMesh> groups = new List<ModelMesh> { ModelMesh.InterfaceLanguage };
		ListItemBase language = ListItemBase.GetAttributesFor(SettingTier.General, groups).Single();
		// The page's control for the setting (the page's labels stop at a hidden string).
		ComboBox combo = (ComboBox)typeof(OptionsPanel).GetMethod("CreateEditor", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, new object[] { language, settings });
		combo.SelectedItem = FCulture.en_GB;
		Assert.Equal(FCulture.de_DE, settings.fculture);
		Assert.True(language.HasChanged(settings));
		language.WriteValue(settings, language.DefaultValueFactory());
		Assert.Equal(FCulture.en_GB, settings.fculture);
	}
}
