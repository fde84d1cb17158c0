/*
 * Writes a plain-text summary of a slice job to the caller's stream. It records the slice count,
 * the pixel density and pixel pitch derived from the machine's resolution and build size, and the
 * layer thickness. It then writes the machine dimensions, the current Windows account name and the
 * profile name, followed by the preview image size, one line per slice with its white pixel count,
 * and the grand total. Section labels and number formats come from StringTable.
 */
using MiteZa.fsettings;
using MiteZa.slicer;
using System;
using System.IO;
using System.Linq;

internal sealed class MachineExporter
{
    public void WriteExport(Stream Stream_output, PrintProfile Print_Profile, Machine Machine_printer, SliceJob Slice_Result)
    {
        float pixelsPerMmX = (float)Machine_printer.PixelsX / Machine_printer.SizeX;
        float pixelsPerMmY = (float)Machine_printer.PixelsY / Machine_printer.SizeY;
        float pixelSizeX = 1f / pixelsPerMmX;
        float pixelSizeY = 1f / pixelsPerMmY;
        // The profile value is scaled down by 1000, so a thickness of 50 is written as 0.05.
        double layerThickness = Print_Profile.LayerThickness / 1000d;
        string unitText = StringTable.lkx(-1394798044);

        // Disposing the StreamWriter at the end of this block also closes the stream that was
        // passed in, so the caller cannot write to it afterwards.
        using (StreamWriter Output_Writer = new StreamWriter(Stream_output))
        {
            Output_Writer.WriteLine(StringTable.lkx(-1394797933));
            Output_Writer.WriteLine(StringTable.lkx(-1394797949));
            Output_Writer.WriteLine(String.Empty);

            Output_Writer.WriteLine(StringTable.lkx(-1394797953));
            Output_Writer.WriteLine(StringTable.lkx(-1394797971) + Slice_Result.AmountOfSlices);

            Output_Writer.WriteLine(String.Empty);

            Output_Writer.WriteLine(StringTable.lkx(-1394797991));
            Output_Writer.WriteLine(StringTable.lkx(-1394798060) + pixelsPerMmX.ToString(StringTable.lkx(-1394823175)));
            Output_Writer.WriteLine(StringTable.lkx(-1394797581) + pixelsPerMmY.ToString(StringTable.lkx(-1394823175)));
            // The pitch lines reuse the same X and Y labels as the density lines. Only the format
            // string differs.
            Output_Writer.WriteLine(StringTable.lkx(-1394798060) + pixelSizeX.ToString(StringTable.lkx(-1394797614)));
            Output_Writer.WriteLine(StringTable.lkx(-1394797581) + pixelSizeY.ToString(StringTable.lkx(-1394797614)));

            Output_Writer.WriteLine(StringTable.lkx(-1394797607) + Machine_printer.PixelsX);
            Output_Writer.WriteLine(StringTable.lkx(-1394797640) + Machine_printer.PixelsY);
            Output_Writer.WriteLine(StringTable.lkx(-1394797689) + layerThickness.ToString(StringTable.lkx(-1394797614)));
            Output_Writer.WriteLine(StringTable.lkx(-1394797722) + unitText);
            Output_Writer.WriteLine(String.Empty);

            Output_Writer.WriteLine(StringTable.lkx(-1394797755));
            Output_Writer.WriteLine(StringTable.lkx(-1394797785) + Machine_printer.SizeX.ToString(StringTable.lkx(-1394829374)));
            Output_Writer.WriteLine(StringTable.lkx(-1394797818) + Machine_printer.SizeY.ToString(StringTable.lkx(-1394829374)));
            Output_Writer.WriteLine(StringTable.lkx(-1394798363) + Machine_printer.SizeZ.ToString(StringTable.lkx(-1394829374)));
            Output_Writer.WriteLine(StringTable.lkx(-1394798396));
            // WindowsIdentity.GetCurrent can throw, for example on platforms other than Windows.
            // The catch writes a fixed fallback line so the rest of the export still completes.
            try
            {
                Output_Writer.WriteLine(StringTable.lkx(-1394798419) + System.Security.Principal.WindowsIdentity.GetCurrent().Name);
            }
            catch (Exception)
            {
                Output_Writer.WriteLine(StringTable.lkx(-1394798452));
            }
            Output_Writer.WriteLine(StringTable.lkx(-1394798507) + Print_Profile.PName);
            Output_Writer.WriteLine(String.Empty);

            Output_Writer.WriteLine(StringTable.lkx(-1394798540));
            Output_Writer.WriteLine(StringTable.lkx(-1394798556));

            // Only the first export file of type PreviewPng sets the preview size. Without one,
            // two fixed lines are written, so the section keeps the same number of lines.
            MachineExportFile thumb = Machine_printer.exportfiles.FirstOrDefault(a => a.FTypeId == (MachineExportFileType.PreviewPng));
            if (thumb != null)
            {
                Output_Writer.WriteLine(StringTable.lkx(-1394798587) + thumb.FPreviewWidth);
                Output_Writer.WriteLine(StringTable.lkx(-1394798081) + thumb.FPreviewHeight);
            }
            else
            {
                Output_Writer.WriteLine(StringTable.lkx(-1394798103));
                Output_Writer.WriteLine(StringTable.lkx(-1394798129));
            }
            Output_Writer.WriteLine(String.Empty);

            Output_Writer.WriteLine(String.Empty);

            Output_Writer.WriteLine(StringTable.lkx(-1394798171));
            // Slices are written in the job's order, each as filename, separator and white pixel
            // count.
            foreach (Slice slice in Slice_Result.Slices)
            {
                Output_Writer.WriteLine(slice.filename + StringTable.lkx(-1394798189) + slice.white_pixel_count);
            }
            Output_Writer.WriteLine(String.Empty);

            Output_Writer.WriteLine(StringTable.lkx(-1394798183));
            // The total is summed over the same slices, so an empty job writes 0.
            Output_Writer.WriteLine(StringTable.lkx(-1394798212) + Slice_Result.Slices.Sum(a => a.white_pixel_count));
        }
    }
}
