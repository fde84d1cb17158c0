using MiteZa.fsettings;
using MiteZa.io;

namespace MiteZa.objects
{
    /// <summary>
    /// Settings of one kind of support or sprue part (the fields its builder reads), kept in the
    /// support profile or the application settings; written to projects like its siblings.
    /// </summary>
    [System.Serializable]
    [ModelTypeAttribute(FTypes.FSupportScaffoldingSettings)]
    public sealed class FSupportScaffoldingSettings : FAttachedObjectSettings, IPropertyHost
    {
        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "Diameter")]
        public float Diameter = 1f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "GridSize")]
        public float GridSize = 5f;

        public short PropertyCount => 2;

        public void Attach(ISettingSetter stream)
        {
            if (!SerializationHelper.ExportProject)
            {
                base.Attach(stream);
            }
            SerializationHelper.WritePropertyCount(stream, PropertyCount);
            stream.Write(Diameter);
            stream.Write(GridSize);
        }

        public void Detach(ISettingsReader stream)
        {
            if (!SerializationHelper.ExportProject)
            {
                base.Detach(stream);
            }
            SerializationHelper.ReadPropertyCount(stream);
            Diameter = stream.ReadFloat();
            GridSize = stream.ReadFloat();
        }

        public override FAttachedObjectSettings CreateInstance() => (FSupportScaffoldingSettings)MemberwiseClone();
    }
}
