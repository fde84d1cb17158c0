using MiteZa.fsettings;
using MiteZa.io;

namespace MiteZa.objects
{
    /// <summary>
    /// Settings of one kind of support or sprue part (the fields its builder reads), kept in the
    /// support profile or the application settings; written to projects like its siblings.
    /// </summary>
    [System.Serializable]
    [ModelTypeAttribute(FTypes.FSupportTreeSettings)]
    public sealed class FSupportTreeSettings : FAttachedObjectSettings, IPropertyHost
    {
        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "DiameterObject")]
        public float DiameterObject = 1f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "DiameterJunction")]
        public float DiameterJunction = 1f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "DiameterJunction2")]
        public float DiameterJunction2 = 1.5f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "DiameterBottom")]
        public float DiameterBottom = 2f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "DistanceObject")]
        public float DistanceObject = 7.2f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "DistanceJunction")]
        public float DistanceJunction = 5.4f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "FootHeight")]
        public float FootHeight = 1f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "DiameterFootTop")]
        public float DiameterFootTop = 4f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "DiameterFootBottom")]
        public float DiameterFootBottom = 3f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "TipContactDepth")]
        public float TipContactDepth = 0.1f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "TipBeamDiameter")]
        public float TipBeamDiameter = 0.7f;

        public FSupportGeometryType Type = FSupportGeometryType.Cylinder;

        public short PropertyCount => 12;

        public void Attach(ISettingSetter stream)
        {
            if (!SerializationHelper.ExportProject)
            {
                base.Attach(stream);
            }
            SerializationHelper.WritePropertyCount(stream, PropertyCount);
            stream.Write(DiameterObject);
            stream.Write(DiameterJunction);
            stream.Write(DiameterJunction2);
            stream.Write(DiameterBottom);
            stream.Write(DistanceObject);
            stream.Write(DistanceJunction);
            stream.Write(FootHeight);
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
            DiameterObject = stream.ReadFloat();
            DiameterJunction = stream.ReadFloat();
            DiameterJunction2 = stream.ReadFloat();
            DiameterBottom = stream.ReadFloat();
            DistanceObject = stream.ReadFloat();
            DistanceJunction = stream.ReadFloat();
            FootHeight = stream.ReadFloat();
            DiameterFootTop = stream.ReadFloat();
            DiameterFootBottom = stream.ReadFloat();
            TipContactDepth = stream.ReadFloat();
            TipBeamDiameter = stream.ReadFloat();
            Type = stream.ReadSupportGeometryType();
        }

        public override FAttachedObjectSettings CreateInstance() => (FSupportTreeSettings)MemberwiseClone();
    }
}
