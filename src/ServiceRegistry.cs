using System.Collections.Generic;

/// <summary>
/// Static holder for the shared scene, rendering and tool services; ResetAll throws every one away
/// and builds a fresh set.
/// </summary>
internal static class ServiceRegistry
{
    private static akz scene;
    private static GameScene input;
    private static aba camera;
    private static awq audio;
    private static bgw renderer;
    private static bdi physics;
    private static FloatParamEffect network;
    private static bjd timers;
    private static ft fonts;
    private static rw resources;
    private static SetParametersEffect animation;
    private static bfk particles;
    private static ky ui;
    private static int frameCount;
    /// <summary>
    /// Holds every service made by CreateComponents in creation order, so ResetAll can call zlq on
    /// each before dropping them.
    /// </summary>
    public static System.Collections.Generic.List<bov> Components = new System.Collections.Generic.List<bov>();

    public static akz GetScene()
    {
        return scene;
    }
    public static void SetScene(akz value)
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
    public static aba GetCamera()
    {
        return camera;
    }
    public static void SetCamera(aba value)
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
    public static bgw GetRenderer()
    {
        return renderer;
    }
    public static void SetRenderer(bgw value)
    {
        renderer = value;
    }
    public static bdi GetPhysics()
    {
        return physics;
    }
    public static void SetPhysics(bdi value)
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
    public static bjd GetTimers()
    {
        return timers;
    }
    public static void SetTimers(bjd value)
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
    public static rw GetResources()
    {
        return resources;
    }
    public static void SetResources(rw value)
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
    public static bfk GetParticles()
    {
        return particles;
    }
    public static void SetParticles(bfk value)
    {
        particles = value;
    }
    public static ky GetUi()
    {
        return ui;
    }
    public static void SetUi(ky value)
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
    public static bool AnyNeedsUpdate()
    {
        // Only five services are polled; the rest are never asked. Short-circuit evaluation stops
        // at the first true, so later zlm calls are skipped once one reports true.
        return GetScene().zlm() || GetAudio().zlm() || GetInput().zlm() || GetTimers().zlm() || GetFonts().zlm();
    }
    public static System.Collections.Generic.List<string> CollectPendingNames()
    {
        List<string> list;
        list = new System.Collections.Generic.List<string>();
        // Input is gathered first even though scene is polled first in AnyNeedsUpdate, so names
        // appear in input, scene, audio, timers, fonts order.
        list.AddRange(GetInput().zln());
        list.AddRange(GetScene().zln());
        list.AddRange(GetAudio().zln());
        list.AddRange(GetTimers().zln());
        list.AddRange(GetFonts().zln());
        return list;
    }
    /// <summary>
    /// Callers must run ResetAll before any getter is used; until then every service field is null
    /// and AnyNeedsUpdate or CollectPendingNames would throw.
    /// </summary>
    public static void ResetAll()
    {
        if (Components.Count > 0)
        {
            foreach (bov component in Components)
            {
                component.zlq();
            }
        }
        // The list is cleared after the zlq pass so CreateComponents appends to an empty list and
        // no old instance is called again.
        Components.Clear();
        CreateComponents();
    }
    public static void ResetNativeState()
    {
        AppHost.GetClock().DisableCapability(0);
    }
    /// <summary>
    /// Each setter runs before its Components.Add, because Add reads the service back through its
    /// getter.
    /// </summary>
    private static void CreateComponents()
    {
        SetScene(new akz());
        Components.Add(GetScene());
        SetAudio(new awq());
        Components.Add(GetAudio());
        SetInput(new GameScene());
        Components.Add(GetInput());
        SetTimers(new bjd());
        Components.Add(GetTimers());
        SetFonts(new ft());
        Components.Add(GetFonts());
        SetResources(new rw());
        Components.Add(GetResources());
        SetRenderer(new bgw());
        Components.Add(GetRenderer());
        SetPhysics(new bdi());
        Components.Add(GetPhysics());
        SetNetwork(new FloatParamEffect());
        Components.Add(GetNetwork());
        SetCamera(new aba());
        Components.Add(GetCamera());
        SetAnimation(new SetParametersEffect());
        Components.Add(GetAnimation());
        SetParticles(new bfk());
        Components.Add(GetParticles());
        SetUi(new ky());
        Components.Add(GetUi());
        // zll runs on each service in creation order before the next one starts; the zlm result is
        // discarded here.
        foreach (bov component in Components)
        {
            component.zll();
            component.zlm();
        }
    }
}
