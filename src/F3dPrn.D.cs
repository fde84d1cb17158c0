/*
 * Writes print profile settings, machine size, the names of visible parts and a printing time to a
 * stream as "Key = value" text lines.
 */
using MiteZa.objects;
using SkiaSharp;
using System.IO;
using System.Linq;

internal sealed class PrintProfileWriter
{
	public void WriteProfile(Stream outS, MiteZa.fsettings.PrintProfile cpf, MiteZa.fsettings.Machine mac)
	{
		using StreamWriter streamWriter = new StreamWriter(outS);
		// LayerThickness is divided by 1000 and shown with six decimals, e.g. 50 becomes 0.050000;
		// no culture is passed, so separators follow the current culture.
		streamWriter.WriteLine("LayerThickness = " + (cpf.LayerThickness / 1000.0).ToString("F6"));
		streamWriter.WriteLine("ExposureNrOfBottomLayers = " + cpf.ExposureNrOfBottomLayers);
		streamWriter.WriteLine("ExposureTimeBottom = " + cpf.ExposureTimeBottom);
		streamWriter.WriteLine("ExposureTime = " + cpf.ExposureTime);
		streamWriter.WriteLine("ZLiftDistance = " + cpf.ZLiftDistance.ToString("F3"));
		streamWriter.WriteLine("ZLiftSpeed = " + cpf.ZLiftSpeed.ToString("F3"));
		streamWriter.WriteLine("ZLiftSpeedRetract = " + cpf.ZLiftSpeedRetract.ToString("F3"));
		streamWriter.WriteLine("CustomSetting1 = " + cpf.CustomSetting1.ToString("F3"));
		streamWriter.WriteLine("CustomSetting2 = " + cpf.CustomSetting2.ToString("F3"));
		streamWriter.WriteLine("CustomSetting3 = " + cpf.CustomSetting3.ToString("F3"));
		streamWriter.WriteLine("CustomSetting4 = " + cpf.CustomSetting4.ToString("F3"));
		streamWriter.WriteLine("CustomSetting5 = " + cpf.CustomSetting5.ToString("F3"));
		// XYCompensation is read from the workspace's profile, not from cpf.
		streamWriter.WriteLine("XYCompensation = " + Workspace.GetPrintProfile().XYCompensation.ToString("F6"));
		streamWriter.WriteLine("Version = " + Workspace.VersionText);
		streamWriter.WriteLine("MachineXYZ = " + mac.SizeX.ToString("F3") + ";" + mac.SizeY.ToString("F3") + ";" + mac.SizeZ.ToString("F3"));
		string text = string.Empty;
		// Only Normal or Selected parts are listed; each GetObjectName() gets a trailing ";", so two parts
		// give "a;b;" and none gives an empty value.
		foreach (StlModel item in Workspace.Parts.Where((StlModel model) => model.GetPartState() == PartState.Normal || model.GetPartState() == PartState.Selected).ToList())
		{
			text = text + item.GetObjectName() + ";";
		}
		streamWriter.WriteLine("ObjectList = " + text);
		Workspace.ComputeTotals();
		// opt() is read only after ComputeTotals and scaled the same way as layer thickness, e.g.
		// 4500 gives 4.500000.
		streamWriter.WriteLine("PrintingTime = " + (Workspace.opt() / 1000f).ToString("F6"));
	}
}
