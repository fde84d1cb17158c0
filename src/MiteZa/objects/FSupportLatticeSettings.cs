using MiteZa.fsettings;
using MiteZa.io;

namespace MiteZa.objects
{
    /// <summary>
    /// Settings of one kind of support or sprue part (the fields its builder reads), kept in the
    /// support profile or the application settings; written to projects like its siblings.
    /// </summary>
    [System.Serializable]
    [ModelTypeAttribute(FTypes.FSupportLatticeSettings)]
    public sealed class FSupportLatticeSettings : FAttachedObjectSettings, IPropertyHost
    {
        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "DiameterTop")]
        public float DiameterTop = 1f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "Diameter")]
        public float Diameter = 1f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "FootHeight")]
        public float FootHeight = 1f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "DiameterFootTop")]
        public float DiameterFootTop = 4f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "DiameterFootBottom")]
        public float DiameterFootBottom = 3f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "GridSizeX")]
        public float GridSizeX = 3.6f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "GridSizeY")]
        public float GridSizeY = 3.6f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "GridSizeZ")]
        public float GridSizeZ = 3.6f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "TipContactDepth")]
        public float TipContactDepth = 0.1f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "TipBeamDiameter")]
        public float TipBeamDiameter = 0.7f;

        public FSupportGeometryType Type = FSupportGeometryType.Cylinder;

        public short PropertyCount => 11;

        public void Attach(ISettingSetter stream)
        {
            if (!SerializationHelper.ExportProject)
            {
                base.Attach(stream);
            }
            SerializationHelper.WritePropertyCount(stream, PropertyCount);
            stream.Write(DiameterTop);
            stream.Write(Diameter);
            stream.Write(FootHeight);
            stream.Write(DiameterFootTop);
            stream.Write(DiameterFootBottom);
            stream.Write(GridSizeX);
            stream.Write(GridSizeY);
            stream.Write(GridSizeZ);
            stream.Write(TipContactDepth);
            stream.Write(TipBeamDiameter);
            stream.Write(Type);
        }

        public void Detach(ISettingsReader stream)
        {
            if (!SerializationHelper.ExportProject)
            {
                base.Detach(stream);
            }
            SerializationHelper.ReadPropertyCount(stream);
            DiameterTop = stream.ReadFloat();
            Diameter = stream.ReadFloat();
            FootHeight = stream.ReadFloat();
            DiameterFootTop = stream.ReadFloat();
            DiameterFootBottom = stream.ReadFloat();
            GridSizeX = stream.ReadFloat();
            GridSizeY = stream.ReadFloat();
            GridSizeZ = stream.ReadFloat();
            TipContactDepth = stream.ReadFloat();
            TipBeamDiameter = stream.ReadFloat();
            Type = stream.ReadSupportGeometryType();
        }

        public override FAttachedObjectSettings CreateInstance() => (FSupportLatticeSettings)MemberwiseClone();
    }
}
