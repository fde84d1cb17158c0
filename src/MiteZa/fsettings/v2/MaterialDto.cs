using System;

namespace MiteZa.fsettings.v2
{
    /// <summary>
    /// One resin of the material catalog, as the catalog request returns it; the light-mask
    /// calibration lists it as "Producer - Name" and keeps MaterialId.
    /// </summary>
    public sealed class MaterialDto
    {
        public Guid MaterialId { get; set; }

        public string Producer { get; set; }

        public string Name { get; set; }
    }
}
