/*
 * Writes values one call at a time: primitives, strings, GUIDs, colors, vectors, matrices,
 * geometry arrays, and nested property hosts or lists of them. The static type of the argument
 * picks the overload. ISettingsReader declares a Read counterpart for each type.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using SkiaSharp;

public interface ISettingSetter
{
    void SetShort(short value);
    void Write<T>(List<T> value) where T : IPropertyHost;
    /// <summary>
    /// If a type both implements IPropertyHost and has its own overload, the non-generic overload
    /// wins the tie; a List&lt;int&gt; can't bind to the generic list form, because int does not
    /// meet the constraint.
    /// </summary>
    void Write<T>(T value) where T : IPropertyHost;
    void Write(MiteZa.objects.FSupportGeometryType value);
    void Write(List<Guid> value);
    void Write(List<int> value);
    void Write(List<List<ContourPoint>> value);
    void Write(Dictionary<float, List<List<Edge2>>> value);
    void Write(int[] value);
    void Write(byte[] value);
    void Write(float[] value);
    void Write(double[] value);
    void Write(string value);
    void Write(Guid value);
    void Write(Color value);
    void Write(SKColor value);
    void Write(Triangle3[] value);
    void Write(Quad2[] value);
    void Write(Vector33[] value);
    void Write(Vector2[] value);
    void Write(bool value);
    void Write(int value);
    void Write(short value);
    void Write(byte value);
    void Write(float value);
    void Write(double value);
    void Write(uint value);
    void Write(long value);
    void Write(Vector2 value);
    void Write(Vector33 value);
    void Write(Vector44 value);
    void Write(Matrix4 value);
    void Write(BoundingBox2 value);
}
