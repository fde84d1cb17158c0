using MiteZa.fsettings;
using MiteZa.io;

namespace MiteZa.objects
{
    /// <summary>
    /// Settings of one kind of support or sprue part (the fields its builder reads), kept in the
    /// support profile or the application settings; written to projects like its siblings.
    /// </summary>
    [System.Serializable]
    [ModelTypeAttribute(FTypes.FSprueMulti2Settings)]
    public sealed class FSprueMulti2Settings : FAttachedObjectSettings, IPropertyHost
    {
        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "DiameterObject")]
        public float DiameterObject = 1f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "DiameterMiddle")]
        public float DiameterMiddle = 3f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "DiameterJunction")]
        public float DiameterJunction = 2.5f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "DiameterJunction2")]
        public float DiameterJunction2 = 2.5f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "DiameterEnd")]
        public float DiameterEnd = 2.5f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "DistanceJunction")]
        public float DistanceJunction = 5f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "DistanceJunction2")]
        public float DistanceJunction2 = 5f;

        [FRangeAttribute(Min = 0f, Max = 100f, Delta = 0.1f, Editable = true, Name = "Length")]
        public float Length = 10f;

        public short PropertyCount => 8;

        public void Attach(ISettingSetter stream)
        {
            if (!SerializationHelper.ExportProject)
            {
                base.Attach(stream);
            }
            SerializationHelper.WritePropertyCount(stream, PropertyCount);
            stream.Write(DiameterObject);
            stream.Write(DiameterMiddle);
            stream.Write(DiameterJunction);
            stream.Write(DiameterJunction2);
            stream.Write(DiameterEnd);
            stream.Write(DistanceJunction);
            stream.Write(DistanceJunction2);
            stream.Write(Length);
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
            DiameterJunction = stream.ReadFloat();
            DiameterJunction2 = stream.ReadFloat();
            DiameterEnd = stream.ReadFloat();
            DistanceJunction = stream.ReadFloat();
            DistanceJunction2 = stream.ReadFloat();
            Length = stream.ReadFloat();
        }

        public override FAttachedObjectSettings CreateInstance() => (FSprueMulti2Settings)MemberwiseClone();
    }
}
