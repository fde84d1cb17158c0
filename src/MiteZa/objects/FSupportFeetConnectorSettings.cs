using MiteZa.fsettings;
using MiteZa.io;

namespace MiteZa.objects
{
    /// <summary>
    /// Settings of one kind of support or sprue part (the fields its builder reads), kept in the
    /// support profile or the application settings; written to projects like its siblings.
    /// </summary>
    [System.Serializable]
    [ModelTypeAttribute(FTypes.FSupportFeetConnectorSettings)]
    public sealed class FSupportFeetConnectorSettings : FAttachedObjectSettings, IPropertyHost
    {
        public FeetConnectorType Type = FeetConnectorType.Triangulation;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "Height")]
        public float Height = 1f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "Width")]
        public float Width = 1f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "Taper")]
        public float Taper = 0f;

        public short PropertyCount => 4;

        public void Attach(ISettingSetter stream)
        {
            if (!SerializationHelper.ExportProject)
            {
                base.Attach(stream);
            }
            SerializationHelper.WritePropertyCount(stream, PropertyCount);
            stream.Write((int)Type);
            stream.Write(Height);
            stream.Write(Width);
            stream.Write(Taper);
        }

        public void Detach(ISettingsReader stream)
        {
            if (!SerializationHelper.ExportProject)
            {
                base.Detach(stream);
            }
            SerializationHelper.ReadPropertyCount(stream);
            Type = (FeetConnectorType)stream.ReadInt();
            Height = stream.ReadFloat();
            Width = stream.ReadFloat();
            Taper = stream.ReadFloat();
        }

        public override FAttachedObjectSettings CreateInstance() => (FSupportFeetConnectorSettings)MemberwiseClone();
    }
}
