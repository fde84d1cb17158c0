/*
 * Describes a mate as an id, a kind and a 4×4 transform, and supplies static builders for the
 * transforms mates use. The rotation, scaling and combined builders all place their core matrix
 * between a translation by -reference_object and one by reference_object. The CreateFixed,
 * CreateSlider and CreateRevolute factories build a mate of the matching kind. They reuse the
 * given id or make a new one when it is null, and Clone copies kind and transform under a new id.
 */
using SkiaSharp;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

internal sealed partial class Mate
{
    private Guid id;

    private Matrix4 transform;

    private MateKind kind;

    public Guid GetId()
    {
        return id;
    }

    public void SetId(Guid value)
    {
        id = value;
    }

    public Matrix4 GetTransform()
    {
        return transform;
    }

    public void SetTransform(Matrix4 value)
    {
        transform = value;
    }

    public MateKind GetKind()
    {
        return kind;
    }

    public void SetKind(MateKind value)
    {
        kind = value;
    }

    /// <summary>
    /// Only the first non-zero angle, checked in X, Y, Z order, is used; (30, 45, 0) rotates 30
    /// degrees about X and ignores Y. With all angles zero the rotation stays identity, and the two
    /// translations cancel to identity.
    /// </summary>
    public static Matrix4 AxisRotation(float anglex, float angley, float anglez, Vector33 reference_object)
    {
        Matrix4 toReference = Matrix4.CreateTranslation(reference_object);
        Matrix4 rotation = Matrix4.Identity;
        if (anglex != 0f)
        {
            rotation = Matrix4.CreateRotationX(anglex * MathHelper.DegreesToRadians);
        }
        else if (angley != 0f)
        {
            rotation = Matrix4.CreateRotationY(angley * MathHelper.DegreesToRadians);
        }
        else if (anglez != 0f)
        {
            rotation = Matrix4.CreateRotationZ(anglez * MathHelper.DegreesToRadians);
        }
        return Matrix4.CreateTranslation(-1f * reference_object) * rotation * toReference;
    }

    /// <summary>
    /// Builds the rotation that turns the direction of preVec3d into that of finVec3d, taking the
    /// cross product as axis and the arc cosine of the normalised dot product as angle.
    /// </summary>
    public static Matrix4 AxisRotation(Vector33 preVec3d, Vector33 finVec3d, Vector33 reference_object)
    {
        Matrix4 toReference = Matrix4.CreateTranslation(reference_object);
        Matrix4 rotation = Matrix4.Identity;
        preVec3d.Normalize();
        finVec3d.Normalize();
        Vector33 axis = Vector33.Cross(preVec3d, finVec3d);
        // A near-zero cross product means the vectors are parallel. The same direction returns
        // identity; opposite directions rotate about an axis perpendicular to preVec3d, and the
        // angle works out to the arc cosine of -1, which is pi.
        if (axis.Length() < 1E-05f)
        {
            if (Vector33.Dot(preVec3d, finVec3d) > 0f)
            {
                return Matrix4.Identity;
            }
            Vector33 v = ArrayUtil.Perpendicular(preVec3d);
            axis = Vector33.Cross(preVec3d, v).Normalized();
        }
        float angle = MathHelper.SafeAcos(Vector33.Dot(preVec3d, finVec3d) / (preVec3d.Length() * finVec3d.Length()));
        // A NaN angle returns identity so that no NaN reaches the matrix.
        if (float.IsNaN(angle))
        {
            return Matrix4.Identity;
        }
        rotation = Matrix4.CreateFromAxisAngle(axis, angle);
        return Matrix4.CreateTranslation(-1f * reference_object) * rotation * toReference;
    }
    /// <summary>
    /// Uses the same translation pair with a caller-given axis and angle; the angle goes straight
    /// to CreateFromAxisAngle with no degree conversion.
    /// </summary>
    public static Matrix4 AxisRotation(Vector33 axis, float angle, Vector33 reference_object)
    {
        Matrix4 toReference = Matrix4.CreateTranslation(reference_object);
        Matrix4 rotation = Matrix4.CreateFromAxisAngle(axis, angle);
        return Matrix4.CreateTranslation(-1f * reference_object) * rotation * toReference;
    }

    public static Matrix4 Translation(float x, float y, float z)
    {
        return Matrix4.CreateTranslation(x, y, z);
    }

    /// <summary>
    /// Mirror across the plane through vector1 with normal n = vector2: the upper block is I - 2nnᵀ
    /// and the translation is 2dn, where d = vector1·vector2. The components of vector2 are used as
    /// given, so the result is a true mirror only for a unit-length vector2. Rows are filled with
    /// the translation in the last row, and the matrix is then transposed.
    /// </summary>
    public static Matrix4 Reflection(Vector33 vector1, Vector33 vector2)
    {
        Matrix4 result = Matrix4.Empty;
        float distance = Vector33.Dot(vector1, vector2);
        float nx = vector2.X;
        float ny = vector2.Y;
        float nz = vector2.Z;
        result.SetRow0(new Vector44(1f - 2f * nx * nx, (0f - 2f) * ny * nx, (0f - 2f) * nz * nx, 0f));
        result.SetRow1(new Vector44((0f - 2f) * ny * nx, 1f - 2f * ny * ny, (0f - 2f) * nz * ny, 0f));
        result.SetRow2(new Vector44((0f - 2f) * nz * nx, (0f - 2f) * ny * nz, 1f - 2f * nz * nz, 0f));
        result.SetRow3(new Vector44(2f * nx * distance, 2f * ny * distance, 2f * nz * distance, 1f));
        result.Transpose();
        return result;
    }

    /// <summary>
    /// Scales by x, y and z inside the reference translation pair; a factor of 1 leaves that axis
    /// unchanged.
    /// </summary>
    public static Matrix4 Displacement(float x, float y, float z, Vector33 reference_object)
    {
        Matrix4 toReference = Matrix4.CreateTranslation(1f * reference_object);
        Matrix4 scale = Matrix4.CreateScale(x, y, z);
        return Matrix4.CreateTranslation(-1f * reference_object) * scale * toReference;
    }

    /// <summary>
    /// Scales along the direction of center by arcAngle. It combines a rotation taking center onto
    /// Z, a Z scale, and the reverse rotation, all built with reference_object.
    /// </summary>
    public static Matrix4 CombinedMotion(float arcAngle, Vector33 center, Vector33 reference_object)
    {
        Vector33 cross = Vector33.Cross(center, Vector33.UnitZ);
        // When center is parallel to Z or has zero length, the cross product vanishes, and the Z
        // scale is used alone because no rotation is needed or can be formed.
        if (cross.Length() < 1E-06f)
        {
            return Displacement(1f, 1f, arcAngle, reference_object);
        }
        Matrix4 toAxis = AxisRotation(center.Normalized(), Vector33.UnitZ, reference_object);
        Matrix4 displacement = Displacement(1f, 1f, arcAngle, reference_object);
        Matrix4 fromAxis = AxisRotation(Vector33.UnitZ, center.Normalized(), reference_object);
        return toAxis * displacement * fromAxis;
    }

    /// <summary>
    /// The copy gets a new id; only kind and transform carry over.
    /// </summary>
    public Mate Clone()
    {
        Mate mate = new Mate();
        mate.SetId(Guid.NewGuid());
        mate.SetKind(GetKind());
        mate.SetTransform(GetTransform());
        return mate;
    }

    /// <summary>
    /// The Fixed transform is the same scaling Displacement builds.
    /// </summary>
    public static Mate CreateFixed(float px, float py, float pz, Vector33 reference_object, Guid? GuidId)
    {
        Mate mate = new Mate();
        if (GuidId.HasValue)
        {
            mate.SetId(GuidId.Value);
        }
        else
        {
            mate.SetId(Guid.NewGuid());
        }
        Matrix4 toReference = Matrix4.CreateTranslation(1f * reference_object);
        Matrix4 scale = Matrix4.CreateScale(px, py, pz);
        mate.SetKind(MateKind.Fixed);
        mate.SetTransform(Matrix4.CreateTranslation(-1f * reference_object) * scale * toReference);
        return mate;
    }

    /// <summary>
    /// A Slider holds a pure translation by x, y, z, with no reference point.
    /// </summary>
    public static Mate CreateSlider(float x, float y, float z, Guid? GuidId)
    {
        Mate mate = new Mate();
        if (GuidId.HasValue)
        {
            mate.SetId(GuidId.Value);
        }
        else
        {
            mate.SetId(Guid.NewGuid());
        }
        mate.SetTransform(Matrix4.CreateTranslation(x, y, z));
        mate.SetKind(MateKind.Slider);
        return mate;
    }

    public static Mate CreateRevolute(Vector33 axis, float angle, Vector33 reference_object, Guid? GuidId)
    {
        Mate mate = new Mate();
        if (GuidId.HasValue)
        {
            mate.SetId(GuidId.Value);
        }
        else
        {
            mate.SetId(Guid.NewGuid());
        }
        mate.SetKind(MateKind.Revolute);
        Matrix4 toReference = Matrix4.CreateTranslation(reference_object);
        Matrix4 rotation = Matrix4.CreateFromAxisAngle(axis, angle);
        Matrix4 toOrigin = Matrix4.CreateTranslation(-1f * reference_object);
        mate.SetTransform(toOrigin * rotation * toReference);
        return mate;
    }

    public static Mate CreateRevolute(Vector33 preVec3d, Vector33 finVec3d, Vector33 reference_object, Guid? GuidId)
    {
        Mate mate = new Mate();
        if (GuidId.HasValue)
        {
            mate.SetId(GuidId.Value);
        }
        else
        {
            mate.SetId(Guid.NewGuid());
        }
        mate.SetKind(MateKind.Revolute);
        Matrix4 toReference = Matrix4.CreateTranslation(reference_object);
        Matrix4 rotation = Matrix4.Identity;
        // Directions that match within 1E-05 after normalising give identity.
        if ((preVec3d.Normalized() - finVec3d.Normalized()).Length() < 1E-05f)
        {
            rotation = Matrix4.Identity;
        }
        else
        {
            Vector33 axis = Vector33.Cross(preVec3d.Normalized(), finVec3d.Normalized());
            // Only an exactly zero cross product, meaning exactly opposite directions, takes the
            // fallback. The axis becomes preVec3d crossed with X, or an ArrayUtil perpendicular
            // when preVec3d lies along X, and it is used without normalising.
            if (axis.Length() == 0f)
            {
                Vector33 fallback = Vector33.Cross(Vector33.UnitX, preVec3d);
                if (fallback.Length() == 0f)
                {
                    fallback = ArrayUtil.Perpendicular(preVec3d);
                }
                Vector33.Cross(fallback, preVec3d);
                axis = fallback;
            }
            // The vectors here were never normalised, so the dot product is divided by their raw
            // lengths to get the cosine.
            float angle = MathHelper.SafeAcos(Vector33.Dot(preVec3d, finVec3d) / (preVec3d.Length() * finVec3d.Length()));
            if (float.IsNaN(angle))
            {
                rotation = Matrix4.Identity;
            }
            else
            {
                rotation = Matrix4.CreateFromAxisAngle(axis, angle);
            }
        }
        Matrix4 toOrigin = Matrix4.CreateTranslation(-1f * reference_object);
        mate.SetTransform(toOrigin * rotation * toReference);
        return mate;
    }

    /// <summary>
    /// Follows the same first-non-zero-angle rule as the angle overload of AxisRotation and
    /// converts degrees with π/180; anglez 90 becomes about 1.5708 radians.
    /// </summary>
    public static Mate CreateRevolute(float anglex, float angley, float anglez, Vector33 reference_object, Guid? GuidId)
    {
        Mate mate = new Mate();
        if (GuidId.HasValue)
        {
            mate.SetId(GuidId.Value);
        }
        else
        {
            mate.SetId(Guid.NewGuid());
        }
        mate.SetKind(MateKind.Revolute);
        Matrix4 toReference = Matrix4.CreateTranslation(reference_object);
        Matrix4 rotation = Matrix4.Identity;
        if (anglex != 0f)
        {
            rotation = Matrix4.CreateRotationX(anglex * (float)Math.PI / 180f);
        }
        else if (angley != 0f)
        {
            rotation = Matrix4.CreateRotationY(angley * (float)Math.PI / 180f);
        }
        else if (anglez != 0f)
        {
            rotation = Matrix4.CreateRotationZ(anglez * (float)Math.PI / 180f);
        }
        Matrix4 toOrigin = Matrix4.CreateTranslation(-1f * reference_object);
        mate.SetTransform(toOrigin * rotation * toReference);
        return mate;
    }
}
