using MiteZa.fsettings;
using MiteZa.io;

namespace MiteZa.objects
{
    /// <summary>
    /// Settings of one kind of support or sprue part (the fields its builder reads), kept in the
    /// support profile or the application settings; written to projects like its siblings.
    /// </summary>
    [System.Serializable]
    [ModelTypeAttribute(FTypes.FSprueMultiSettings)]
    public sealed class FSprueMultiSettings : FAttachedObjectSettings, IPropertyHost
    {
        public short PropertyCount => 0;

        public void Attach(ISettingSetter stream)
        {
            if (!SerializationHelper.ExportProject)
            {
                base.Attach(stream);
            }
            SerializationHelper.WritePropertyCount(stream, PropertyCount);

        }

        public void Detach(ISettingsReader stream)
        {
            if (!SerializationHelper.ExportProject)
            {
                base.Detach(stream);
            }
            SerializationHelper.ReadPropertyCount(stream);

        }

        public override FAttachedObjectSettings CreateInstance() => (FSprueMultiSettings)MemberwiseClone();
    }
}
