/*
 * Plans a path that moves a target polygon around a start polygon, one edge contact at a time. The
 * constructor stores its inputs, orients the start polygon when looping, and runs Plan at once.
 * Each step, FindCandidates builds candidate moves from pairs of start and target edges; the
 * active ones are evaluated and checked, and the first survivor is applied. Its offset translates
 * the target and advances the current point. The search ends when no candidate is left, when the
 * point comes back to the options' First point, or at a step limit. DrawTour, SelectNearest and
 * ComputeCost read the recorded tour afterwards.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using SkiaSharp;

internal sealed class RoutePlanner
{
    private List<Edge> segments;
    private Polygon startNode;
    private Polygon targetNode;
    private bool debugMode;
    private int initialRank;
    private int finalRank;
    private bool looping;
    /// <summary>
    /// Set to true only when the path returns to its starting point.
    /// </summary>
    public bool isClosed;
    /// <summary>
    /// Holds the offset of each chosen move, in order.
    /// </summary>
    private List<Point2D> usedPoints;
    /// <summary>
    /// Holds the current point as it was before each move, so it does not hold the final return to
    /// the start.
    /// </summary>
    private List<Point2D> tour;
    private PackedBuffer options;
    private Point2D currentPoint;

    public RoutePlanner(Polygon start, Polygon target, PackedBuffer options, bool debugMode, int initialRank, bool looping, int finalRank)
    {
        SetStartNode(start);
        SetTargetNode(target);
        SetUsedPoints(new List<Point2D>());
        SetTour(new List<Point2D>());
        SetInitialRank(initialRank);
        SetDebugMode(debugMode);
        SetLooping(looping);
        SetOptions(options);
        SetFinalRank(finalRank);
        // For a looping plan, a counterclockwise start polygon has its points reversed before
        // planning.
        if (looping)
        {
            if (start.IsCounterClockwise())
            {
                start.ReversePoints();
            }
        }
        // Plan runs inside the constructor, so every setter above must run first; it reads the
        // polygons and the options.
        Plan();
    }

    public List<Edge> GetSegments()
    {
        return segments;
    }

    public void SetSegments(List<Edge> value)
    {
        segments = value;
    }

    public Polygon GetStartNode()
    {
        return startNode;
    }

    public void SetStartNode(Polygon value)
    {
        startNode = value;
    }

    public Polygon GetTargetNode()
    {
        return targetNode;
    }

    public void SetTargetNode(Polygon value)
    {
        targetNode = value;
    }

    private bool IsDebugMode()
    {
        return debugMode;
    }

    private void SetDebugMode(bool value)
    {
        debugMode = value;
    }

    public int GetInitialRank()
    {
        return initialRank;
    }

    public void SetInitialRank(int value)
    {
        initialRank = value;
    }

    public int GetFinalRank()
    {
        return finalRank;
    }

    public void SetFinalRank(int value)
    {
        finalRank = value;
    }

    public bool IsLooping()
    {
        return looping;
    }

    public void SetLooping(bool value)
    {
        looping = value;
    }

    public List<Point2D> GetUsedPoints()
    {
        return usedPoints;
    }

    public void SetUsedPoints(List<Point2D> value)
    {
        usedPoints = value;
    }

    public List<Point2D> GetTour()
    {
        return tour;
    }

    public void SetTour(List<Point2D> value)
    {
        tour = value;
    }

    public PackedBuffer GetOptions()
    {
        return options;
    }

    public void SetOptions(PackedBuffer value)
    {
        options = value;
    }

    public Point2D GetCurrentPoint()
    {
        return currentPoint;
    }

    public void SetCurrentPoint(Point2D value)
    {
        currentPoint = value;
    }

    private void Plan()
    {
        List<Candidate> candidates;
        int step = 0;
        Candidate selected;
        bool done;
        Point2D next;
        int debugStep = 100;
        // Step limit scales with the point counts: 4 start points and 6 target points give 10 * 10
        // = 100 steps.
        int maxSteps = 10 * (GetStartNode().GetPoints().Count + GetTargetNode().GetPoints().Count);
        done = false;
        candidates = new List<Candidate>();
        // The target is shifted by the options' Third value once before the search, and the walk
        // starts at their First point.
        GetTargetNode().Translate(GetOptions().Third);
        SetCurrentPoint(GetOptions().First);
        while (!done && step < maxSteps)
        {
            step++;
            // Candidates are rebuilt from scratch each step, so Active flags never carry over
            // between steps.
            candidates = FindCandidates(GetStartNode(), GetTargetNode(), step);
            foreach (Candidate candidate in candidates)
            {
                candidate.SetStep(step);
            }
            foreach (Candidate candidate in candidates.Where(c => c.Active))
            {
                if (GetUsedPoints().Count > 0)
                {
                    // Evaluation is given the previous move's offset, or the origin on the first
                    // move.
                    candidate.Evaluate(candidates, GetUsedPoints().Last(), step);
                }
                else
                {
                    candidate.Evaluate(candidates, Point2D.Origin, step);
                }
            }
            foreach (Candidate candidate in candidates.Where(c => c.Active))
            {
                candidate.Check(GetStartNode(), GetTargetNode(), step, GetOptions().First);
            }
            // Turns off any candidate whose offset exactly reverses the last move, so the target
            // does not step straight back.
            if (GetUsedPoints().Count > 0)
            {
                for (int index = 0; index < candidates.Count; index++)
                {
                    if (candidates[index].Offset == -GetUsedPoints()[GetUsedPoints().Count - 1])
                    {
                        candidates[index].Active = false;
                    }
                }
            }
            // In both branches the pick is the first active candidate, which follows
            // FindCandidates' order: start edge first, then target edge.
            selected = null;
            if (candidates.Where(c => c.Active).Count() < 2)
            {
                selected = candidates.Where(c => c.Active).FirstOrDefault();
            }
            else
            {
                selected = candidates.Where(c => c.Active).FirstOrDefault();
            }
            // Debug drawing of all candidates happens only on step 100, and only in debug mode.
            if (step == debugStep && IsDebugMode())
            {
                foreach (Candidate candidate in candidates)
                {
                    candidate.DebugDraw();
                }
            }
            if (selected == null)
            {
                // With no active candidate the search stops unclosed, and the target is colored
                // dark red.
                done = true;
                GetTargetNode().SetColor(SKColors.DarkRed);
            }
            else
            {
                GetTargetNode().Translate(selected.Offset);
                next = GetCurrentPoint() + selected.Offset;
                GetUsedPoints().Add(selected.Offset);
                GetTour().Add(GetCurrentPoint());
                if (IsDebugMode())
                {
                    DrawEdge(GetCurrentPoint(), selected.Offset, step);
                }
                // When the next point is approximately back at First, the loop is closed and the
                // current point is not advanced.
                if (MathHelper.ApproxEqual(GetOptions().First, next))
                {
                    done = true;
                }
                else
                {
                    SetCurrentPoint(next);
                }
                if (done)
                {
                    isClosed = true;
                }
            }
            // A run that hits the step limit without finishing writes no debug message.
            if (done)
            {
                if (isClosed)
                {
                    DrawHub.WriteDebug(string.Concat(
                        StringTable.Get(-1394794824),
                        GetInitialRank().ToString(),
                        StringTable.Get(-1394794835),
                        GetFinalRank().ToString(),
                        StringTable.Get(-1394794852),
                        step.ToString(),
                        StringTable.Get(-1394794890)));
                }
                else
                {
                    DrawHub.WriteDebug(string.Concat(
                        StringTable.Get(-1394794824),
                        GetInitialRank().ToString(),
                        StringTable.Get(-1394794835),
                        GetFinalRank().ToString(),
                        StringTable.Get(-1394794887),
                        step.ToString(),
                        StringTable.Get(-1394794890)));
                }
            }
        }
    }

    /// <summary>
    /// Tries every pair of start and target edges, so 4 and 6 edges make 24 tests; only pairs whose
    /// schedule is enabled become candidates, tagged with both edge indices.
    /// </summary>
    public List<Candidate> FindCandidates(Polygon start, Polygon target, int step)
    {
        List<Candidate> result = new List<Candidate>();
        for (int i = 0; i < start.GetEdges().Count; i++)
        {
            for (int j = 0; j < target.GetEdges().Count; j++)
            {
                ExposureSchedule schedule = Geometry2.IntersectEdges(start.GetEdges()[i], target.GetEdges()[j], step);
                if (schedule.Enabled)
                {
                    Candidate candidate = new Candidate(start.GetEdges()[i], target.GetEdges()[j], schedule, i, j);
                    result.Add(candidate);
                }
            }
        }
        return result;
    }

    public void DrawEdge(Point2D from, Point2D offset, int step)
    {
        // Lines are added only while a debugger is attached.
        if (!Debugger.IsAttached)
        {
            return;
        }
        Vector33 start = new Vector33((float)from.X, (float)from.Y, 0.4f);
        Vector33 end = new Vector33((float)from.X + (float)offset.X, (float)from.Y + (float)offset.Y, 0.4f);
        DrawHub.AddLine(new LineSegment2(start, end, SKColors.SkyBlue, StringTable.Get(-1394794922) + step.ToString(), 2f, true, false));
    }

    /// <summary>
    /// Joins consecutive tour points and wraps the last back to index 0: 3 points draw 0-1, 1-2 and
    /// 2-0. An empty tour draws nothing.
    /// </summary>
    public void DrawTour()
    {
        if (!Debugger.IsAttached)
        {
            return;
        }
        for (int i = 0; i < GetTour().Count; i++)
        {
            int nextIndex = i + 1;
            if (nextIndex == GetTour().Count)
            {
                nextIndex = 0;
            }
            Vector33 start = new Vector33((float)GetTour()[i].X, (float)GetTour()[i].Y, 0.4f);
            Vector33 end = new Vector33((float)GetTour()[nextIndex].X, (float)GetTour()[nextIndex].Y, 0.4f);
            DrawHub.AddLine(new LineSegment2(start, end, SKColors.SkyBlue, StringTable.Get(-1394794922) + i.ToString(), 2f, true, false));
        }
    }

    /// <summary>
    /// Returns the tour point with the smallest X, with ties broken by smallest Y. An empty tour
    /// makes First throw.
    /// </summary>
    public Point2D SelectNearest()
    {
        return GetTour()
            .OrderBy(point => point.X)
            .ThenBy(point => point.Y)
            .ToList()
            .First();
    }

    /// <summary>
    /// Cost is that point's X plus the target's refreshed width: an X of 2 and a width of 5 give 7.
    /// </summary>
    public double ComputeCost()
    {
        Point2D nearest = SelectNearest();
        GetTargetNode().UpdateWidth();
        double x = nearest.X;
        return x + GetTargetNode().GetWidth();
    }
}
