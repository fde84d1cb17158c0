using MiteZa.fsettings;
using MiteZa.io;

namespace MiteZa.objects
{
    /// <summary>
    /// Settings of one kind of support or sprue part (the fields its builder reads), kept in the
    /// support profile or the application settings; written to projects like its siblings.
    /// </summary>
    [System.Serializable]
    [ModelTypeAttribute(FTypes.FSupportBasePlateSetting)]
    public sealed class FSupportBasePlateSetting : FAttachedObjectSettings, IPropertyHost
    {
        public BasePlateType Type = BasePlateType.Contour_Beta;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "Height")]
        public float Height = 2f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "Offset")]
        public float Offset = 1f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "ExtraOffset")]
        public float ExtraOffset = 0f;

        public bool Hollow = true;

        public bool AddHoles = true;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "HoleDiameter")]
        public float HoleDiameter = 3f;

        public bool AddText = true;

        public short PropertyCount => 8;

        public void Attach(ISettingSetter stream)
        {
            if (!SerializationHelper.ExportProject)
            {
                base.Attach(stream);
            }
            SerializationHelper.WritePropertyCount(stream, PropertyCount);
            stream.Write((int)Type);
            stream.Write(Height);
            stream.Write(Offset);
            stream.Write(ExtraOffset);
            stream.Write(Hollow);
            stream.Write(AddHoles);
            stream.Write(HoleDiameter);
            stream.Write(AddText);
        }

        public void Detach(ISettingsReader stream)
        {
            if (!SerializationHelper.ExportProject)
            {
                base.Detach(stream);
            }
            SerializationHelper.ReadPropertyCount(stream);
            Type = (BasePlateType)stream.ReadInt();
            Height = stream.ReadFloat();
            Offset = stream.ReadFloat();
            ExtraOffset = stream.ReadFloat();
            Hollow = stream.ReadBool();
            AddHoles = stream.ReadBool();
            HoleDiameter = stream.ReadFloat();
            AddText = stream.ReadBool();
        }

        public override FAttachedObjectSettings CreateInstance() => (FSupportBasePlateSetting)MemberwiseClone();
    }
}
