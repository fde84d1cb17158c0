/*
 * Reads back the same range of types as ISettingSetter, one method per type. C# can't choose an
 * overload by return type alone, so each type gets its own name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using SkiaSharp;

public interface ISettingsReader
{
    bool ReadBool();
    short ReadShort();
    /// <summary>
    /// T can't be inferred without an argument, so callers name it, as in ReadList&lt;Foo&gt;().
    /// </summary>
    List<T> ReadList<T>() where T : IPropertyHost;
    T ReadObject<T>() where T : IPropertyHost;
    List<Guid> ReadGuidList();
    List<int> ReadIntList();
    List<List<ContourPoint>> ReadContours();
    Dictionary<float, List<List<Edge2>>> ReadEdgeLayers();
    MiteZa.objects.FSupportGeometryType ReadSupportGeometryType();
    int[] ReadIntArray();
    byte[] ReadByteArray();
    float[] ReadFloatArray();
    double[] ReadDoubleArray();
    string ReadString();
    string ReadText();
    Guid ReadGuid();
    Color ReadColor();
    SKColor ReadSkColor();
    Triangle3[] ReadTriangles();
    Quad2[] ReadQuads();
    Vector33[] ReadVector3Array();
    Vector2[] ReadVector2Array();
    /// <summary>
    /// ReadFlag and ReadBool both return bool, as do ReadInt16 and ReadShort for short and ReadText
    /// and ReadString for string, under separate names.
    /// </summary>
    bool ReadFlag();
    int ReadInt();
    short ReadInt16();
    byte ReadByte();
    float ReadFloat();
    double ReadDouble();
    uint ReadUInt();
    long ReadLong();
    Vector2 ReadVector2();
    Vector33 ReadVector3();
    Vector44 ReadVector4();
    Matrix4 ReadMatrix();
    BoundingBox2 ReadBoundingBox();
}
