using MiteZa.fsettings;
using MiteZa.io;

namespace MiteZa.objects
{
    /// <summary>
    /// Settings of one kind of support or sprue part (the fields its builder reads), kept in the
    /// support profile or the application settings; written to projects like its siblings.
    /// </summary>
    [System.Serializable]
    [ModelTypeAttribute(FTypes.FSprueSingleSettings)]
    public sealed class FSprueSingleSettings : FAttachedObjectSettings, IPropertyHost
    {
        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "DiameterBegin")]
        public float DiameterBegin = 1f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "DiameterMiddle")]
        public float DiameterMiddle = 3f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "DiameterEnd")]
        public float DiameterEnd = 2.5f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "Length")]
        public float Length = 10f;

        public short PropertyCount => 4;

        public void Attach(ISettingSetter stream)
        {
            if (!SerializationHelper.ExportProject)
            {
                base.Attach(stream);
            }
            SerializationHelper.WritePropertyCount(stream, PropertyCount);
            stream.Write(DiameterBegin);
            stream.Write(DiameterMiddle);
            stream.Write(DiameterEnd);
            stream.Write(Length);
        }

        public void Detach(ISettingsReader stream)
        {
            if (!SerializationHelper.ExportProject)
            {
                base.Detach(stream);
            }
            SerializationHelper.ReadPropertyCount(stream);
            DiameterBegin = stream.ReadFloat();
            DiameterMiddle = stream.ReadFloat();
            DiameterEnd = stream.ReadFloat();
            Length = stream.ReadFloat();
        }

        public override FAttachedObjectSettings CreateInstance() => (FSprueSingleSettings)MemberwiseClone();
    }
}
