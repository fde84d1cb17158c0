/*
 * Lists kinds of mesh defect, with Unknown as the zero value, and declares a loader that returns
 * bitmaps, raw bytes or file lists from string arguments.
 */
using System.Collections.Generic;
using SkiaSharp;

internal enum MeshIssueKind : int
{
    Unknown,
    NakedEdge,
    PlanarHole,
    NonPlanarHole,
    NonManifoldEdge,
    IntersectingFace,
    InvertedNormal,
    DegenerateFace,
    DuplicateFace,
    DisjointParts
}

internal interface IImageLoader
{
    SKBitmap LoadBitmap(string p0);

    byte[] LoadBytes(string p0);

    List<string> GetFiles(string p0);
}
