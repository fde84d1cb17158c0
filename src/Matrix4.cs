using System;
using System.Runtime.InteropServices;

/// <summary>
/// 4x4 float matrix for row vectors (v * M): rotation and scale in Row0..Row2, translation in Row3.
/// A * B applies A first, then B. Several members stand under a second name that callers use.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Sequential)]
public struct Matrix4 : IEquatable<Matrix4>
{
	public Vector44 Row0;

	public Vector44 Row1;

	public Vector44 Row2;

	public Vector44 Row3;

	public static readonly Matrix4 Identity = new Matrix4(new Vector44(1f, 0f, 0f, 0f), new Vector44(0f, 1f, 0f, 0f), new Vector44(0f, 0f, 1f, 0f), new Vector44(0f, 0f, 0f, 1f));

	public static readonly Matrix4 Zero = default(Matrix4);

	public static Matrix4 Empty => Zero;

	public static Matrix4 IdentityMatrix => Identity;

	public Matrix4(Vector44 row0, Vector44 row1, Vector44 row2, Vector44 row3)
	{
		Row0 = row0;
		Row1 = row1;
		Row2 = row2;
		Row3 = row3;
	}

	public Matrix4(float m00, float m01, float m02, float m03, float m10, float m11, float m12, float m13, float m20, float m21, float m22, float m23, float m30, float m31, float m32, float m33)
		: this(new Vector44(m00, m01, m02, m03), new Vector44(m10, m11, m12, m13), new Vector44(m20, m21, m22, m23), new Vector44(m30, m31, m32, m33))
	{
	}

	public float this[int row, int column]
	{
		get => GetRow(row)[column];
		set
		{
			Vector44 r = GetRow(row);
			r[column] = value;
			SetRow(row, r);
		}
	}

	private Vector44 GetRow(int row) => row == 0 ? Row0 : row == 1 ? Row1 : row == 2 ? Row2 : row == 3 ? Row3 : throw new IndexOutOfRangeException();

	private void SetRow(int row, Vector44 value)
	{
		if (row == 0) Row0 = value;
		else if (row == 1) Row1 = value;
		else if (row == 2) Row2 = value;
		else if (row == 3) Row3 = value;
		else throw new IndexOutOfRangeException();
	}

	public void SetRow0(Vector44 value) => Row0 = value;

	public void SetRow1(Vector44 value) => Row1 = value;

	public void SetRow2(Vector44 value) => Row2 = value;

	public void SetRow3(Vector44 value) => Row3 = value;

	public Vector33 ExtractTranslation() => Row3.Xyz();

	public Vector33 GetTranslation() => ExtractTranslation();

	public float GetM11() => Row0.X;

	public float GetM12() => Row0.Y;

	public float GetM13() => Row0.Z;

	public float GetM21() => Row1.X;

	public float GetM22() => Row1.Y;

	public float GetM23() => Row1.Z;

	public float GetM31() => Row2.X;

	public float GetM32() => Row2.Y;

	public float GetM33() => Row2.Z;

	/// <summary>The scale along X, negative when the matrix mirrors (an odd number of flipped axes).</summary>
	public float GetScaleX() => Math.Sign(Vector33.Dot(Row0.Xyz(), Vector33.Cross(Row1.Xyz(), Row2.Xyz()))) * Row0.Xyz().Length();

	public float GetScaleY() => Row1.Xyz().Length();

	public float GetScaleZ() => Row2.Xyz().Length();

	/// <summary>The matrix that carries normals along with this one: the transposed inverse, without translation.</summary>
	public Matrix4 GetNormalMatrix()
	{
		Matrix4 m = this;
		m.Row3 = new Vector44(0f, 0f, 0f, 1f);
		return Transpose(Invert(m));
	}

	public void Transpose() => this = Transpose(this);

	public static Matrix4 Transpose(Matrix4 m)
	{
		return new Matrix4(m.Row0.X, m.Row1.X, m.Row2.X, m.Row3.X, m.Row0.Y, m.Row1.Y, m.Row2.Y, m.Row3.Y, m.Row0.Z, m.Row1.Z, m.Row2.Z, m.Row3.Z, m.Row0.W, m.Row1.W, m.Row2.W, m.Row3.W);
	}

	public void Invert() => this = Invert(this);

	public Matrix4 Inverted() => Invert(this);

	/// <summary>The inverse by Gauss-Jordan elimination with partial pivoting; a singular matrix throws.</summary>
	public static Matrix4 Invert(Matrix4 m)
	{
		float[,] a = new float[4, 8];
		for (int i = 0; i < 4; i++)
		{
			for (int j = 0; j < 4; j++)
			{
				a[i, j] = m[i, j];
			}
			a[i, i + 4] = 1f;
		}
		for (int c = 0; c < 4; c++)
		{
			int pivot = c;
			for (int r = c + 1; r < 4; r++)
			{
				if (Math.Abs(a[r, c]) > Math.Abs(a[pivot, c])) pivot = r;
			}
			if (a[pivot, c] == 0f)
			{
				throw new InvalidOperationException("Matrix is singular and cannot be inverted.");
			}
			for (int j = 0; j < 8; j++)
			{
				float t = a[c, j];
				a[c, j] = a[pivot, j];
				a[pivot, j] = t;
			}
			float scale = 1f / a[c, c];
			for (int j = 0; j < 8; j++) a[c, j] *= scale;
			for (int r = 0; r < 4; r++)
			{
				if (r == c || a[r, c] == 0f) continue;
				float f = a[r, c];
				for (int j = 0; j < 8; j++) a[r, j] -= f * a[c, j];
			}
		}
		Matrix4 result = default(Matrix4);
		for (int i = 0; i < 4; i++)
		{
			for (int j = 0; j < 4; j++) result[i, j] = a[i, j + 4];
		}
		return result;
	}

	public static Matrix4 CreateTranslation(float x, float y, float z)
	{
		Matrix4 result = Identity;
		result.Row3 = new Vector44(x, y, z, 1f);
		return result;
	}

	public static Matrix4 CreateTranslation(Vector33 v) => CreateTranslation(v.X, v.Y, v.Z);

	public static Matrix4 Translation(Vector33 v) => CreateTranslation(v);

	public static Matrix4 Translation(float x, float y, float z) => CreateTranslation(x, y, z);

	public static Matrix4 CreateScale(float x, float y, float z)
	{
		Matrix4 result = Identity;
		result.Row0.X = x;
		result.Row1.Y = y;
		result.Row2.Z = z;
		return result;
	}

	public static Matrix4 CreateScale(float scale) => CreateScale(scale, scale, scale);

	public static Matrix4 CreateScale(Vector33 scale) => CreateScale(scale.X, scale.Y, scale.Z);

	public static Matrix4 Scale(float x, float y, float z) => CreateScale(x, y, z);

	public static Matrix4 Scale(float scale) => CreateScale(scale);

	public static Matrix4 Scale(Vector33 scale) => CreateScale(scale);

	public static Matrix4 CreateRotationX(float angle)
	{
		float c = (float)Math.Cos(angle);
		float s = (float)Math.Sin(angle);
		Matrix4 result = Identity;
		result.Row1 = new Vector44(0f, c, s, 0f);
		result.Row2 = new Vector44(0f, -s, c, 0f);
		return result;
	}

	public static Matrix4 CreateRotationY(float angle)
	{
		float c = (float)Math.Cos(angle);
		float s = (float)Math.Sin(angle);
		Matrix4 result = Identity;
		result.Row0 = new Vector44(c, 0f, -s, 0f);
		result.Row2 = new Vector44(s, 0f, c, 0f);
		return result;
	}

	public static Matrix4 CreateRotationZ(float angle)
	{
		float c = (float)Math.Cos(angle);
		float s = (float)Math.Sin(angle);
		Matrix4 result = Identity;
		result.Row0 = new Vector44(c, s, 0f, 0f);
		result.Row1 = new Vector44(-s, c, 0f, 0f);
		return result;
	}

	public static Matrix4 RotationZ(float angle) => CreateRotationZ(angle);

	/// <summary>A rotation by angle radians about axis (right-handed, counter-clockwise looking down the axis).</summary>
	public static Matrix4 CreateFromAxisAngle(Vector33 axis, float angle)
	{
		axis.Normalize();
		float c = (float)Math.Cos(-angle);
		float s = (float)Math.Sin(-angle);
		float t = 1f - c;
		float x = axis.X, y = axis.Y, z = axis.Z;
		return new Matrix4(
			t * x * x + c, t * x * y - s * z, t * x * z + s * y, 0f,
			t * x * y + s * z, t * y * y + c, t * y * z - s * x, 0f,
			t * x * z - s * y, t * y * z + s * x, t * z * z + c, 0f,
			0f, 0f, 0f, 1f);
	}

	public static Matrix4 CreateFromQuaternion(Rotation rotation)
	{
		rotation.ToAxisAngle(out Vector33 axis, out float angle);
		return CreateFromAxisAngle(axis, angle);
	}

	/// <summary>The rotation part of the matrix, its rows first freed of scale.</summary>
	public Rotation ExtractRotation()
	{
		Vector33 r0 = Row0.Xyz().Normalized();
		Vector33 r1 = Row1.Xyz().Normalized();
		Vector33 r2 = Row2.Xyz().Normalized();
		float trace = r0.X + r1.Y + r2.Z;
		Rotation q;
		if (trace > 0f)
		{
			float s = (float)Math.Sqrt(trace + 1f) * 2f;
			q = new Rotation((r1.Z - r2.Y) / s, (r2.X - r0.Z) / s, (r0.Y - r1.X) / s, 0.25f * s);
		}
		else if (r0.X > r1.Y && r0.X > r2.Z)
		{
			float s = (float)Math.Sqrt(1f + r0.X - r1.Y - r2.Z) * 2f;
			q = new Rotation(0.25f * s, (r1.X + r0.Y) / s, (r2.X + r0.Z) / s, (r1.Z - r2.Y) / s);
		}
		else if (r1.Y > r2.Z)
		{
			float s = (float)Math.Sqrt(1f + r1.Y - r0.X - r2.Z) * 2f;
			q = new Rotation((r1.X + r0.Y) / s, 0.25f * s, (r2.Y + r1.Z) / s, (r2.X - r0.Z) / s);
		}
		else
		{
			float s = (float)Math.Sqrt(1f + r2.Z - r0.X - r1.Y) * 2f;
			q = new Rotation((r2.X + r0.Z) / s, (r2.Y + r1.Z) / s, 0.25f * s, (r0.Y - r1.X) / s);
		}
		return q;
	}

	public static Matrix4 CreateOrthographicOffCenter(float left, float right, float bottom, float top, float zNear, float zFar)
	{
		Matrix4 result = Identity;
		result.Row0.X = 2f / (right - left);
		result.Row1.Y = 2f / (top - bottom);
		result.Row2.Z = -2f / (zFar - zNear);
		result.Row3 = new Vector44(-(right + left) / (right - left), -(top + bottom) / (top - bottom), -(zFar + zNear) / (zFar - zNear), 1f);
		return result;
	}

	public static Matrix4 CreateOrthographic(float width, float height, float zNear, float zFar)
	{
		return CreateOrthographicOffCenter(-width / 2f, width / 2f, -height / 2f, height / 2f, zNear, zFar);
	}

	public static Matrix4 CreatePerspectiveFieldOfView(float fovy, float aspect, float zNear, float zFar)
	{
		float yMax = zNear * (float)Math.Tan(0.5f * fovy);
		float xMax = yMax * aspect;
		Matrix4 result = Zero;
		result.Row0.X = zNear / xMax;
		result.Row1.Y = zNear / yMax;
		result.Row2 = new Vector44(0f, 0f, -(zFar + zNear) / (zFar - zNear), -1f);
		result.Row3.Z = -2f * zFar * zNear / (zFar - zNear);
		return result;
	}

	/// <summary>A view matrix for a camera at eye looking at target, with up giving the screen's vertical.</summary>
	public static Matrix4 LookAt(Vector33 eye, Vector33 target, Vector33 up)
	{
		Vector33 z = (eye - target).Normalized();
		Vector33 x = Vector33.Cross(up, z).Normalized();
		Vector33 y = Vector33.Cross(z, x).Normalized();
		return new Matrix4(
			x.X, y.X, z.X, 0f,
			x.Y, y.Y, z.Y, 0f,
			x.Z, y.Z, z.Z, 0f,
			-Vector33.Dot(x, eye), -Vector33.Dot(y, eye), -Vector33.Dot(z, eye), 1f);
	}

	public static Matrix4 CreateLookAt(Vector33 eye, Vector33 target, Vector33 up) => LookAt(eye, target, up);

	public static Matrix4 Mult(Matrix4 a, Matrix4 b)
	{
		Matrix4 result = default(Matrix4);
		for (int i = 0; i < 4; i++)
		{
			for (int j = 0; j < 4; j++)
			{
				result[i, j] = a[i, 0] * b[0, j] + a[i, 1] * b[1, j] + a[i, 2] * b[2, j] + a[i, 3] * b[3, j];
			}
		}
		return result;
	}

	public static Matrix4 operator *(Matrix4 a, Matrix4 b) => Mult(a, b);

	public static bool operator ==(Matrix4 a, Matrix4 b) => a.Equals(b);

	public static bool operator !=(Matrix4 a, Matrix4 b) => !a.Equals(b);

	public bool Equals(Matrix4 other) => Row0 == other.Row0 && Row1 == other.Row1 && Row2 == other.Row2 && Row3 == other.Row3;

	public override bool Equals(object obj) => obj is Matrix4 m && Equals(m);

	public override int GetHashCode() => ((Row0.GetHashCode() * 397 ^ Row1.GetHashCode()) * 397 ^ Row2.GetHashCode()) * 397 ^ Row3.GetHashCode();

	public override string ToString() => $"{Row0}\n{Row1}\n{Row2}\n{Row3}";
}
