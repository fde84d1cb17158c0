using MiteZa.fsettings;
using MiteZa.io;

namespace MiteZa.objects
{
    /// <summary>
    /// Settings of one kind of support or sprue part (the fields its builder reads), kept in the
    /// support profile or the application settings; written to projects like its siblings.
    /// </summary>
    [System.Serializable]
    [ModelTypeAttribute(FTypes.FSupportBaseConnectorSettings)]
    public sealed class FSupportBaseConnectorSettings : FAttachedObjectSettings, IPropertyHost
    {
        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "Height")]
        public float Height = 2f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "Width")]
        public float Width = 4f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "Offset")]
        public float Offset = 1f;

        public bool Hollow = true;

        public short PropertyCount => 4;

        public void Attach(ISettingSetter stream)
        {
            if (!SerializationHelper.ExportProject)
            {
                base.Attach(stream);
            }
            SerializationHelper.WritePropertyCount(stream, PropertyCount);
            stream.Write(Height);
            stream.Write(Width);
            stream.Write(Offset);
            stream.Write(Hollow);
        }

        public void Detach(ISettingsReader stream)
        {
            if (!SerializationHelper.ExportProject)
            {
                base.Detach(stream);
            }
            SerializationHelper.ReadPropertyCount(stream);
            Height = stream.ReadFloat();
            Width = stream.ReadFloat();
            Offset = stream.ReadFloat();
            Hollow = stream.ReadBool();
        }

        public override FAttachedObjectSettings CreateInstance() => (FSupportBaseConnectorSettings)MemberwiseClone();
    }
}
