/*
 * Keeps one static slot for each of thirteen services plus a frame counter, and rebuilds them as a
 * set. ResetAll calls Release on every instance in Components, clears the list, then has
 * CreateComponents construct each service, store it through its setter, append it to Components
 * and finally Link them all in that same order. AnyNeedsUpdate and CollectPendingNames read from
 * the scene, audio, input, timers and fonts services only. The fields start null, so ResetAll must
 * run before any getter's result is used.
 */
using System.Collections.Generic;

internal static class ServiceRegistry
{
    /// <summary>
    /// Each of these stays null until the first ResetAll, and is replaced by a fresh instance on
    /// every later ResetAll.
    /// </summary>
    private static ViewRenderProgram scene;
    private static GameScene input;
    private static ShaderProgram camera;
    private static awq audio;
    private static FlatColorEffect renderer;
    private static CanvasPainter physics;
    private static FloatParamEffect network;
    private static MinMaxEffect timers;
    private static ft fonts;
    private static ShaderProgram3 resources;
    private static SetParametersEffect animation;
    private static ToolSettingsPage particles;
    private static LineRenderer ui;
    /// <summary>
    /// Only the two accessors below read or write this counter; nothing in this class changes it on
    /// its own.
    /// </summary>
    private static int frameCount;
    /// <summary>
    /// Holds every service made by CreateComponents in creation order, so ResetAll can call Release on
    /// each before dropping them.
    /// </summary>
    public static System.Collections.Generic.List<ShaderProgram2> Components = new System.Collections.Generic.List<ShaderProgram2>();

    public static ViewRenderProgram GetScene()
    {
        return scene;
    }
    public static void SetScene(ViewRenderProgram value)
    {
        scene = value;
    }
    public static GameScene GetInput()
    {
        return input;
    }
    public static void SetInput(GameScene value)
    {
        input = value;
    }
    public static ShaderProgram GetCamera()
    {
        return camera;
    }
    public static void SetCamera(ShaderProgram value)
    {
        camera = value;
    }
    public static awq GetAudio()
    {
        return audio;
    }
    public static void SetAudio(awq value)
    {
        audio = value;
    }
    public static FlatColorEffect GetRenderer()
    {
        return renderer;
    }
    public static void SetRenderer(FlatColorEffect value)
    {
        renderer = value;
    }
    public static CanvasPainter GetPhysics()
    {
        return physics;
    }
    public static void SetPhysics(CanvasPainter value)
    {
        physics = value;
    }
    public static FloatParamEffect GetNetwork()
    {
        return network;
    }
    public static void SetNetwork(FloatParamEffect value)
    {
        network = value;
    }
    public static MinMaxEffect GetTimers()
    {
        return timers;
    }
    public static void SetTimers(MinMaxEffect value)
    {
        timers = value;
    }
    public static ft GetFonts()
    {
        return fonts;
    }
    public static void SetFonts(ft value)
    {
        fonts = value;
    }
    public static ShaderProgram3 GetResources()
    {
        return resources;
    }
    public static void SetResources(ShaderProgram3 value)
    {
        resources = value;
    }
    public static SetParametersEffect GetAnimation()
    {
        return animation;
    }
    public static void SetAnimation(SetParametersEffect value)
    {
        animation = value;
    }
    public static ToolSettingsPage GetParticles()
    {
        return particles;
    }
    public static void SetParticles(ToolSettingsPage value)
    {
        particles = value;
    }
    public static LineRenderer GetUi()
    {
        return ui;
    }
    public static void SetUi(LineRenderer value)
    {
        ui = value;
    }
    public static int GetFrameCount()
    {
        return frameCount;
    }
    public static void SetFrameCount(int value)
    {
        frameCount = value;
    }
    /// <summary>
    /// Needs ResetAll to have run first; before that the fields are null and the first HasInfoLog
    /// call fails.
    /// </summary>
    public static bool AnyNeedsUpdate()
    {
        // Only five services are polled; the rest are never asked. Short-circuit evaluation stops
        // at the first true, so later HasInfoLog calls are skipped once one reports true.
        return GetScene().HasInfoLog() || GetAudio().HasInfoLog() || GetInput().HasInfoLog() || GetTimers().HasInfoLog() || GetFonts().HasInfoLog();
    }
    /// <summary>
    /// Gathers GetLogLines from the same five services AnyNeedsUpdate polls, in the order input,
    /// scene, audio, timers, fonts, without checking HasInfoLog itself; SystemInfoPanel calls it
    /// only after AnyNeedsUpdate returns true.
    /// </summary>
    public static System.Collections.Generic.List<string> CollectPendingNames()
    {
        List<string> list;
        list = new System.Collections.Generic.List<string>();
        list.AddRange(GetInput().GetLogLines());
        list.AddRange(GetScene().GetLogLines());
        list.AddRange(GetAudio().GetLogLines());
        list.AddRange(GetTimers().GetLogLines());
        list.AddRange(GetFonts().GetLogLines());
        return list;
    }
    /// <summary>
    /// Rebuilds every service. On the first call Components is empty, so only creation happens; on
    /// later calls each old instance gets Release before its field is overwritten by a new one.
    /// </summary>
    public static void ResetAll()
    {
        if (Components.Count > 0)
        {
            foreach (ShaderProgram2 component in Components)
            {
                component.Release();
            }
        }
        // The list is cleared after the Release pass so CreateComponents appends to an empty list and
        // no old instance is called again.
        Components.Clear();
        CreateComponents();
    }
    /// <summary>
    /// Passes 0 to the clock's DisableCapability and leaves every registry field untouched.
    /// </summary>
    public static void ResetNativeState()
    {
        AppHost.GetClock().DisableCapability(0);
    }
    /// <summary>
    /// Every service is stored through its setter and appended right away, so Components ends with
    /// all thirteen in this order, which is also the order Link runs here and Release runs in
    /// ResetAll. Services with no other caller in this class, such as renderer or camera, are still
    /// linked and released.
    /// </summary>
    private static void CreateComponents()
    {
        SetScene(new ViewRenderProgram());
        Components.Add(GetScene());
        SetAudio(new awq());
        Components.Add(GetAudio());
        SetInput(new GameScene());
        Components.Add(GetInput());
        SetTimers(new MinMaxEffect());
        Components.Add(GetTimers());
        SetFonts(new ft());
        Components.Add(GetFonts());
        SetResources(new ShaderProgram3());
        Components.Add(GetResources());
        SetRenderer(new FlatColorEffect());
        Components.Add(GetRenderer());
        SetPhysics(new CanvasPainter());
        Components.Add(GetPhysics());
        SetNetwork(new FloatParamEffect());
        Components.Add(GetNetwork());
        SetCamera(new ShaderProgram());
        Components.Add(GetCamera());
        SetAnimation(new SetParametersEffect());
        Components.Add(GetAnimation());
        SetParticles(new ToolSettingsPage());
        Components.Add(GetParticles());
        SetUi(new LineRenderer());
        Components.Add(GetUi());
        // Link runs on each service in creation order before the next one starts; the HasInfoLog result is
        // discarded here.
        foreach (ShaderProgram2 component in Components)
        {
            component.Link();
            component.HasInfoLog();
        }
    }
}
