using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using SkiaSharp;

/// <summary>
/// Reads a project file written by BinarySettingWriter. An object's FTypes tag picks the class that
/// carries the same ModelTypeAttribute; the class is made with its parameterless constructor and
/// reads its own fields in Detach.
/// </summary>
public sealed class FBuffer : ISettingsReader, IDisposable
{
    private static Dictionary<short, List<Type>> typesByCode;

    private readonly BinaryReader reader;

    public FBuffer(Stream stream)
    {
        reader = new BinaryReader(stream, System.Text.Encoding.UTF8, true);
    }

    public void Dispose()
    {
        reader.Dispose();
    }

    private static Type FindType(short code, Type expected)
    {
        if (typesByCode == null)
        {
            typesByCode = new Dictionary<short, List<Type>>();
            foreach (Type type in typeof(FBuffer).Assembly.GetTypes())
            {
                ModelTypeAttribute attribute = type.GetCustomAttribute<ModelTypeAttribute>(false);
                if (attribute != null && !type.IsAbstract)
                {
                    if (!typesByCode.TryGetValue(attribute.FileTypeCode, out List<Type> list))
                    {
                        typesByCode[attribute.FileTypeCode] = list = new List<Type>();
                    }
                    list.Add(type);
                }
            }
        }
        if (typesByCode.TryGetValue(code, out List<Type> candidates))
        {
            Type type = candidates.FirstOrDefault(expected.IsAssignableFrom);
            if (type != null)
            {
                return type;
            }
        }
        throw new InvalidDataException("Unknown object type " + code + " where " + expected.Name + " was expected");
    }

    private int ReadCount()
    {
        int count = reader.ReadInt32();
        if (count > reader.BaseStream.Length)
        {
            throw new InvalidDataException("Damaged project file");
        }
        return count;
    }

    public bool ReadBool() => reader.ReadBoolean();
    public bool ReadFlag() => reader.ReadBoolean();
    public short ReadShort() => reader.ReadInt16();
    public short ReadInt16() => reader.ReadInt16();
    public int ReadInt() => reader.ReadInt32();
    public byte ReadByte() => reader.ReadByte();
    public float ReadFloat() => reader.ReadSingle();
    public double ReadDouble() => reader.ReadDouble();
    public uint ReadUInt() => reader.ReadUInt32();
    public long ReadLong() => reader.ReadInt64();

    public List<T> ReadList<T>() where T : IPropertyHost
    {
        int count = ReadCount();
        if (count < 0)
        {
            return null;
        }
        List<T> list = new List<T>(count);
        for (int i = 0; i < count; i++)
        {
            list.Add(ReadObject<T>());
        }
        return list;
    }

    public T ReadObject<T>() where T : IPropertyHost
    {
        short code = reader.ReadInt16();
        if (code == -1)
        {
            return default(T);
        }
        T value = (T)Activator.CreateInstance(FindType(code, typeof(T)), true);
        value.Detach(this);
        return value;
    }

    public List<Guid> ReadGuidList()
    {
        int count = ReadCount();
        return count < 0 ? null : Enumerable.Range(0, count).Select(i => ReadGuid()).ToList();
    }

    public List<int> ReadIntList()
    {
        int count = ReadCount();
        return count < 0 ? null : Enumerable.Range(0, count).Select(i => reader.ReadInt32()).ToList();
    }

    public List<List<ContourPoint>> ReadContours()
    {
        int count = ReadCount();
        if (count < 0)
        {
            return null;
        }
        List<List<ContourPoint>> loops = new List<List<ContourPoint>>(count);
        for (int i = 0; i < count; i++)
        {
            int n = ReadCount();
            List<ContourPoint> loop = new List<ContourPoint>(n);
            for (int j = 0; j < n; j++)
            {
                loop.Add(new ContourPoint(reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32()));
            }
            loops.Add(loop);
        }
        return loops;
    }

    public Dictionary<float, List<List<Edge2>>> ReadEdgeLayers()
    {
        int count = ReadCount();
        if (count < 0)
        {
            return null;
        }
        Dictionary<float, List<List<Edge2>>> layers = new Dictionary<float, List<List<Edge2>>>(count);
        for (int i = 0; i < count; i++)
        {
            float key = reader.ReadSingle();
            int loopCount = ReadCount();
            List<List<Edge2>> loops = new List<List<Edge2>>(loopCount);
            for (int j = 0; j < loopCount; j++)
            {
                int n = ReadCount();
                List<Edge2> loop = new List<Edge2>(n);
                for (int k = 0; k < n; k++)
                {
                    loop.Add(new Edge2(ReadVector3(), ReadVector3()));
                }
                loops.Add(loop);
            }
            layers[key] = loops;
        }
        return layers;
    }

    public MiteZa.objects.FSupportGeometryType ReadSupportGeometryType() => (MiteZa.objects.FSupportGeometryType)reader.ReadInt32();

    public int[] ReadIntArray()
    {
        int count = ReadCount();
        return count < 0 ? null : Enumerable.Range(0, count).Select(i => reader.ReadInt32()).ToArray();
    }

    public byte[] ReadByteArray()
    {
        int count = ReadCount();
        return count < 0 ? null : reader.ReadBytes(count);
    }

    public float[] ReadFloatArray()
    {
        int count = ReadCount();
        return count < 0 ? null : Enumerable.Range(0, count).Select(i => reader.ReadSingle()).ToArray();
    }

    public double[] ReadDoubleArray()
    {
        int count = ReadCount();
        return count < 0 ? null : Enumerable.Range(0, count).Select(i => reader.ReadDouble()).ToArray();
    }

    public string ReadString() => reader.ReadBoolean() ? reader.ReadString() : null;

    public string ReadText() => ReadString();

    public Guid ReadGuid() => new Guid(reader.ReadBytes(16));

    public Color ReadColor() => Color.FromArgb(reader.ReadInt32());

    public SKColor ReadSkColor() => new SKColor(reader.ReadUInt32());

    public Triangle3[] ReadTriangles()
    {
        int count = ReadCount();
        if (count < 0)
        {
            return null;
        }
        Triangle3[] triangles = new Triangle3[count];
        for (int i = 0; i < count; i++)
        {
            Vector33 normal = ReadVector3();
            int v0 = reader.ReadInt32(), v1 = reader.ReadInt32(), v2 = reader.ReadInt32();
            int n0 = reader.ReadInt32(), n1 = reader.ReadInt32(), n2 = reader.ReadInt32();
            triangles[i] = new Triangle3(v0, v1, v2, normal, n0, n1, n2);
        }
        return triangles;
    }

    public Quad2[] ReadQuads()
    {
        int count = ReadCount();
        return count < 0 ? null : Enumerable.Range(0, count).Select(i => new Quad2(reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32())).ToArray();
    }

    public Vector33[] ReadVector3Array()
    {
        int count = ReadCount();
        return count < 0 ? null : Enumerable.Range(0, count).Select(i => ReadVector3()).ToArray();
    }

    public Vector2[] ReadVector2Array()
    {
        int count = ReadCount();
        return count < 0 ? null : Enumerable.Range(0, count).Select(i => ReadVector2()).ToArray();
    }

    public Vector2 ReadVector2() => new Vector2(reader.ReadSingle(), reader.ReadSingle());

    public Vector33 ReadVector3() => new Vector33(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());

    public Vector44 ReadVector4() => new Vector44(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());

    public Matrix4 ReadMatrix()
    {
        float[] m = Enumerable.Range(0, 16).Select(i => reader.ReadSingle()).ToArray();
        return new Matrix4(m[0], m[1], m[2], m[3], m[4], m[5], m[6], m[7], m[8], m[9], m[10], m[11], m[12], m[13], m[14], m[15]);
    }

    public BoundingBox2 ReadBoundingBox()
    {
        if (!reader.ReadBoolean())
        {
            return null;
        }
        Vector33 min = ReadVector3();
        return new BoundingBox2(min, ReadVector3());
    }
}
