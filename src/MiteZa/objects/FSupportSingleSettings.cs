using MiteZa.fsettings;
using MiteZa.io;

namespace MiteZa.objects
{
    /// <summary>
    /// Settings of one kind of support or sprue part (the fields its builder reads), kept in the
    /// support profile or the application settings; written to projects like its siblings.
    /// </summary>
    [System.Serializable]
    [ModelTypeAttribute(FTypes.FSupportSingleSettings)]
    public sealed class FSupportSingleSettings : FAttachedObjectSettings, IPropertyHost
    {
        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "DiameterTop")]
        public float DiameterTop = 1f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "DiameterMiddle")]
        public float DiameterMiddle = 1f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "DiameterBottom")]
        public float DiameterBottom = 1.2f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "FootHeight")]
        public float FootHeight = 1f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "DiameterFootTop")]
        public float DiameterFootTop = 4f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "DiameterFootBottom")]
        public float DiameterFootBottom = 3f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "TopBeamLength")]
        public float TopBeamLength = 4f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "TipContactDepth")]
        public float TipContactDepth = 0.1f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "TipBeamDiameter")]
        public float TipBeamDiameter = 0.7f;

        public bool UseCustomAngle = false;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "CustomAngle")]
        public float CustomAngle = 45f;

        public FSupportGeometryType Type = FSupportGeometryType.Cylinder;

        public short PropertyCount => 12;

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
            stream.Write(FootHeight);
            stream.Write(DiameterFootTop);
            stream.Write(DiameterFootBottom);
            stream.Write(TopBeamLength);
            stream.Write(TipContactDepth);
            stream.Write(TipBeamDiameter);
            stream.Write(UseCustomAngle);
            stream.Write(CustomAngle);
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
            FootHeight = stream.ReadFloat();
            DiameterFootTop = stream.ReadFloat();
            DiameterFootBottom = stream.ReadFloat();
            TopBeamLength = stream.ReadFloat();
            TipContactDepth = stream.ReadFloat();
            TipBeamDiameter = stream.ReadFloat();
            UseCustomAngle = stream.ReadBool();
            CustomAngle = stream.ReadFloat();
            Type = stream.ReadSupportGeometryType();
        }

        public override FAttachedObjectSettings CreateInstance() => (FSupportSingleSettings)MemberwiseClone();
    }
}
