using MiteZa.fsettings;
using MiteZa.io;

namespace MiteZa.objects
{
    /// <summary>
    /// Settings of one kind of support or sprue part (the fields its builder reads), kept in the
    /// support profile or the application settings; written to projects like its siblings.
    /// </summary>
    [System.Serializable]
    [ModelTypeAttribute(FTypes.FSupportInternalPropSettings)]
    public sealed class FSupportInternalPropSettings : FAttachedObjectSettings, IPropertyHost
    {
        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "DiameterTop")]
        public float DiameterTop = 1f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "TipContactDepth")]
        public float TipContactDepth = 0.1f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "TipBeamDiameter")]
        public float TipBeamDiameter = 0.7f;

        public FSupportGeometryType Type = FSupportGeometryType.Cylinder;

        public short PropertyCount => 4;

        public void Attach(ISettingSetter stream)
        {
            if (!SerializationHelper.ExportProject)
            {
                base.Attach(stream);
            }
            SerializationHelper.WritePropertyCount(stream, PropertyCount);
            stream.Write(DiameterTop);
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
            TipContactDepth = stream.ReadFloat();
            TipBeamDiameter = stream.ReadFloat();
            Type = stream.ReadSupportGeometryType();
        }

        public override FAttachedObjectSettings CreateInstance() => (FSupportInternalPropSettings)MemberwiseClone();
    }
}
