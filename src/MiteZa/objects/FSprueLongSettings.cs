using MiteZa.fsettings;
using MiteZa.io;

namespace MiteZa.objects
{
    /// <summary>
    /// Settings of one kind of support or sprue part (the fields its builder reads), kept in the
    /// support profile or the application settings; written to projects like its siblings.
    /// </summary>
    [System.Serializable]
    [ModelTypeAttribute(FTypes.FSprueLongSettings)]
    public sealed class FSprueLongSettings : FAttachedObjectSettings, IPropertyHost
    {
        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "DiameterObject")]
        public float DiameterObject = 1f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "DiameterMiddle")]
        public float DiameterMiddle = 3f;

        public short PropertyCount => 2;

        public void Attach(ISettingSetter stream)
        {
            if (!SerializationHelper.ExportProject)
            {
                base.Attach(stream);
            }
            SerializationHelper.WritePropertyCount(stream, PropertyCount);
            stream.Write(DiameterObject);
            stream.Write(DiameterMiddle);
        }

        public void Detach(ISettingsReader stream)
        {
            if (!SerializationHelper.ExportProject)
            {
                base.Detach(stream);
            }
            SerializationHelper.ReadPropertyCount(stream);
            DiameterObject = stream.ReadFloat();
            DiameterMiddle = stream.ReadFloat();
        }

        public override FAttachedObjectSettings CreateInstance() => (FSprueLongSettings)MemberwiseClone();
    }
}
