using MiteZa.fsettings;
using MiteZa.io;

namespace MiteZa.objects
{
    /// <summary>
    /// Settings of one kind of support or sprue part (the fields its builder reads), kept in the
    /// support profile or the application settings; written to projects like its siblings.
    /// </summary>
    [System.Serializable]
    [ModelTypeAttribute(FTypes.FSupportLatticeSplitSettings)]
    public sealed class FSupportLatticeSplitSettings : FAttachedObjectSettings, IPropertyHost
    {
        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "DiameterTop")]
        public float DiameterTop = 1f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "Diameter")]
        public float Diameter = 1f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "DiameterScaleFactor")]
        public float DiameterScaleFactor = 1.5f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "MainPoleDistance")]
        public float MainPoleDistance = 5f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "Density")]
        public float Density = 2f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "TopJointThicknessMultiplier")]
        public float TopJointThicknessMultiplier = 1.4f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "TopBeamLength")]
        public float TopBeamLength = 4f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "FootHeight")]
        public float FootHeight = 1f;

        public bool UseAbsoluteFootDiameters = false;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "DiameterFootTop")]
        public float DiameterFootTop = 4f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "DiameterFootBottom")]
        public float DiameterFootBottom = 3f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "TipContactDepth")]
        public float TipContactDepth = 0.1f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "TipBeamDiameter")]
        public float TipBeamDiameter = 0.7f;

        public FSupportGeometryType Type = FSupportGeometryType.Cylinder;

        public short PropertyCount => 14;

        public void Attach(ISettingSetter stream)
        {
            if (!SerializationHelper.ExportProject)
            {
                base.Attach(stream);
            }
            SerializationHelper.WritePropertyCount(stream, PropertyCount);
            stream.Write(DiameterTop);
            stream.Write(Diameter);
            stream.Write(DiameterScaleFactor);
            stream.Write(MainPoleDistance);
            stream.Write(Density);
            stream.Write(TopJointThicknessMultiplier);
            stream.Write(TopBeamLength);
            stream.Write(FootHeight);
            stream.Write(UseAbsoluteFootDiameters);
            stream.Write(DiameterFootTop);
            stream.Write(DiameterFootBottom);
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
            DiameterScaleFactor = stream.ReadFloat();
            MainPoleDistance = stream.ReadFloat();
            Density = stream.ReadFloat();
            TopJointThicknessMultiplier = stream.ReadFloat();
            TopBeamLength = stream.ReadFloat();
            FootHeight = stream.ReadFloat();
            UseAbsoluteFootDiameters = stream.ReadBool();
            DiameterFootTop = stream.ReadFloat();
            DiameterFootBottom = stream.ReadFloat();
            TipContactDepth = stream.ReadFloat();
            TipBeamDiameter = stream.ReadFloat();
            Type = stream.ReadSupportGeometryType();
        }

        public override FAttachedObjectSettings CreateInstance() => (FSupportLatticeSplitSettings)MemberwiseClone();
    }
}
