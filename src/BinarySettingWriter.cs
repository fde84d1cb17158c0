using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using SkiaSharp;

/// <summary>
/// Writes a project file: plain values in little-endian binary, objects as their FTypes tag (from
/// ModelTypeAttribute) followed by what their Attach writes. FBuffer reads it back.
/// </summary>
public sealed class BinarySettingWriter : ISettingSetter, IDisposable
{
    private readonly BinaryWriter writer;

    public BinarySettingWriter(Stream stream)
    {
        writer = new BinaryWriter(stream, System.Text.Encoding.UTF8, true);
    }

    public void Dispose()
    {
        writer.Flush();
        writer.Dispose();
    }

    /// <summary>
    /// The tag that FBuffer maps back to the class; -1 stands for null.
    /// </summary>
    internal static short GetTypeCode(Type type)
    {
        ModelTypeAttribute attribute = type.GetCustomAttribute<ModelTypeAttribute>(false);
        if (attribute == null)
        {
            throw new InvalidDataException("No ModelType for " + type.Name);
        }
        return attribute.FileTypeCode;
    }

    public void SetShort(short value) => writer.Write(value);

    public void Write<T>(List<T> value) where T : IPropertyHost
    {
        writer.Write(value == null ? -1 : value.Count);
        if (value != null)
        {
            foreach (T item in value)
            {
                Write(item);
            }
        }
    }

    public void Write<T>(T value) where T : IPropertyHost
    {
        if (value == null)
        {
            writer.Write((short)-1);
            return;
        }
        writer.Write(GetTypeCode(value.GetType()));
        value.Attach(this);
    }

    public void Write(MiteZa.objects.FSupportGeometryType value) => writer.Write((int)value);

    public void Write(List<Guid> value)
    {
        writer.Write(value == null ? -1 : value.Count);
        if (value != null)
        {
            value.ForEach(Write);
        }
    }

    public void Write(List<int> value)
    {
        writer.Write(value == null ? -1 : value.Count);
        if (value != null)
        {
            value.ForEach(writer.Write);
        }
    }

    public void Write(List<List<ContourPoint>> value)
    {
        writer.Write(value == null ? -1 : value.Count);
        if (value == null)
        {
            return;
        }
        foreach (List<ContourPoint> loop in value)
        {
            writer.Write(loop.Count);
            foreach (ContourPoint p in loop)
            {
                writer.Write(p.Column);
                writer.Write(p.Row);
                writer.Write(p.Level);
                writer.Write(p.Index);
            }
        }
    }

    public void Write(Dictionary<float, List<List<Edge2>>> value)
    {
        writer.Write(value == null ? -1 : value.Count);
        if (value == null)
        {
            return;
        }
        foreach (KeyValuePair<float, List<List<Edge2>>> layer in value)
        {
            writer.Write(layer.Key);
            writer.Write(layer.Value.Count);
            foreach (List<Edge2> loop in layer.Value)
            {
                writer.Write(loop.Count);
                foreach (Edge2 edge in loop)
                {
                    Write(edge.first);
                    Write(edge.second);
                }
            }
        }
    }

    public void Write(int[] value)
    {
        writer.Write(value == null ? -1 : value.Length);
        if (value != null)
        {
            Array.ForEach(value, writer.Write);
        }
    }

    public void Write(byte[] value)
    {
        writer.Write(value == null ? -1 : value.Length);
        if (value != null)
        {
            writer.Write(value);
        }
    }

    public void Write(float[] value)
    {
        writer.Write(value == null ? -1 : value.Length);
        if (value != null)
        {
            Array.ForEach(value, writer.Write);
        }
    }

    public void Write(double[] value)
    {
        writer.Write(value == null ? -1 : value.Length);
        if (value != null)
        {
            Array.ForEach(value, writer.Write);
        }
    }

    public void Write(string value)
    {
        writer.Write(value != null);
        if (value != null)
        {
            writer.Write(value);
        }
    }

    public void Write(Guid value) => writer.Write(value.ToByteArray());

    public void Write(Color value) => writer.Write(value.ToArgb());

    public void Write(SKColor value) => writer.Write((uint)value);

    public void Write(Triangle3[] value)
    {
        writer.Write(value == null ? -1 : value.Length);
        if (value == null)
        {
            return;
        }
        foreach (Triangle3 t in value)
        {
            Write(t.Normal);
            for (int i = 0; i < 3; i++)
            {
                writer.Write(t.Vertices[i]);
            }
            for (int i = 0; i < 3; i++)
            {
                writer.Write(t.Neighbors[i]);
            }
        }
    }

    public void Write(Quad2[] value)
    {
        writer.Write(value == null ? -1 : value.Length);
        if (value == null)
        {
            return;
        }
        foreach (Quad2 q in value)
        {
            writer.Write(q.First);
            writer.Write(q.Second);
            writer.Write(q.Third);
            writer.Write(q.Fourth);
        }
    }

    public void Write(Vector33[] value)
    {
        writer.Write(value == null ? -1 : value.Length);
        if (value != null)
        {
            Array.ForEach(value, Write);
        }
    }

    public void Write(Vector2[] value)
    {
        writer.Write(value == null ? -1 : value.Length);
        if (value != null)
        {
            Array.ForEach(value, Write);
        }
    }

    public void Write(bool value) => writer.Write(value);
    public void Write(int value) => writer.Write(value);
    public void Write(short value) => writer.Write(value);
    public void Write(byte value) => writer.Write(value);
    public void Write(float value) => writer.Write(value);
    public void Write(double value) => writer.Write(value);
    public void Write(uint value) => writer.Write(value);
    public void Write(long value) => writer.Write(value);

    public void Write(Vector2 value)
    {
        writer.Write(value.X);
        writer.Write(value.Y);
    }

    public void Write(Vector33 value)
    {
        writer.Write(value.X);
        writer.Write(value.Y);
        writer.Write(value.Z);
    }

    public void Write(Vector44 value)
    {
        writer.Write(value.X);
        writer.Write(value.Y);
        writer.Write(value.Z);
        writer.Write(value.W);
    }

    public void Write(Matrix4 value)
    {
        for (int row = 0; row < 4; row++)
        {
            for (int column = 0; column < 4; column++)
            {
                writer.Write(value[row, column]);
            }
        }
    }

    /// <summary>
    /// A box is stored as its two corners, or a false flag for none.
    /// </summary>
    public void Write(BoundingBox2 value)
    {
        writer.Write(value != null);
        if (value != null)
        {
            Write(value.GetMin());
            Write(value.GetMax());
        }
    }
}
