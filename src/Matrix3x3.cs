/*
 * Holds a 3 by 3 matrix of doubles as three row vectors and supplies the arithmetic built on them:
 * determinant, transpose, inverse, products, scale and rotation builders, and conversion to and
 * from quaternions. Instance methods that return a Matrix3x3 work on a copy of this value, while
 * Invert, Transpose, DivideByDeterminant and the setters change the matrix in place. Most static
 * operations come in pairs, an out-parameter form and a returning form that calls it. The rotation
 * builders, CreateFromAxisAngle and ToQuaternion share one layout, the transpose of the common
 * column-vector rotation formula.
 */
#nullable enable
using System;

public partial struct Matrix3x3 : IEquatable<Matrix3x3>
{
    /// <summary>
    /// Each field is one row; the GetMrc and SetMrc accessors below address row r and column c,
    /// with X, Y and Z as columns 0, 1 and 2.
    /// </summary>
    public Vector34 Row0;
    public Vector34 Row1;
    public Vector34 Row2;
    public Matrix3x3(Vector34 row0, Vector34 row1, Vector34 row2)
    {
        Row0 = row0;
        Row1 = row1;
        Row2 = row2;
    }
    /// <summary>
    /// Arguments are in row-major order: the first three fill Row0, the next three Row1, the last
    /// three Row2.
    /// </summary>
    public Matrix3x3(double m00, double m01, double m02, double m10, double m11, double m12, double m20, double m21, double m22)
    {
        Row0 = new Vector34(m00, m01, m02);
        Row1 = new Vector34(m10, m11, m12);
        Row2 = new Vector34(m20, m21, m22);
    }
    /// <summary>
    /// Only the transform's first three rows are read, each reduced through Xyz().
    /// </summary>
    public Matrix3x3(Transform3D transform)
    {
        Row0 = transform.Row0.Xyz();
        Row1 = transform.Row1.Xyz();
        Row2 = transform.Row2.Xyz();
    }
    /// <summary>
    /// The rotation and scale builders start from this value and overwrite only the entries they
    /// need.
    /// </summary>
    public static Matrix3x3 Identity = new Matrix3x3(Vector34.UnitX, Vector34.UnitY, Vector34.UnitZ);
    public double Determinant()
    {
        double m00 = Row0.X;
        double m01 = Row0.Y;
        double m02 = Row0.Z;
        double m10 = Row1.X;
        double m11 = Row1.Y;
        double m12 = Row1.Z;
        double m20 = Row2.X;
        double m21 = Row2.Y;
        double m22 = Row2.Z;
        // Rule of Sarrus: three products along the down-right diagonals minus three along the
        // up-right ones; CreateScale(2, 3, 4) gives 2 * 3 * 4 = 24.
        return m00 * m11 * m22 + m01 * m12 * m20 + m02 * m10 * m21 - m02 * m11 * m20 - m00 * m12 * m21 - m01 * m10 * m22;
    }
    /// <summary>
    /// Column accessors gather one component from each row; Transposed and InvertTo are built on
    /// them.
    /// </summary>
    public Vector34 FirstColumn()
    {
        return new Vector34(Row0.X, Row1.X, Row2.X);
    }
    public Vector34 SecondColumn()
    {
        return new Vector34(Row0.Y, Row1.Y, Row2.Y);
    }
    public Vector34 ThirdColumn()
    {
        return new Vector34(Row0.Z, Row1.Z, Row2.Z);
    }
    public double GetM00()
    {
        return Row0.X;
    }
    public void SetM00(double value)
    {
        Row0.X = value;
    }
    public double GetM01()
    {
        return Row0.Y;
    }
    public void SetM01(double value)
    {
        Row0.Y = value;
    }
    public double GetM02()
    {
        return Row0.Z;
    }
    public void SetM02(double value)
    {
        Row0.Z = value;
    }
    public double GetM10()
    {
        return Row1.X;
    }
    public void SetM10(double value)
    {
        Row1.X = value;
    }
    public double GetM11()
    {
        return Row1.Y;
    }
    public void SetM11(double value)
    {
        Row1.Y = value;
    }
    public double GetM12()
    {
        return Row1.Z;
    }
    public void SetM12(double value)
    {
        Row1.Z = value;
    }
    public double GetM20()
    {
        return Row2.X;
    }
    public void SetM20(double value)
    {
        Row2.X = value;
    }
    public double GetM21()
    {
        return Row2.Y;
    }
    public void SetM21(double value)
    {
        Row2.Y = value;
    }
    public double GetM22()
    {
        return Row2.Z;
    }
    public void SetM22(double value)
    {
        Row2.Z = value;
    }
    /// <summary>
    /// Diagonal, SetDiagonal and Trace touch only Row0.X, Row1.Y and Row2.Z; off-diagonal entries
    /// are left alone.
    /// </summary>
    public Vector34 Diagonal()
    {
        return new Vector34(Row0.X, Row1.Y, Row2.Z);
    }
    public void SetDiagonal(Vector34 diagonal)
    {
        Row0.X = diagonal.X;
        Row1.Y = diagonal.Y;
        Row2.Z = diagonal.Z;
    }
    public double Trace()
    {
        return Row0.X + Row1.Y + Row2.Z;
    }
    /// <summary>
    /// The row picks one of the three fields and the column is passed on to that row's own indexer,
    /// so a bad row throws here while a bad column is handled by the row type.
    /// </summary>
    public double this[int row, int column]
    {
        get
        {
            switch (row)
            {
                case 0:
                    return Row0[column];
                case 1:
                    return Row1[column];
                case 2:
                    return Row2[column];
                default:
                    throw new IndexOutOfRangeException("Invalid agl index!" + row.ToString() + "," + column.ToString() + "!");
            }
        }
        set
        {
            switch (row)
            {
                case 0:
                    Row0[column] = value;
                    return;
                case 1:
                    Row1[column] = value;
                    return;
                case 2:
                    Row2[column] = value;
                    return;
                default:
                    throw new IndexOutOfRangeException("Invalid agl index!" + row.ToString() + "," + column.ToString() + "!");
            }
        }
    }
    /// <summary>
    /// Through InvertTo a singular matrix throws InvalidOperationException, and the matrix keeps
    /// its old value because the assignment never runs.
    /// </summary>
    public void Invert()
    {
        this = Inverted(this);
    }
    public void Transpose()
    {
        // Assigning to this changes the variable the call is made on; called through a readonly
        // field or a property result, only a temporary copy changes.
        this = Transposed(this);
    }
    /// <summary>
    /// Works on a copy, leaving this matrix as it was.
    /// </summary>
    public Matrix3x3 GetDividedByDeterminant()
    {
        Matrix3x3 result = this;
        result.DivideByDeterminant();
        return result;
    }
    public void DivideByDeterminant()
    {
        // Every entry is divided by the current determinant; for CreateScale(2, 2, 2) the
        // determinant is 8 and each diagonal entry becomes 0.25.
        double determinant = Determinant();
        Row0 /= determinant;
        Row1 /= determinant;
        Row2 /= determinant;
    }
    /// <summary>
    /// Unlike Inverted, a matrix whose determinant is exactly zero comes back unchanged instead of
    /// throwing.
    /// </summary>
    public Matrix3x3 Inverse()
    {
        Matrix3x3 result = this;
        if (result.Determinant() != 0)
        {
            result.Invert();
        }
        return result;
    }
    /// <summary>
    /// Each row is normalized on its own, keeping its direction and dropping its length.
    /// </summary>
    public Matrix3x3 NormalizeRows()
    {
        Matrix3x3 result = this;
        result.Row0 = result.Row0.Normalized();
        result.Row1 = result.Row1.Normalized();
        result.Row2 = result.Row2.Normalized();
        return result;
    }
    /// <summary>
    /// Each row is replaced by its length on the diagonal, so a row (3, 4, 0) becomes (5, 0, 0);
    /// together with NormalizeRows this splits a matrix into per-row directions and per-row scale.
    /// </summary>
    public Matrix3x3 KeepDiagonal()
    {
        Matrix3x3 result = this;
        result.Row0 = new Vector34(result.Row0.Length(), 0, 0);
        result.Row1 = new Vector34(0, result.Row1.Length(), 0);
        result.Row2 = new Vector34(0, 0, result.Row2.Length());
        return result;
    }
    /// <summary>
    /// These are the same lengths KeepDiagonal places on the diagonal, returned as a vector.
    /// </summary>
    public Vector34 RowLengths()
    {
        return new Vector34(Row0.Length(), Row1.Length(), Row2.Length());
    }
    /// <summary>
    /// With normalizeRows set, per-row scale is removed first, so a rotation combined with a
    /// per-row scale can still be read as a rotation.
    /// </summary>
    public Quaternion ToQuaternion(bool normalizeRows)
    {
        Vector34 row0 = Row0;
        Vector34 row1 = Row1;
        Vector34 row2 = Row2;
        if (normalizeRows)
        {
            row0 = row0.Normalized();
            row1 = row1.Normalized();
            row2 = row2.Normalized();
        }
        Quaternion result = default(Quaternion);
        // traceTerm is w squared, (trace + 1) / 4; the identity gives 1, so w = 1 and x, y and z
        // are all 0.
        double traceTerm = 0.25 * (row0[0] + row1[1] + row2[2] + 1);
        // The trace branch is taken only while w squared is positive; otherwise the largest
        // diagonal entry decides which component is found first, so the square root and the
        // division use the biggest value available. A half-turn about X has diagonal (1, -1, -1)
        // and traceTerm 0, and lands in the next branch with scale 2 * sqrt(4) = 4, x = 1 and w =
        // 0.
        if (traceTerm > 0)
        {
            double w = Math.Sqrt(traceTerm);
            result.SetW(w);
            double inverse = 1 / (4 * w);
            // The differences are taken as row1[2] - row2[1] and so on, the order that matches the
            // transposed layout of the rotation builders.
            result.SetX((row1[2] - row2[1]) * inverse);
            result.SetY((row2[0] - row0[2]) * inverse);
            result.SetZ((row0[1] - row1[0]) * inverse);
        }
        else if (row0[0] > row1[1] && row0[0] > row2[2])
        {
            double scale = 2 * Math.Sqrt(1 + row0[0] - row1[1] - row2[2]);
            result.SetX(0.25 * scale);
            double inverse = 1 / scale;
            result.SetW((row1[2] - row2[1]) * inverse);
            result.SetY((row1[0] + row0[1]) * inverse);
            result.SetZ((row2[0] + row0[2]) * inverse);
        }
        else if (row1[1] > row2[2])
        {
            double scale = 2 * Math.Sqrt(1 + row1[1] - row0[0] - row2[2]);
            result.SetY(0.25 * scale);
            double inverse = 1 / scale;
            result.SetW((row2[0] - row0[2]) * inverse);
            result.SetX((row1[0] + row0[1]) * inverse);
            result.SetZ((row2[1] + row1[2]) * inverse);
        }
        else
        {
            double scale = 2 * Math.Sqrt(1 + row2[2] - row0[0] - row1[1]);
            result.SetZ(0.25 * scale);
            double inverse = 1 / scale;
            result.SetW((row0[1] - row1[0]) * inverse);
            result.SetX((row2[0] + row0[2]) * inverse);
            result.SetY((row2[1] + row1[2]) * inverse);
        }
        result.Normalize();
        return result;
    }
    public static void CreateFromAxisAngle(Vector34 axis, double angle, out Matrix3x3 result)
    {
        // The axis is normalized here, so callers can pass an axis of any non-zero length.
        axis.Normalize();
        double x = axis.X;
        double y = axis.Y;
        double z = axis.Z;
        // Negating the angle yields the transpose of the common column-vector formula and matches
        // CreateRotationX, Y and Z; for axis Z and angle pi/2, Row0 becomes about (0, 1, 0) and
        // Row1 about (-1, 0, 0), the same as CreateRotationZ(pi/2).
        double cos = Math.Cos(-angle);
        double sin = Math.Sin(-angle);
        double oneMinusCos = (1 - cos);
        double xx = (oneMinusCos * x * x);
        double xy = (oneMinusCos * x * y);
        double xz = (oneMinusCos * x * z);
        double yy = (oneMinusCos * y * y);
        double yz = (oneMinusCos * y * z);
        double zz = (oneMinusCos * z * z);
        double sinX = (sin * x);
        double sinY = (sin * y);
        double sinZ = (sin * z);
        result.Row0.X = xx + cos;
        result.Row0.Y = xy - sinZ;
        result.Row0.Z = xz + sinY;
        result.Row1.X = xy + sinZ;
        result.Row1.Y = yy + cos;
        result.Row1.Z = yz - sinX;
        result.Row2.X = xz - sinY;
        result.Row2.Y = yz + sinX;
        result.Row2.Z = zz + cos;
    }
    public static Matrix3x3 CreateFromAxisAngle(Vector34 axis, double angle)
    {
        Matrix3x3 result;
        CreateFromAxisAngle(axis, angle, out result);
        return result;
    }
    public static void CreateFromQuaternion(ref Quaternion quaternion, out Matrix3x3 result)
    {
        Vector34 axis;
        double angle;
        // The matrix is built through axis and angle rather than from the quaternion components
        // directly, so it follows the layout of CreateFromAxisAngle.
        quaternion.ToAxisAngle(out axis, out angle);
        CreateFromAxisAngle(axis, angle, out result);
    }
    public static Matrix3x3 CreateFromQuaternion(Quaternion quaternion)
    {
        Matrix3x3 result;
        CreateFromQuaternion(ref quaternion, out result);
        return result;
    }
    public static void CreateRotationX(double angle, out Matrix3x3 result)
    {
        double cos = Math.Cos(angle);
        double sin = Math.Sin(angle);
        // Starting from Identity keeps Row0 as (1, 0, 0); only the Y-Z block is overwritten.
        result = Identity;
        result.Row1.Y = cos;
        result.Row1.Z = sin;
        result.Row2.Y = -sin;
        result.Row2.Z = cos;
    }
    public static Matrix3x3 CreateRotationX(double angle)
    {
        Matrix3x3 result;
        CreateRotationX(angle, out result);
        return result;
    }
    public static void CreateRotationY(double angle, out Matrix3x3 result)
    {
        double cos = Math.Cos(angle);
        double sin = Math.Sin(angle);
        result = Identity;
        result.Row0.X = cos;
        // Compared with X and Z the sign is mirrored: -sin sits in the upper row here and +sin in
        // the lower.
        result.Row0.Z = -sin;
        result.Row2.X = sin;
        result.Row2.Z = cos;
    }
    public static Matrix3x3 CreateRotationY(double angle)
    {
        Matrix3x3 result;
        CreateRotationY(angle, out result);
        return result;
    }
    public static void CreateRotationZ(double angle, out Matrix3x3 result)
    {
        double cos = Math.Cos(angle);
        double sin = Math.Sin(angle);
        result = Identity;
        result.Row0.X = cos;
        result.Row0.Y = sin;
        result.Row1.X = -sin;
        result.Row1.Y = cos;
    }
    public static Matrix3x3 CreateRotationZ(double angle)
    {
        Matrix3x3 result;
        CreateRotationZ(angle, out result);
        return result;
    }
    /// <summary>
    /// The scale forms differ only in input, one value for all axes, a vector or three numbers,
    /// each written onto Identity's diagonal.
    /// </summary>
    public static Matrix3x3 CreateScale(double scale)
    {
        Matrix3x3 result;
        CreateScale(scale, out result);
        return result;
    }
    public static Matrix3x3 CreateScale(Vector34 scale)
    {
        Matrix3x3 result;
        CreateScale(ref scale, out result);
        return result;
    }
    public static Matrix3x3 CreateScale(double x, double y, double z)
    {
        Matrix3x3 result;
        CreateScale(x, y, z, out result);
        return result;
    }
    public static void CreateScale(double scale, out Matrix3x3 result)
    {
        result = Identity;
        result.Row0.X = scale;
        result.Row1.Y = scale;
        result.Row2.Z = scale;
    }
    public static void CreateScale(ref Vector34 scale, out Matrix3x3 result)
    {
        result = Identity;
        result.Row0.X = scale.X;
        result.Row1.Y = scale.Y;
        result.Row2.Z = scale.Z;
    }
    public static void CreateScale(double x, double y, double z, out Matrix3x3 result)
    {
        result = Identity;
        result.Row0.X = x;
        result.Row1.Y = y;
        result.Row2.Z = z;
    }
    public static Matrix3x3 Multiply(Matrix3x3 left, Matrix3x3 right)
    {
        Matrix3x3 result;
        MultiplyTo(ref left, ref right, out result);
        return result;
    }
    /// <summary>
    /// All eighteen inputs are read into locals before any result entry is written, so passing the
    /// same variable as left or right and as result still gives the correct product.
    /// </summary>
    public static void MultiplyTo(ref Matrix3x3 left, ref Matrix3x3 right, out Matrix3x3 result)
    {
        double a00 = left.Row0.X;
        double a01 = left.Row0.Y;
        double a02 = left.Row0.Z;
        double a10 = left.Row1.X;
        double a11 = left.Row1.Y;
        double a12 = left.Row1.Z;
        double a20 = left.Row2.X;
        double a21 = left.Row2.Y;
        double a22 = left.Row2.Z;
        double b00 = right.Row0.X;
        double b01 = right.Row0.Y;
        double b02 = right.Row0.Z;
        double b10 = right.Row1.X;
        double b11 = right.Row1.Y;
        double b12 = right.Row1.Z;
        double b20 = right.Row2.X;
        double b21 = right.Row2.Y;
        double b22 = right.Row2.Z;
        // Entry (r, c) is row r of left dotted with column c of right; CreateScale(2, 3, 4) times
        // CreateScale(5) gives the diagonal (10, 15, 20).
        result.Row0.X = (a00 * b00 + a01 * b10 + a02 * b20);
        result.Row0.Y = (a00 * b01 + a01 * b11 + a02 * b21);
        result.Row0.Z = (a00 * b02 + a01 * b12 + a02 * b22);
        result.Row1.X = (a10 * b00 + a11 * b10 + a12 * b20);
        result.Row1.Y = (a10 * b01 + a11 * b11 + a12 * b21);
        result.Row1.Z = (a10 * b02 + a11 * b12 + a12 * b22);
        result.Row2.X = (a20 * b00 + a21 * b10 + a22 * b20);
        result.Row2.Y = (a20 * b01 + a21 * b11 + a22 * b21);
        result.Row2.Z = (a20 * b02 + a21 * b12 + a22 * b22);
    }
    public static Matrix3x3 Inverted(Matrix3x3 matrix)
    {
        Matrix3x3 result;
        InvertTo(ref matrix, out result);
        return result;
    }
    /// <summary>
    /// The inverse by the adjugate over the determinant; a singular matrix throws.
    /// </summary>
    public static void InvertTo(ref Matrix3x3 matrix, out Matrix3x3 result)
    {
        double det = matrix.Determinant();
        // Only an exact zero is rejected; a nearly singular matrix is still inverted and its
        // entries can grow very large.
        if (det == 0)
            throw new InvalidOperationException("Matrix is singular and cannot be inverted.");
        Vector34 c0 = matrix.FirstColumn(), c1 = matrix.SecondColumn(), c2 = matrix.ThirdColumn();
        // Row i of the inverse is the cross product of the other two columns over det; for
        // CreateScale(2, 3, 4), c1 x c2 = (12, 0, 0) and det = 24, so Row0 = (0.5, 0, 0).
        result = new Matrix3x3(Vector34.Cross(c1, c2) / det, Vector34.Cross(c2, c0) / det, Vector34.Cross(c0, c1) / det);
    }
    public static Matrix3x3 Transposed(Matrix3x3 matrix)
    {
        // The columns of the input become the rows of the result; TransposeTo does the same into
        // an out parameter.
        return new Matrix3x3(matrix.FirstColumn(), matrix.SecondColumn(), matrix.ThirdColumn());
    }
    public static void TransposeTo(ref Matrix3x3 matrix, out Matrix3x3 result)
    {
        result = new Matrix3x3(matrix.FirstColumn(), matrix.SecondColumn(), matrix.ThirdColumn());
    }
    public static Matrix3x3 operator *(Matrix3x3 left, Matrix3x3 right)
    {
        return Multiply(left, right);
    }
    public static bool operator ==(Matrix3x3 left, Matrix3x3 right)
    {
        return left.Equals(right);
    }
    public static bool operator !=(Matrix3x3 left, Matrix3x3 right)
    {
        return !left.Equals(right);
    }
    public override string ToString()
    {
        return string.Format("[{0}, {1}, {2}]", (object)Row0, (object)Row1, (object)Row2);
    }
    public override int GetHashCode()
    {
        // Equal matrices have equal rows, so XOR of the row hashes keeps equal matrices on equal
        // hashes.
        return Row0.GetHashCode() ^ Row1.GetHashCode() ^ Row2.GetHashCode();
    }
    public override bool Equals(object? obj)
    {
        // Null and boxed values of other types return false before the unboxing cast is reached.
        if (!(obj is Matrix3x3))
        {
            return false;
        }
        return Equals((Matrix3x3)obj);
    }
    public bool Equals(Matrix3x3 other)
    {
        // Equality is handed row by row to Vector34's == operator, with no tolerance added here.
        return Row0 == other.Row0 && Row1 == other.Row1 && Row2 == other.Row2;
    }
}
