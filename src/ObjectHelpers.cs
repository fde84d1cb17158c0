/*
 * Holds three unrelated groups of helpers. Icon scenes draw simple shapes on SceneBase with
 * coordinates given between 0 and 1. A tracker stores a parent id, a target id and a label, and
 * reselects the matching attachment of the target part. Two static license checks cache a success
 * for a fixed number of minutes. Both checks share the interval but keep separate timestamps: one
 * global, and one per id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SkiaSharp;
using System.IO.MemoryMappedFiles;

internal sealed class ArcIcon : SceneBase
{
    /// <summary>
    /// The resolution is only passed on to SceneBase; this icon class, like the others, adds just
    /// DrawScene.
    /// </summary>
    public ArcIcon(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        DrawFilledArc(SKColors.Gray, 0.1f, 0.1f, 0.8f, 0.8f, 0, 180);
        DrawFilledOval(SKColors.Black, 0.1f, 0.35f, 0.8f, 0.3f);
    }
}
internal sealed class DotAndLinesIcon : SceneBase
{
    public DotAndLinesIcon(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        DrawStrokedCircle(new SKPoint(0.5f, 0.5f), 0.7f, SKColors.Black, 2);
        DrawLine(0.7f, 0.7f, 1, 1, SKColors.Black, 4);
        DrawLine(0.3f, 0.5f, 0.7f, 0.5f, SKColors.Black, 2);
    }
}

internal sealed class FrameIcon : SceneBase
{
    public FrameIcon(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        var x = SKColors.Black;
        var s = 4f;
        DrawLine(0,0, 0.4f, 0, x, s);
        DrawLine(0, 0, 0, 1, x, s);
        DrawLine(0, 1, 1, 1, x, s);
        DrawLine(1, 1, 1, 0.6f, x, s);
        var p = new SKPoint[]
        {
            new(0.3f, 0.3f),
            new(0.3f, 0.7f),
            new(0.7f, 0.7f),
        };
        DrawPolygon(p, x, false, "test");

        DrawLine(0.9f,0.1f,0.5f,0.5f,x,4);
    }
}

public sealed class SelectionTracker
{
    private Guid parentId;

    private Guid targetId;

    private string label;

    public Guid GetParentId() { return parentId; }
    public void SetParentId(Guid value) { parentId = value; }

    public Guid GetTargetId() { return targetId; }

    public void SetTargetId(Guid value) { targetId = value; }

    public string GetLabel() { return label; }

    public void SetLabel(string value) { label = value; }

    /// <summary>
    /// Deselects everything, then finds the part whose id equals the target id. A hidden part ends
    /// the method before ScheduleCleanup runs, while a missing part or a missing attachment still
    /// reaches it. The attachment is matched by parent id and selected with flags 0.
    /// </summary>
    public void SelectTargetObject()
    {
        ToolBarRegistry.DeselectAllCommand.DeselectAll(false);
        var obj = Workspace.Parts.FirstOrDefault(q => q.GetId().Equals(GetTargetId()));
        if (obj != null)
        {
            if (!obj.IsVisible())
            {
                return;
            }
            var glup = obj.GetAttachments().FirstOrDefault(q => q.GetId() == GetParentId());
            if (glup != null)
            {
                glup.SelectByFlags(0);
            }
        }
        AppHost.GetStorage().ScheduleCleanup(false, true);
    }
}
internal static class LicenseVerifier
{
    /// <summary>
    /// Starting in 1900 puts the first call well past the interval, so the first check that gets
    /// past the GetIsLicensed test reads the stored value.
    /// </summary>
    private static DateTime lastCheck = new DateTime(1900, 1, 1);

    /// <summary>
    /// Measured in minutes against TotalMinutes in both checks. A success less than 10 minutes
    /// after the last one returns true without reading anything.
    /// </summary>
    private static double checkInterval = 10.0;

    /// <summary>
    /// Time of the last success per id for IsLicenseValidFor; entries are added or refreshed only
    /// on success and never removed.
    /// </summary>
    private static Dictionary<Guid, DateTime> lastChecksById = new();

    public static bool IsLicenseValid()
    {
        if (!RenderDefaults.GetIsLicensed())
        {
            return true;
        }
        if ((DateTime.Now - lastCheck).TotalMinutes < checkInterval)
        {
            return true;
        }

        {
            // The stored value is read through Combine with two resource strings and compared as
            // it stands with the status message; only a match moves lastCheck forward.
            string y = AppHost.GetTheme().Combine(ResourceStrings.NameCaption(), ResourceStrings.EnterName());
            if (string.IsNullOrEmpty(y))
            {
                return false;
            }

            // A mismatch deletes the InvalidName() entry before failing. An empty value fails without
            // deleting anything.
            if (!y.Equals(RenderDefaults.GetStatusMessage()))
            {
                AppHost.GetTheme().Delete(ResourceStrings.InvalidName());
                return false;
            }

            lastCheck = DateTime.Now;
            return true;
        }
    }

    public static bool IsLicenseValidFor(string expected, Guid id)
    {
        // A recent success for this id returns early, while an unknown id or an old entry falls
        // through to a full check.
        if (lastChecksById.ContainsKey(id))
        {
            if ((DateTime.Now - lastChecksById[id]).TotalMinutes < checkInterval)
            {
                return true;
            }
        }
        {
            string stored = AppHost.GetTheme().Combine(ResourceStrings.NameCaption(), ResourceStrings.EnterName());
            if (string.IsNullOrEmpty(stored))
            {
                return false;
            }

            // Unlike IsLicenseValid, the stored value goes through all.qgq before it is compared
            // with expected.
            if (!all.qgq(stored).Equals(expected))
            {
                AppHost.GetTheme().Delete(ResourceStrings.InvalidName());
                return false;
            }

            // Records the success time for this id, so calls for the same id within the interval
            // return early.
            if (!lastChecksById.ContainsKey(id))
            {
                lastChecksById.Add(id, DateTime.Now);
            }
            else
            {
                lastChecksById[id] = DateTime.Now;
            }
            return true;
        }
    }
}

internal sealed class StructureIcon : SceneBase
{
    public StructureIcon(int reso) : base(reso)
    {
    }

    protected override void DrawScene()
    {
        // Eight points trace an outline whose lower edge has a notch between x 0.2 and 0.8, up to
        // y 0.35.
        var p = new SKPoint[]
        {
            new(0, 0),
            new(0,1),
            new(1,1),
            new(1,0.2f),
 
            new(0.8f,0),
            new(0.8f,0.35f),
            new(0.2f,0.35f),
            new(0.2f,0)
        };
        DrawPolygon(p, new SKColor(109, 209, 237), false, "test");
        DrawRectangle(0.55f, 0, 0.15f, 0.25f, new SKColor(109, 209, 237), false, 1);
        DrawRectangle(0.2f, 0.5f, 0.6f,0.35f, SKColors.White, false, 1);
        DrawLabel(SKColors.Black,"S",0.2f,0.5f,1,false);
    }
}
