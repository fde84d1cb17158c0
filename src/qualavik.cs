/*
 * Defines four pieces: an undoable edit that swaps beams and diagram nodes on an owner, a Graphics
 * extension that fills rounded rectangles, an overlay scene of fixed guide lines, and an importer
 * for XML print requests that list STL files. The edit holds a "front" set and a "back" set. Redo
 * removes the back set and adds the front set, and Undo does the reverse; both then queue scene
 * work for the owner's model. The importer's Run loads the request into a field and imports each
 * listed file. QueueCopyCommand later reads that same field, matching each model to its request
 * entry by position.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using SkiaSharp;

/// <summary>
/// The four lists are stored and returned by reference, so a caller that edits a list got from a
/// getter changes what later Redo and Undo calls apply.
/// </summary>
public sealed class ItemCollector : ActionBase2, Component
{
    private BaseSpruce spruce;
    private System.Collections.Generic.List<Beam> frontItems = new System.Collections.Generic.List<Beam>();
    private System.Collections.Generic.List<Beam> backItems = new System.Collections.Generic.List<Beam>();
    private System.Collections.Generic.List<DiagramNode> frontLinks = new System.Collections.Generic.List<DiagramNode>();
    private System.Collections.Generic.List<DiagramNode> backLinks = new System.Collections.Generic.List<DiagramNode>();

    public ItemCollector(BaseSpruce owner)
    {
        SetSpruce(owner);
    }

    private BaseSpruce GetSpruce()
    {
        return spruce;
    }

    private void SetSpruce(BaseSpruce value)
    {
        spruce = value;
    }

    public System.Collections.Generic.List<Beam> GetFrontItems()
    {
        return frontItems;
    }

    public void SetFrontItems(System.Collections.Generic.List<Beam> value)
    {
        frontItems = value;
    }

    public System.Collections.Generic.List<Beam> GetBackItems()
    {
        return backItems;
    }

    public void SetBackItems(System.Collections.Generic.List<Beam> value)
    {
        backItems = value;
    }

    public System.Collections.Generic.List<DiagramNode> GetFrontLinks()
    {
        return frontLinks;
    }

    public void SetFrontLinks(System.Collections.Generic.List<DiagramNode> value)
    {
        frontLinks = value;
    }

    public System.Collections.Generic.List<DiagramNode> GetBackLinks()
    {
        return backLinks;
    }

    public void SetBackLinks(System.Collections.Generic.List<DiagramNode> value)
    {
        backLinks = value;
    }

    /// <summary>
    /// Removals come before additions, and Undo runs the exact mirror sequence. A Redo followed by
    /// an Undo therefore leaves the owner with the back set again.
    /// </summary>
    public void Redo()
    {
        foreach (Beam beam in GetBackItems())
        {
            GetSpruce().RemoveElement(beam);
        }
        foreach (DiagramNode node in GetBackLinks())
        {
            GetSpruce().RemoveNode(node);
        }
        foreach (DiagramNode node in GetFrontLinks())
        {
            GetSpruce().AddNode(node);
        }
        foreach (Beam beam in GetFrontItems())
        {
            GetSpruce().AddElement(beam);
        }
        // Update, refresh and rebuild are queued only when the owner has a model; with no model,
        // the elements and nodes still change but no scene work is queued.
        if (GetSpruce().Model() != null)
        {
            Workspace.Scene.AddPendingUpdate(GetSpruce().Model());
            Workspace.Scene.AddPendingRefresh(GetSpruce().Model());
            Workspace.Scene.AddPendingRebuild(GetSpruce().Model());
        }
    }

    /// <summary>
    /// Mirrors Redo: the front beams and nodes come out, then the back nodes and beams go back in.
    /// </summary>
    public void Undo()
    {
        foreach (Beam beam in GetFrontItems())
        {
            GetSpruce().RemoveElement(beam);
        }
        foreach (DiagramNode node in GetFrontLinks())
        {
            GetSpruce().RemoveNode(node);
        }
        foreach (DiagramNode node in GetBackLinks())
        {
            GetSpruce().AddNode(node);
        }
        foreach (Beam beam in GetBackItems())
        {
            GetSpruce().AddElement(beam);
        }
        if (GetSpruce().Model() != null)
        {
            Workspace.Scene.AddPendingUpdate(GetSpruce().Model());
            Workspace.Scene.AddPendingRefresh(GetSpruce().Model());
            Workspace.Scene.AddPendingRebuild(GetSpruce().Model());
        }
    }

    /// <summary>
    /// A first application and a later redo do exactly the same work.
    /// </summary>
    public void Apply()
    {
        Redo();
    }

    public string GetDescription()
    {
        // The description is a table string followed directly by the owner's object name.
        string prefix = StringTable.lkx(-1394803247);
        string description = prefix + GetSpruce().GetObjectName();
        return description;
    }
}

internal static class GraphicsExtensions
{
    /// <summary>
    /// Picks one of three shapes. A radius of zero or less gives a plain rectangle. A radius of at
    /// least half the shorter side gives a capsule. For example, 100x40 bounds with radius 20 or
    /// more become a capsule, since 40 / 2 = 20.
    /// </summary>
    private static GraphicsPath CreateRoundedRectPath(this Graphics graphics, RectangleF bounds, float radius)
    {
        GraphicsPath path = new GraphicsPath();
        if (radius <= 0.0f)
        {
            path.AddRectangle(bounds);
            path.CloseFigure();
            return path;
        }
        else if (radius >= Math.Min(bounds.Width, bounds.Height) / 2.0)
        {
            return CreateCapsulePath(graphics, bounds);
        }
        else
        {
            // The corner arc box is reused and moved around the corners: top-left (180°),
            // top-right (270°), bottom-right (0°) and bottom-left (90°). Each arc sweeps 90°, so
            // consecutive arcs join into one outline. With 100x40 bounds and radius 10, each box
            // is 20x20.
            float diameter = radius * 2.0f;
            SizeF size = new SizeF(diameter, diameter);
            RectangleF arc = new RectangleF(bounds.Location, size);
            path.AddArc(arc, 180.0f, 90.0f);
            arc.X = bounds.Right - diameter;
            path.AddArc(arc, 270.0f, 90.0f);
            arc.Y = bounds.Bottom - diameter;
            path.AddArc(arc, 0.0f, 90.0f);
            arc.X = bounds.Left;
            path.AddArc(arc, 90.0f, 90.0f);
            path.CloseFigure();
            return path;
        }
    }

    /// <summary>
    /// A wider box gets half circles at its left and right ends, a taller box gets them at its top
    /// and bottom, and a square gets a full circle. For 100x40, the diameter is 40, with arcs at
    /// x=0 and x=60.
    /// </summary>
    private static GraphicsPath CreateCapsulePath(this Graphics graphics, RectangleF bounds)
    {
        float diameter = default;
        RectangleF arc = default;
        GraphicsPath path = new GraphicsPath();
        try
        {
            if (bounds.Width > bounds.Height)
            {
                float height = bounds.Height;
                diameter = height;
                SizeF size = new SizeF(diameter, diameter);
                RectangleF start = new RectangleF(bounds.Location, size);
                arc = start;
                path.AddArc(arc, 90.0f, 180.0f);
                arc.X = bounds.Right - diameter;
                path.AddArc(arc, 270.0f, 180.0f);
            }
            else if (bounds.Width < bounds.Height)
            {
                diameter = bounds.Width;
                SizeF size = new SizeF(diameter, diameter);
                arc = new RectangleF(bounds.Location, size);
                path.AddArc(arc, 180.0f, 180.0f);
                arc.Y = bounds.Bottom - diameter;
                path.AddArc(arc, 0.0f, 180.0f);
            }
            else
            {
                path.AddEllipse(bounds);
            }
        }
        catch
        {
            path.AddEllipse(bounds);
        }
        finally
        {
            path.CloseFigure();
        }
        return path;
    }

    /// <summary>
    /// The smoothing mode is switched to anti-aliasing only for this fill and then put back, so the
    /// caller's setting is unchanged afterwards.
    /// </summary>
    public static void FillRoundedRect(this Graphics graphics, Brush brush, float x, float y, float width, float height, float radius)
    {
        RectangleF rect = new RectangleF(x, y, width, height);
        using (GraphicsPath path = CreateRoundedRectPath(graphics, rect, radius))
        {
            SmoothingMode previousMode = graphics.SmoothingMode;
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            graphics.FillPath(brush, path);
            graphics.SmoothingMode = previousMode;
        }
    }
}

internal sealed class GuideOverlay : SceneBase
{
    public GuideOverlay(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        // Every coordinate lies between 0 and 1. The shapes are a dashed diagonal, two vertical
        // lines at 0.2 and 0.8, and two thicker short segments along 0.95 at the left and right
        // edges.
        DrawDashedLine(0.2f, 0.3f, 0.8f, 0.8f, SKColors.DimGray, 2.0f);
        DrawLine(0.2f, 0.2f, 0.2f, 1f, RenderDefaults.GetForeColor(), 2f);
        DrawLine(0.8f, 0.2f, 0.8f, 1f, RenderDefaults.GetForeColor(), 2f);
        DrawLine(0.0f, 0.95f, 0.3f, 0.95f, RenderDefaults.GetButtonColor(), 3.0f);
        DrawLine(0.7f, 0.95f, 1.0f, 0.95f, RenderDefaults.GetButtonColor(), 3.0f);
    }
}

[Command(".printrequest, (Exocad importer)", SettingsCategory.Open, "\nExocad can export a file with a .printrequest extension. This file is an \nxml file that contains information about the .stl models to load, their location on the disk and their orientation. \nCurrent implementation only imports files with rotational orientation. The path to the .printRequest file can be passed to the program over the command line as the first argument.\n", 0)]
internal sealed class ExocadRequestImporter : ImporterBase
{
    /// <summary>
    /// Set only by a successful Run; QueueCopyCommand reads entries from it, so it depends on Run
    /// having completed first.
    /// </summary>
    private GarleRio.PrintRequest request;

    public ExocadRequestImporter(CompletionCallback callback, LogMessageHandler log, string path) : base(callback, log, path)
    {
        refreshAfterImport = true;
    }

    protected override void Run()
    {
        // An empty path throws, while unreadable or empty content is reported through the
        // dispatcher instead.
        if (string.IsNullOrEmpty(FilePath))
        {
            throw new ArgumentNullException(StringTable.lkx(-1394798753));
        }
        try
        {
            using (var fileStream = new FileStream(FilePath, FileMode.Open, FileAccess.Read))
            {
                var serializer = new XmlSerializer(typeof(GarleRio.PrintRequest));
                var printRequest = (GarleRio.PrintRequest)serializer.Deserialize(fileStream);
                fileStream.Close();

                request = printRequest;
            }
        }
        catch (Exception ex)
        {
            // A failed parse reports false with the exception text and stops before any model is
            // read.
            Dispatcher?.Invoke(false, this, ResourceStrings.FileImportFailed() + StringTable.lkx(-1394825670) + ex.Message);
            return;
        }
        // A deserializer that produces null is reported as an empty file.
        if (request == null)
        {
            Dispatcher?.Invoke(false, this, ResourceStrings.FileImportFailed() + StringTable.lkx(-1394825670) + ResourceStrings.FileEmpty());
            return;
        }
        // Iterating a copy made by ToList lets missing entries be removed from the request's own
        // list inside the loop without breaking the enumeration.
        foreach (FileEntry stlFile in request.GetItems().ToList())
        {
            // FileName is updated per entry before the existence check, so it names the file
            // currently being processed.
            FileName = Path.GetFileName(stlFile.GetPath());
            // A missing model file is logged and skipped, so one bad entry does not abort the rest
            // of the request; its entry leaves the request, so the entries stay in step with the
            // imported models.
            if (!File.Exists(stlFile.GetPath()))
            {
                AddResultMessage(ResourceStrings.FileNotFound() + Environment.NewLine + stlFile.GetPath());
                request.GetItems().Remove(stlFile);
                continue;
            }
            using (var fileStream = File.OpenRead(stlFile.GetPath()))
            {
                // The same open stream is handed to either the text reader or the binary reader.
                // The continue still leaves through both using blocks, so the stream is disposed
                // on that path too.
                if (IsAsciiFormat(fileStream))
                {
                    using (var reader = new StreamReader(fileStream, Encoding.ASCII, true))
                    {
                        ReadAscii(reader);
                    }

                    continue;
                }

                using (var reader = new BinaryReader(fileStream, Encoding.ASCII))
                {
                    ReadBinary(reader);
                }
            }
        }
    }

    public override void QueueCopyCommand(StlModel model)
    {
        // The model's position in ImportedObjects is used as the index into the request's entries, so models
        // must be added in the same order as the entries are listed.
        var index = ImportedObjects.IndexOf(model);
        Matrix4 m = request.GetItems()[index].GetInfo().ToMatrix();
        // The orientation matrix from the request is transposed before it is applied to
        // the model's first element.
        m.Transpose();
        model.GetMeshItems().First().AppendTransform(m);
        // The copy command is only queued here; it takes effect when the batch is run.
        CommandBatch.Add(new CopyItem(model));
    }
}
