using System;
using MiteZa.fsettings;

/// <summary>
/// Base of the slice outputs that write vector files (SVG, SLC, G-code) from the layers' contours
/// instead of raster images. SliceService never exports these directly, and the raster members of
/// Annotation are not supported here.
/// </summary>
internal abstract class ExportJobBase : Annotation
{
    public ExportJobBase(Machine machine, string filePath) : base(machine, filePath)
    {
    }

    public ExportJobBase(string filePath) : base(filePath)
    {
    }

    public override void WriteHeader(uint value)
    {
        throw new NotSupportedException();
    }

    public override bool IsEmptyLayer(uint layerIndex)
    {
        throw new NotSupportedException();
    }

    public override void EncodeLayerImage(uint layerIndex, Vector2 position)
    {
        throw new NotSupportedException();
    }

    public override void Finish()
    {
        throw new NotSupportedException();
    }

    public override void PrepareLayer(int layerIndex)
    {
        throw new NotSupportedException();
    }

    public override SliceInfo CreateEncoder()
    {
        throw new NotSupportedException();
    }

    public override void Initialize()
    {
        throw new NotSupportedException();
    }
}
