using MiteZa.fsettings;
using MiteZa.io;

namespace MiteZa.objects
{
    /// <summary>
    /// Settings of one kind of support or sprue part (the fields its builder reads), kept in the
    /// support profile or the application settings; written to projects like its siblings.
    /// </summary>
    [System.Serializable]
    [ModelTypeAttribute(FTypes.FSprueRingSettings)]
    public sealed class FSprueRingSettings : FAttachedObjectSettings, IPropertyHost
    {
        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "DiameterObject")]
        public float DiameterObject = 1f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "DiameterEnd")]
        public float DiameterEnd = 2.5f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "Height")]
        public float Height = 3f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "RingInnerDiameter")]
        public float RingInnerDiameter = 8f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "RingOuterDiameter")]
        public float RingOuterDiameter = 10f;

        public short PropertyCount => 5;

        public void Attach(ISettingSetter stream)
        {
            if (!SerializationHelper.ExportProject)
            {
                base.Attach(stream);
            }
            SerializationHelper.WritePropertyCount(stream, PropertyCount);
            stream.Write(DiameterObject);
            stream.Write(DiameterEnd);
            stream.Write(Height);
            stream.Write(RingInnerDiameter);
            stream.Write(RingOuterDiameter);
        }

        public void Detach(ISettingsReader stream)
        {
            if (!SerializationHelper.ExportProject)
            {
                base.Detach(stream);
            }
            SerializationHelper.ReadPropertyCount(stream);
            DiameterObject = stream.ReadFloat();
            DiameterEnd = stream.ReadFloat();
            Height = stream.ReadFloat();
            RingInnerDiameter = stream.ReadFloat();
            RingOuterDiameter = stream.ReadFloat();
        }

        public override FAttachedObjectSettings CreateInstance() => (FSprueRingSettings)MemberwiseClone();
    }
}
