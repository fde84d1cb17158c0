/// <summary>
/// How a beam's shape is built (Beam's constructor in Beam.cs picks the shape by it).
/// </summary>
public enum SupportLink
{
    None,
    Flange3,
    Flange4,
    Flange5,
    Flange6,
    Lattice_Sphere,
    Lattice_Cone,
    Lattice_Cylinder,
    Lattice_TriangularPrism,
    Rod,
    Sprue,
    SprueRing,
    Linked,
    Connected,
    End
}
