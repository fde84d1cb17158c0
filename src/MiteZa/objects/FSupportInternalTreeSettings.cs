using MiteZa.fsettings;
using MiteZa.io;

namespace MiteZa.objects
{
    /// <summary>
    /// Settings of one kind of support or sprue part (the fields its builder reads), kept in the
    /// support profile or the application settings; written to projects like its siblings.
    /// </summary>
    [System.Serializable]
    [ModelTypeAttribute(FTypes.FSupportInternalTreeSettings)]
    public sealed class FSupportInternalTreeSettings : FAttachedObjectSettings, IPropertyHost
    {
        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "DiameterTop")]
        public float DiameterTop = 1f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "DiameterMiddle")]
        public float DiameterMiddle = 1f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "DiameterBottom")]
        public float DiameterBottom = 1.5f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "TipContactDepth")]
        public float TipContactDepth = 0.1f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "TipBeamDiameter")]
        public float TipBeamDiameter = 0.7f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "TipFootBeamDiameter")]
        public float TipFootBeamDiameter = 1.05f;

        public FSupportGeometryType Type = FSupportGeometryType.Cylinder;

        public short PropertyCount => 7;

        public void Attach(ISettingSetter stream)
        {
            if (!SerializationHelper.ExportProject)
            {
                base.Attach(stream);
            }
            SerializationHelper.WritePropertyCount(stream, PropertyCount);
            stream.Write(DiameterTop);
            stream.Write(DiameterMiddle);
            stream.Write(DiameterBottom);
            stream.Write(TipContactDepth);
            stream.Write(TipBeamDiameter);
            stream.Write(TipFootBeamDiameter);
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
            DiameterMiddle = stream.ReadFloat();
            DiameterBottom = stream.ReadFloat();
            TipContactDepth = stream.ReadFloat();
            TipBeamDiameter = stream.ReadFloat();
            TipFootBeamDiameter = stream.ReadFloat();
            Type = stream.ReadSupportGeometryType();
        }

        public override FAttachedObjectSettings CreateInstance() => (FSupportInternalTreeSettings)MemberwiseClone();
    }
}
