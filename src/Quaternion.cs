using System;

/// <summary>
/// Struct representing a Quaternion. Quaternions represent rotations in 3D Cartesian space.
/// </summary>
public struct Quaternion : IEquatable<Quaternion>
{
    #region Fields
    Vector34 xyz;
    double w;
    #endregion // Fields

    #region Constructors
    /// <summary>
    /// Constructs new Quaternion instance
    /// </summary>
    /// <param name="vectorPart">Vector part of a quaternion</param>
    /// <param name="scalarPart">Scalar part of a quaternion</param>
    public Quaternion(Vector34 vectorPart, double scalarPart)
    {
        xyz = vectorPart;
        w = scalarPart;
    }

    /// <summary>
    /// Contruct Quaternion instance
    /// </summary>
    /// <param name="x">X component</param>
    /// <param name="y">Y component</param>
    /// <param name="z">Z component</param>
    /// <param name="w">W component</param>
    public Quaternion(double x, double y, double z, double w)
    {
        this = new Quaternion(new Vector34(x, y, z), w);
    }
    #endregion // Constructors

    /// <summary>
    /// Defines an instance of Quaternion for identity quaternion
    /// </summary>
    public static readonly Quaternion Identity = new Quaternion(0, 0, 0, 1);

    #region Methods

    #region Xyz

    /// <summary>
    /// Get Vector34 instance for vector part of Quaternion
    /// </summary>
    /// <returns>Vector representing the vector part of this instance</returns>
    public Vector34 GetVector()
    {
        return this.GetAxis();
    }
    /// <summary>
    /// Set Vector34 instance for vector part of Quaternion
    /// </summary>
    public void SetVector(Vector34 value)
    {
        SetAxis(value);
    }

    /// <summary>
    /// Get vector part of Quaternion
    /// </summary>
    /// <returns>Vector representing the vector part of this instance</returns>
    public Vector34 GetAxis()
    {
        return this.xyz;
    }
    /// <summary>
    /// Set vector part of Quaternion
    /// </summary>
    public void SetAxis(Vector34 value)
    {
        xyz = value;
    }
    #endregion // Xyz

    #region X

    /// <summary>
    /// Get x component value of Quaternion
    /// </summary>
    /// <returns>x component value of Quaternion</returns>
    public double GetX()
    {
        return this.xyz.X;
    }
    /// <summary>
    /// Set x component value of Quaternion
    /// </summary>
    /// <param name="value">new x component value for Quaternion</param>
    public void SetX(double value)
    {
        this.xyz.X = value;
    }

    #endregion // X

    #region Y

    /// <summary>
    /// Get y component value of Quaternion
    /// </summary>
    /// <returns>y component value of Quaternion</returns>
    public double GetY()
    {
        return this.xyz.Y;
    }
    /// <summary>
    /// Set y component value of Quaternion
    /// </summary>
    /// <param name="value">new y component value for Quaternion</param>
    public void SetY(double value)
    {
        this.xyz.Y = value;
    }

    #endregion // Y

    #region Z

    /// <summary>
    /// Get z component value of Quaternion
    /// </summary>
    /// <returns>z component value of Quaternion</returns>
    public double GetZ()
    {
        return this.xyz.Z;
    }
    /// <summary>
    /// Set z component value of Quaternion
    /// </summary>
    /// <param name="value">new z component value for Quaternion</param>
    public void SetZ(double value)
    {
        this.xyz.Z = value;
    }

    #endregion // Z

    #region W

    /// <summary>
    /// Get w component value of Quaternion
    /// </summary>
    /// <returns>w component value of Quaternion</returns>
    public double GetW()
    {
        return this.w;
    }
    /// <summary>
    /// Set w component value of Quaternion
    /// </summary>
    /// <param name="value">new w component value for Quaternion</param>
    public void SetW(double value)
    {
        this.w = value;
    }

    #endregion // W

    #region Q1Angle

    /// <summary>
    /// Converts this Quaternion to an axis and an angle
    /// </summary>
    /// <param name="axis">out parameter representing the axis of Quaternion</param>
    /// <param name="angle">out parameter representing the angle of Quaternion</param>
    public void ToAxisAngle(out Vector34 axis, out double angle)
    {
        AngleAxis value = this.ToAngleAxis();
        axis = value.GetAxis();
        angle = value.Angle;
    }
    /// <summary>
    /// Converts this Quaternion to an axis and an angle.
    /// </summary>
    /// <returns>AngleAxis holding the rotation axis and angle of Quaternion</returns>
    public AngleAxis ToAngleAxis()
    {
        // Work on a copy, so normalizing here never changes this instance.
        Quaternion q = this;
        // Only a |w| above 1 triggers normalizing; without it Acos would return NaN. A non-unit
        // quaternion with |w| at or below 1 is used as is.
        if (Math.Abs(q.GetW()) > 1)
            q.Normalize();

        AngleAxis result;

        result = default(AngleAxis);
        // The stored w is cos(angle/2). For example w = 0.7071 gives 2 * acos(0.7071) = pi/2.
        result.Angle = 2 * Math.Acos(q.GetW());
        // The vector part has length sin(angle/2), so dividing by it gives a unit axis. The cast
        // to float drops precision before the threshold test.
        double den = (float)Math.Sqrt(1 - q.GetW() * q.GetW());
        // For a rotation near zero the axis is undefined and the division would blow up, so any
        // fixed axis will do. UnitX is used.
        if (den <= 0.0001f)
            result.SetAxis(Vector34.UnitX);
        else
            result.SetAxis(q.GetAxis() / den);

        return result;
    }
    #endregion // Q1Angle
    #region Length

    /// <summary>
    /// Returns the length of the Quaternion
    /// </summary>
    /// <returns>Length of Quaternion</returns>
    public double Length()
    {
        double wSquared = GetW() * GetW();
        Vector34 axis = this.GetAxis();

        double result = Math.Sqrt(wSquared + axis.LengthSquared());

        return result;
    }

    /// <summary>
    /// Returns the squared length of the Quaternion.
    /// </summary>
    /// <returns></returns>
    public double LengthSquared()
    {
        double wSquared = GetW() * GetW();
        Vector34 axis = this.GetAxis();

        double result = wSquared + axis.LengthSquared();

        return result;
    }

    #endregion // Length

    #region Normalize - Normalizes the Quaternion to unit length..

    /// <summary>
    /// Returns new Quaternion instance that is normalized  from this Quaternion to unit length
    /// </summary>
    /// <returns>New instance of normalized Quaternion</returns>
    public Quaternion Normalized()
    {
        Quaternion result = this;
        result.Normalize();
        return result;
    }
    /// <summary>
    /// Normalizes the Quaternion to unit length.
    /// </summary>
    public void Normalize()
    {
        // A zero-length quaternion gives an infinite scale here, so every component becomes NaN or
        // infinite.
        double scale = 1.0 / this.Length();
        SetAxis(this.GetAxis() * scale);
        SetW(GetW() * scale);
    }

    #endregion // Normalize

    #region Conjugate of Quaternion

    /// <summary>
    /// Negates the vector part of this quaternion
    /// </summary>
    public void Conjugate()
    {
        // Only the axis changes sign, giving the usual conjugate (x, y, z negated, w kept).
        SetAxis(-GetAxis());
    }
    public Quaternion Conjugated()
    {
        Quaternion q = this;
        q.Conjugate();
        return q;
    }

    /// <summary>
    /// Negates the vector part of this quaternion
    /// </summary>
    public void NegateAxis()
    {
        // Negating only the axis gives the usual conjugate (x, y, z negated, w kept).
        SetAxis(-GetAxis());
    }

    #endregion // Conjugate of Quaternion

    #region Invert


    /// <summary>
    /// Returns new Quaternion instance that is inverse of specified Quaternion.
    /// </summary>
    /// <param name="aThis">Quaternion to invert</param>
    /// <returns>New Quaternion that is inverse of specified Quaternion</returns>
    public static Quaternion Invert(Quaternion aThis)
    {
        Quaternion result;
        Invert(ref aThis, out result);
        return result;
    }
    /// <summary>
    /// Returns new Quaternion instance that is inverse of specified Quaternion.
    /// </summary>
    /// <param name="q">Quaternion to invert</param>
    /// <param name="result">New Quaternion that is inverse of specified Quaternion</param>
    public static void Invert(ref Quaternion q, out Quaternion result)
    {
        // The inverse is the conjugate divided by the squared length. For a unit quaternion it
        // equals the conjugate.
        double lengthSq = q.LengthSquared();
        if (lengthSq != 0.0)
        {
            // Example: q = (0, 0, 0, 2) has lengthSq 4, so i = 0.25 and the result is (0, 0, 0,
            // 0.5).
            double i = 1.0 / lengthSq;
            result = new Quaternion(q.GetAxis() * -i, q.GetW() * i);
        }
        else
        {
            // A zero quaternion has no inverse, so it is returned unchanged rather than dividing
            // by zero.
            result = q;
        }
    }

    #endregion // Invert

    #region Normalize

    public static Quaternion Normalize(Quaternion aThis)
    {
        Quaternion result;
        Normalize(ref aThis, out result);
        return result;
    }

    public static void Normalize(ref Quaternion aThis, out Quaternion result)
    {
        // As with the instance Normalize, a zero length yields NaN or infinite components.
        double scale = 1.0 / aThis.Length();
        result = new Quaternion(aThis.GetAxis() * scale, aThis.GetW() * scale);
    }

    #endregion // Normalize

    #region Negate

    /// <summary>
    /// Returns new Quaternion with negated vector part
    /// </summary>
    /// <param name="q">Quaternion to negate</param>
    /// <returns>Negated Quaternion</returns>
    public static Quaternion Negate(Quaternion q)
    {
        // Despite the name, w is kept and only the axis is negated, giving the conjugate rather
        // than -q.
        return new Quaternion(-q.GetAxis(), q.GetW());
    }
    public static void Negate(ref Quaternion q, out Quaternion result)
    {
        result = new Quaternion(-q.GetAxis(), q.GetW());
    }

    #endregion // Negate

    #region Add | Subtract

    public static Quaternion Add(Quaternion a, Quaternion b)
    {
        return new Quaternion(a.GetAxis() + b.GetAxis(), a.GetW() + b.GetW());
    }

    public static void Add(ref Quaternion a, ref Quaternion b, out Quaternion result)
    {
        result = new Quaternion(a.GetAxis() + b.GetAxis(), a.GetW() + b.GetW());
    }

    public static Quaternion Subtract(Quaternion a, Quaternion b)
    {
        return new Quaternion(a.GetAxis() - b.GetAxis(), a.GetW() - b.GetW());
    }

    public static void Subtract(ref Quaternion a, ref Quaternion b, out Quaternion result)
    {
        result = new Quaternion(a.GetAxis() - b.GetAxis(), a.GetW() - b.GetW());
    }

    #endregion // Add | Subtract

    #region Multiply

    public static Quaternion Multiply(Quaternion a, Quaternion b)
    {
        // Hamilton product a*b: vector = b.w*a.v + a.w*b.v + a.v x b.v, scalar = a.w*b.w -
        // a.v.b.v. It is not commutative, so the argument order sets which rotation applies first.
        return new Quaternion(
            b.GetW() * a.GetAxis() + a.GetW() * b.GetAxis() + Vector34.Cross(a.GetAxis(), b.GetAxis()),
            a.GetW() * b.GetW() - Vector34.Dot(a.GetAxis(), b.GetAxis()));
    }

    public static void Multiply(ref Quaternion a, ref Quaternion b, out Quaternion result)
    {
        result = new Quaternion(
            b.GetW() * a.GetAxis() + a.GetW() * b.GetAxis() + Vector34.Cross(a.GetAxis(), b.GetAxis()),
            a.GetW() * b.GetW() - Vector34.Dot(a.GetAxis(), b.GetAxis()));
    }

    public static Quaternion Mult(Quaternion a, Quaternion b)
    {
        Quaternion result;
        Mult(ref a, ref b, out result);
        return result;
    }

    public static void Mult(ref Quaternion a, ref Quaternion b, out Quaternion result)
    {
        result = new Quaternion(
            b.GetW() * a.GetAxis() + a.GetW() * b.GetAxis() + Vector34.Cross(a.GetAxis(), b.GetAxis()),
            a.GetW() * b.GetW() - Vector34.Dot(a.GetAxis(), b.GetAxis()));
    }

    public static void Mult(ref Quaternion a, double scale, out Quaternion result)
    {
        result = new Quaternion(a.GetX() * scale, a.GetY() * scale, a.GetZ() * scale, a.GetW() * scale);
    }

    public static Quaternion Mult(Quaternion a, double scale)
    {
        return new Quaternion(a.GetX() * scale, a.GetY() * scale, a.GetZ() * scale, a.GetW() * scale);
    }

    #endregion // Multiply

    #endregion // Methods

    #region Operators

    #region Add
    /// <summary>
    /// Adds two instances
    /// </summary>
    /// <param name="a">The first instance.</param>
    /// <param name="b">The second instance.</param>
    /// <returns>
    /// result of adding left instance to right instance
    /// </returns>
    public static Quaternion operator +(Quaternion a, Quaternion b)
    {
        a.SetAxis(a.GetAxis() + b.GetAxis());
        a.SetW(a.GetW() + b.GetW());
        return a;
    }
    #endregion // Add

    #region Sub | subtraction

    /// <summary>
    /// Subtract one Quaternion from another
    /// </summary>
    /// <param name="a">First instance</param>
    /// <param name="b">Second instance</param>
    /// <returns>Result of subtraction</returns>
    public static Quaternion operator -(Quaternion a, Quaternion b)
    {
        a.SetAxis(a.GetAxis() - b.GetAxis());
        a.SetW(a.GetW() - b.GetW());
        return a;
    }

    #endregion // Sub | subtraction

    #region Mult | multiplication

    /// <summary>
    /// Multiplies two instances.
    /// </summary>
    /// <param name="a">The first instance.</param>
    /// <param name="b">The second instance.</param>
    /// <returns>The result of multiplication.</returns>
    public static Quaternion operator *(Quaternion a, Quaternion b)
    {
        // Passing a as both input and out is allowed because a is a by-value copy. The formula
        // reads every input before result is assigned.
        Quaternion.Mult(ref a, ref b, out a);
        return a;
    }
    /// <summary>
    /// Multiplies an instance by a scalar.
    /// </summary>
    /// <param name="a">The instance.</param>
    /// <param name="d">The scalar.</param>
    /// <returns>The result of the multiplication.</returns>
    public static Quaternion operator *(Quaternion a, double d)
    {
        Quaternion.Mult(ref a, d, out a);
        return a;
    }
    /// <summary>
    /// Multiplies an instance by a scalar.
    /// </summary>
    /// <param name="d">The scalar.</param>
    /// <param name="a">The instance.</param>
    /// <returns>The result of the multiplication.</returns>
    public static Quaternion operator *(double d, Quaternion a)
    {
        return new Quaternion(a.GetX() * d, a.GetY() * d, a.GetZ() * d, a.GetW() * d);
    }
    #endregion // Mult | multiplication

    #region Equality

    public static bool operator ==(Quaternion a, Quaternion b)
    {
        return a.Equals(b);
    }

    public static bool operator !=(Quaternion a, Quaternion b)
    {
        return !a.Equals(b);
    }

    #endregion // Equality

    #endregion // Operators

    #region ToString
    /// <summary>
    /// Defines the string representation of this instance..
    /// </summary>
    /// <returns>A <see cref="System.String"/> that represents the current <see cref="Quaternion"/>.</returns>
    public override string ToString()
    {
        return string.Format("{0} w {1}", this.GetAxis(), this.GetW());
    }
    #endregion // ToString

    #region Object overrides

    /// <summary>
    /// Determines whether the specified <see cref="Quaternion">Quaternion</see> is equal to this instance.
    /// </summary>
    /// <param name="obj">The <see cref="Quaternion">Quaternion</see> to compare to this instance.</param>
    /// <returns>True if the instances are equal; false otherwise.</returns>
    public override bool Equals(object obj)
    {
        // Any boxed object that is not a Quaternion, including null, compares unequal.
        if (obj is not Quaternion)
            return false;

        // This calls operator ==, which in turn calls Equals(Quaternion), so there is no recursion
        // back into this overload.
        return this == (Quaternion)obj;
    }

    /// <summary>
    /// Generates a hashcode for this instance.
    /// </summary>
    /// <returns>A <see cref="System.Int32"/> that represents the hashcode for this instance.</returns>
    public override int GetHashCode()
    {
        // XOR means that swapping the axis and w hash values gives the same hash. Equal
        // quaternions still always hash equally.
        return (this.GetAxis().GetHashCode() ^ this.GetW().GetHashCode());
    }
    #endregion // Object overrides

    #region IEquatable<Quaternion> Members

    /// <summary>
    /// Indicates whether the current instance is equal to another instance of the same type.
    /// </summary>
    /// <param name="q2">An instance to compare with this instance.</param>
    /// <returns>true if the current instance is equal to the other instance.</returns>
    public bool Equals(Quaternion q2)
    {
        // This is an exact floating-point comparison with no tolerance, so q and -q (the same
        // rotation) compare unequal.
        return this.GetAxis() == q2.GetAxis() && this.GetW() == q2.GetW();
    }

    #endregion //IEquatable<Quaternion> Members

    #region Quaternion specials

    #region FromMatrix

    /// <summary>
    /// Returns Quaternion from the rotation matrix.
    /// </summary>
    /// <param name="m">Rotation matrix</param>
    /// <returns>Quaternion from the rotation matrix</returns>
    public static Quaternion FromRotationMatrix(Matrix3x3 m)
    {
        Quaternion result;
        FromRotationMatrix(ref m, out result);
        return result;
    }
    /// <summary>
    /// Returns Quaternion from the rotation matrix.
    /// </summary>
    /// <param name="m">Rotation matrix</param>
    /// <param name="result">Out parameter for Quaternion from the rotation matrix</param>
    public static void FromRotationMatrix(ref Matrix3x3 m, out Quaternion result)
    {
        double x, y, z, qw;
        double trace = m.Trace();

        // The branch choice keeps the square root argument as large as possible, avoiding division
        // by a tiny s. With a positive trace, w is the largest component.
        if (trace > 0)
        {
            // Here s = 4w, because trace + 1 = 4w^2 for a unit rotation. For example, the identity
            // has trace 3, so s = 4 and w = 1.
            double s = Math.Sqrt(trace + 1) * 2;
            double inv = 1.0 / s;
            qw = s * 0.25;
            x = (m.Row2.Y - m.Row1.Z) * inv;
            y = (m.Row0.Z - m.Row2.X) * inv;
            z = (m.Row1.X - m.Row0.Y) * inv;
        }
        else
        {
            double m00 = m.Row0.X;
            double m11 = m.Row1.Y;
            double m22 = m.Row2.Z;

            // With trace at or below 0, the branch follows the largest diagonal entry. That
            // entry's component is the largest one and is computed directly.
            if (m00 > m11 && m00 > m22)
            {
                double s = Math.Sqrt(1 + m00 - m11 - m22) * 2;
                double inv = 1.0 / s;
                qw = (m.Row2.Y - m.Row1.Z) * inv;
                x = s * 0.25;
                y = (m.Row0.Y + m.Row1.X) * inv;
                z = (m.Row0.Z + m.Row2.X) * inv;
            }
            else if (m11 > m22)
            {
                double s = Math.Sqrt(1 + m11 - m00 - m22) * 2;
                double inv = 1.0 / s;
                qw = (m.Row0.Z - m.Row2.X) * inv;
                x = (m.Row0.Y + m.Row1.X) * inv;
                y = s * 0.25;
                z = (m.Row1.Z + m.Row2.Y) * inv;
            }
            else
            {
                double s = Math.Sqrt(1 + m22 - m00 - m11) * 2;
                double inv = 1.0 / s;
                qw = (m.Row1.X - m.Row0.Y) * inv;
                x = (m.Row0.Z + m.Row2.X) * inv;
                y = (m.Row1.Z + m.Row2.Y) * inv;
                z = s * 0.25;
            }
        }

        result = new Quaternion(x, y, z, qw);
    }

    #endregion // FromMatrix

    #region FromAxisAngle
    /// <summary>
    /// Returns Quaternion given the specified axis angle values
    /// </summary>
    /// <param name="axis">X, Y, Z axis component of rotation</param>
    /// <param name="angle">W, angle axis component of rotation</param>
    /// <returns>Quaternion given the specified axis angle</returns>
    public static Quaternion FromAxisAngle(Vector34 axis, double angle)
    {
        // A zero axis cannot be normalized, so it maps to no rotation whatever the angle is.
        if (axis.LengthSquared() == 0.0)
            return Identity;

        Quaternion result = Identity;

        // A quaternion encodes half the rotation angle. For example, 180 degrees becomes sin/cos
        // of 90 degrees, giving (axis, 0).
        angle *= 0.5;
        // This modifies only the local copy of the axis, which is a by-value parameter.
        axis.Normalize();
        result.SetAxis(axis * Math.Sin(angle));
        result.SetW(Math.Cos(angle));

        // Sin and cos of the same angle with a unit axis already give unit length. This call only
        // removes rounding error.
        return Normalize(result);
    }
    #endregion // FromAxisAngle

    #region Slerp

    /// <summary>
    /// Performs a spherical interpolation between two Quaternions.
    /// </summary>
    /// <param name="q1">The first Quaternion.</param>
    /// <param name="q2">The second Quaternion.</param>
    /// <param name="blend">The blend factor.</param>
    /// <returns>A smooth blend between the given Quaternions.</returns>
    /// <remarks>If either input Quaternion is Zero, the other is returned unmodified.</remarks>
    public static Quaternion Slerp(Quaternion q1, Quaternion q2, double blend)
    {
        // if either input is zero, return the other.
        if (q1.LengthSquared() == 0.0)
        {
            if (q2.LengthSquared() == 0.0)
            {
                return Identity;
            }
            return q2;
        }
        else if (q2.LengthSquared() == 0.0)
        {
            return q1;
        }

        // This is the 4D dot product of the two quaternions, equal to the cosine of half the angle
        // between them for unit inputs.
        double cosHalfAngle = q1.GetW() * q2.GetW() + Vector34.Dot(q1.GetAxis(), q2.GetAxis());

        // At plus or minus 1 the inputs are the same rotation, and Acos/Sin below would give a
        // zero divisor. Returning q1 is reached before the sign flip, so -q1 also returns q1.
        if (cosHalfAngle >= 1.0 || cosHalfAngle <= -1.0)
        {
            return q1;
        }
        else if (cosHalfAngle < 0.0)
        {
            // q2 and -q2 are the same rotation. Flipping when the dot product is negative makes
            // the interpolation take the shorter arc.
            q2.SetAxis(-q2.GetAxis());
            q2.SetW(-q2.GetW());
            cosHalfAngle = -cosHalfAngle;
        }

        double blendA;
        double blendB;
        // Near parallel inputs, sin(halfAngle) approaches zero, so a linear blend is used instead.
        // The result is normalized below.
        if (cosHalfAngle < 0.99f)
        {
            double halfAngle = Math.Acos(cosHalfAngle);
            double oneOverSinHalfAngle = 1.0 / Math.Sin(halfAngle);
            // Standard slerp weights: sin((1-t)theta)/sin(theta) and sin(t*theta)/sin(theta). For
            // t = 0 they are 1 and 0.
            blendA = Math.Sin(halfAngle * (1.0 - blend)) * oneOverSinHalfAngle;
            blendB = Math.Sin(halfAngle * blend) * oneOverSinHalfAngle;
        }
        else
        {
            blendA = 1.0 - blend;
            blendB = blend;
        }

        Quaternion result = new Quaternion(blendA * q1.GetAxis() + blendB * q2.GetAxis(), blendA * q1.GetW() + blendB * q2.GetW());
        // Weights that cancel the inputs exactly would leave zero length, and normalizing that
        // would produce NaN.
        if (result.LengthSquared() > 0.0)
            return Normalize(result);
        else
            return Identity;
    }

    #endregion // Slerp

    #endregion // Quaternion specials
}
