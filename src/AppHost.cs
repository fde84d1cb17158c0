/*
 * Holds application-wide services, views and link lists in static fields behind Get/Set pairs, and
 * runs the start-up and shut-down sequence around them. Initialize must come first: it stores the
 * host services and owner thread, then builds the error reporter, brand, link lists, licensing,
 * culture, default print job, thumbnail loader and toolbars, and starts the update check. Activate
 * follows once a native window handle exists, LoadStartupMachine picks the machine and print
 * profile, and ResolveServices pulls further services from Host. Shutdown calls into storage and
 * the updater, so both must be set by then.
 */
using MiteZa;
using MiteZa.fsettings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

internal static class AppHost
{
    /// <summary>
    /// Assigned in Initialize; ResolveServices, LoadStartupMachine, EnsureLanguage and the
    /// thumbnail loader all call through it, so none of them may run before Initialize.
    /// </summary>
    public static IAppServices Host;

    /// <summary>
    /// Created in Initialize only while useThumbnails is true; otherwise it stays null, which
    /// Activate checks before use.
    /// </summary>
    private static ThumbnailLoader thumbnailLoader;

    private static KeyboardController storage;

    private static PrinterSettingsPresenter journal;

    private static ToolPanel profiles;

    private static MachinePanel display;

    private static IReadableSource printers;

    private static ToolOutline network;

    private static SubtitleStyler devices;

    private static IEditableDocument licenses;

    private static ErrorReporter session;

    private static IMessageLogger theme;

    private static ControllerBase logger;

    private static ILicenseService updater;

    private static IKeyFactory schedule;

    private static IBitmapLoader options;

    private static IGlBindings clock;

    private static IImageLoader navigator;

    /// <summary>
    /// Diagnostics, Telemetry and Catalog stay null until ResolveServices fills them from Host.
    /// </summary>
    public static IReportWriter Diagnostics;

    public static IDisplayItem Telemetry;

    public static IDataSource Catalog;

    /// <summary>
    /// Starts true and nothing in this class changes it, so each Initialize builds the thumbnail
    /// loader.
    /// </summary>
    private static bool useThumbnails = true;

    /// <summary>
    /// The eight link lists start empty and are filled by BuildLinkLists; the sorted ones are
    /// replaced there by new list objects, so a reference taken before that call keeps the old
    /// unsorted list.
    /// </summary>
    private static List<ExportOption> startupLinks = new List<ExportOption>();

    private static List<ExportOption> helpLinks = new List<ExportOption>();

    private static List<ExportOption> fileLinks = new List<ExportOption>();

    private static List<ExportOption> printLinks = new List<ExportOption>();

    private static List<ExportOption> languageLinks = new List<ExportOption>();

    private static List<ExportOption> aboutLinks = new List<ExportOption>();

    private static List<ExportOption> supportLinks = new List<ExportOption>();

    private static List<ExportOption> quickLinks = new List<ExportOption>();

    /// <summary>
    /// Stays -1 until Initialize stores the managed ID of the thread that called it.
    /// </summary>
    public static int OwnerThreadId = -1;

    /// <summary>
    /// Each Get/Set pair below only reads or replaces its field, with no checks, so a getter
    /// returns null until its setter has run; the link-list getters are the exception, since those
    /// fields start as empty lists.
    /// </summary>
    public static KeyboardController GetStorage()
    {
        return storage;
    }

    public static void SetStorage(KeyboardController value)
    {
        storage = value;
    }

    public static PrinterSettingsPresenter GetJournal()
    {
        return journal;
    }

    public static void SetJournal(PrinterSettingsPresenter value)
    {
        journal = value;
    }

    public static ToolPanel GetProfiles()
    {
        return profiles;
    }

    public static void SetProfiles(ToolPanel value)
    {
        profiles = value;
    }

    public static MachinePanel GetDisplay()
    {
        return display;
    }

    public static void SetDisplay(MachinePanel value)
    {
        display = value;
    }

    public static IReadableSource GetPrinters()
    {
        return printers;
    }

    public static void SetPrinters(IReadableSource value)
    {
        printers = value;
    }

    public static ToolOutline GetNetwork()
    {
        return network;
    }

    public static void SetNetwork(ToolOutline value)
    {
        network = value;
    }

    public static SubtitleStyler GetDevices()
    {
        return devices;
    }

    public static void SetDevices(SubtitleStyler value)
    {
        devices = value;
    }

    public static IEditableDocument GetLicenses()
    {
        return licenses;
    }

    public static void SetLicenses(IEditableDocument value)
    {
        licenses = value;
    }

    public static ErrorReporter GetSession()
    {
        return session;
    }

    public static void SetSession(ErrorReporter value)
    {
        session = value;
    }

    public static IMessageLogger GetTheme()
    {
        return theme;
    }

    public static void SetTheme(IMessageLogger value)
    {
        theme = value;
    }

    public static ControllerBase GetLogger()
    {
        return logger;
    }

    public static void SetLogger(ControllerBase value)
    {
        logger = value;
    }

    public static ILicenseService GetUpdater()
    {
        return updater;
    }

    public static void SetUpdater(ILicenseService value)
    {
        updater = value;
    }

    public static IKeyFactory GetSchedule()
    {
        return schedule;
    }

    public static void SetSchedule(IKeyFactory value)
    {
        schedule = value;
    }

    public static IBitmapLoader GetOptions()
    {
        return options;
    }

    public static void SetOptions(IBitmapLoader value)
    {
        options = value;
    }

    /// <summary>
    /// Builds a new SystemInfo on each call; nothing is cached.
    /// </summary>
    public static SystemInfo GetSystemInfo() => new SystemInfo();

    public static IGlBindings GetClock()
    {
        return clock;
    }

    public static void SetClock(IGlBindings value)
    {
        clock = value;
    }

    public static IImageLoader GetNavigator()
    {
        return navigator;
    }

    public static void SetNavigator(IImageLoader value)
    {
        navigator = value;
    }

    public static List<ExportOption> GetStartupLinks()
    {
        return startupLinks;
    }

    public static void SetStartupLinks(List<ExportOption> value)
    {
        startupLinks = value;
    }

    public static List<ExportOption> GetHelpLinks()
    {
        return helpLinks;
    }

    public static void SetHelpLinks(List<ExportOption> value)
    {
        helpLinks = value;
    }

    public static List<ExportOption> GetFileLinks()
    {
        return fileLinks;
    }

    public static void SetFileLinks(List<ExportOption> value)
    {
        fileLinks = value;
    }

    public static List<ExportOption> GetPrintLinks()
    {
        return printLinks;
    }

    public static void SetPrintLinks(List<ExportOption> value)
    {
        printLinks = value;
    }

    public static List<ExportOption> GetLanguageLinks()
    {
        return languageLinks;
    }

    public static void SetLanguageLinks(List<ExportOption> value)
    {
        languageLinks = value;
    }

    public static List<ExportOption> GetAboutLinks()
    {
        return aboutLinks;
    }

    public static void SetAboutLinks(List<ExportOption> value)
    {
        aboutLinks = value;
    }

    public static List<ExportOption> GetSupportLinks()
    {
        return supportLinks;
    }

    public static void SetSupportLinks(List<ExportOption> value)
    {
        supportLinks = value;
    }

    public static List<ExportOption> GetQuickLinks()
    {
        return quickLinks;
    }

    public static void SetQuickLinks(List<ExportOption> value)
    {
        quickLinks = value;
    }

    public static void Initialize(IAppServices services, IBitmapLoader bitmapLoader, IKeyFactory keyFactory, IMessageLogger messageLogger, IGlBindings glBindings, WhiteLabel? whiteLabel)
    {
        // The image loader is rooted at the executable folder with the table string appended
        // directly, and no path separator is added here.
        SetNavigator(new ImageFolderLoader(GetExecutableFolder() + StringTable.GetString(-1394819918)));
        Host = services;
        OwnerThreadId = Thread.CurrentThread.ManagedThreadId;
        // Needs Host for its text service, so it must follow the assignment of Host above.
        SetSession(new ErrorReporter(Host.GetTextService()));
        Workspace.Initialize();
        SetTheme(messageLogger);
        SetSchedule(keyFactory);
        SetOptions(bitmapLoader);
        SetClock(glBindings);
        // The brand is applied before the RenderDefaults calls that follow: BuildMetadata,
        // GetWebsiteText inside BuildLinkLists, and GetBrand and GetIsEnabled for the licence
        // manager.
        BrandSelector.Apply(whiteLabel);
        RenderDefaults.BuildMetadata();
        // Appends to the current lists, so a second Initialize would add every entry again.
        BuildLinkLists();
        SetUpdater(new LicenseManager(RenderDefaults.GetBrand(), RenderDefaults.GetIsEnabled()));
        // With licensing on, the options dialog verifies the licence (LicenseVerifier); a build
        // past its expiry date ends here.
        RenderDefaults.SetIsLicensed(RenderDefaults.GetIsEnabled());
        Workspace.CheckExpiry();
        // Culture becomes en-US here, after licensing and before the print job and toolbars are
        // built; the user's UI language only replaces it later, when Activate calls
        // EnsureLanguage.
        ApplyCulture();
        LoadSettings();
        if (useThumbnails)
        {
            thumbnailLoader = new ThumbnailLoader(Host.GetSettingsStore());
        }
        // Each Initialize replaces the workspace scene with an empty command history.
        Workspace.Scene = new CommandHistory();
        BitmapCache.InitializeBitmaps();
        ToolBarRegistry.InitializeGroups();
        ToolBarRegistry.UpdateEnabledState();
        // Runs last, so the update thread starts only after settings, culture and toolbars are in
        // place.
        CheckUpdatesInBackground();
    }

    /// <summary>
    /// Runs after Initialize and takes the native window handle that RegisterSingleInstance hands
    /// to the native layer; the thumbnail refresh is skipped when no loader was built.
    /// </summary>
    public static void Activate(nint handle)
    {
        if (thumbnailLoader != null)
        {
            thumbnailLoader.RefreshWhenReady();
        }
        EnsureLanguage();
        ToolBarRegistry.ShowMissingCommands(Workspace.GetSettings());
        RegisterSingleInstance(handle);
    }

    public static void LoadStartupMachine()
    {
        // With no machines in settings, the machine list view is reset first, then the user is
        // asked, and as a last resort a DLP machine named Default Printer is added.
        if (Workspace.GetSettings().Machines2.Count == 0)
        {
            MachinePresenter machinePresenter = new MachinePresenter(Host.GetMachineListView());
            machinePresenter.ResetView();
            if (Workspace.GetSettings().Machines2.Count == 0)
            {
                // A true answer from Validate ends the process with exit code 0; otherwise a
                // default machine with default variations is added.
                if (GetTheme().Validate(ResourceStrings.NoMachinesText(), ResourceStrings.NoMachinesTitle()))
                {
                    Environment.Exit(0);
                    return;
                }
                if (Workspace.GetSettings().Machines2.Count == 0)
                {
                    Machine machine = new Machine(MachineType.DLP, "Default Printer");
                    machine.CreateDefaultVariations();
                    Workspace.GetSettings().Machines2.Add(machine);
                }
            }
            // The same fallback again, so past this block the list holds at least one machine
            // unless the process has exited.
            if (Workspace.GetSettings().Machines2.Count == 0)
            {
                Machine machine = new Machine(MachineType.DLP, "Default Printer");
                machine.CreateDefaultVariations();
                Workspace.GetSettings().Machines2.Add(machine);
            }
        }
        // The first machine and its first profile are the baseline selection; First() throws if
        // that machine has no print profiles.
        Workspace.SetSelectedMachine(Workspace.GetSettings().Machines2.FirstOrDefault());
        Workspace.SetSelectedPrintProfile(Workspace.GetSelectedMachine().printprofiles.First());
        // The else branch also runs when last-used selection is on but no last machine is stored;
        // if the stored machine Id matches nothing, the baseline selection stays.
        if (Workspace.GetSettings().SelectLastUsedMachineOnStartUp && Workspace.GetSettings().LastUsedMachine != null)
        {
            Machine machine = Workspace.GetSettings().Machines2.Where((Machine xD) => xD.Id == Workspace.GetSettings().LastUsedMachine.Value).FirstOrDefault();
            if (machine != null)
            {
                Workspace.SetSelectedMachine(machine);
                Workspace.SetSelectedPrintProfile(machine.printprofiles.First());
                if (Workspace.GetSettings().LastUsedMachinePrintProfile != null)
                {
                    // The profile is matched by PId; if none matches, the machine's first profile,
                    // set just above, stays selected.
                    PrintProfile printprofile = Workspace.GetSelectedMachine().printprofiles.Where((PrintProfile xD) => xD.PId == Workspace.GetSettings().LastUsedMachinePrintProfile.Value).FirstOrDefault();
                    if (printprofile != null)
                    {
                        Workspace.SetSelectedPrintProfile(printprofile);
                    }
                }
            }
        }
        else
        {
            // Every machine flagged Default is selected in turn, so the last one wins: with A and
            // B both Default, B ends up selected. Inside it the last Default profile wins, or else
            // its first profile; with no Default machine the baseline stays.
            foreach (Machine machine in Workspace.GetSettings().Machines2)
            {
                if (machine.Default)
                {
                    Workspace.SetSelectedMachine(machine);
                    bool flag = false;
                    foreach (PrintProfile printprofile2 in machine.printprofiles)
                    {
                        if (printprofile2.Default)
                        {
                            Workspace.SetSelectedPrintProfile(printprofile2);
                            flag = true;
                        }
                    }
                    if (!flag)
                    {
                        Workspace.SetSelectedPrintProfile(Workspace.GetSelectedMachine().printprofiles.First());
                    }
                }
            }
        }
        if (Workspace.GetSettings().ChooseMachineOnStartup)
        {
            // Runs after the automatic choice, so Workspace already holds a selection when this
            // modal dialog opens.
            fChooseMachine fChooseMachine = new fChooseMachine(Host.GetConfigService());
            fChooseMachine.ShowDialog();
        }
    }

    /// <summary>
    /// Formatting on this thread uses en-US rather than the system's regional culture, under
    /// which the languages the chooser offers are listed (Workspace.LoadCultures).
    /// EnsureLanguage later replaces only the UI culture.
    /// </summary>
    public static void ApplyCulture()
    {
        Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
        Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
        Thread.CurrentThread.Name = "Main_Tread_of_Application";
        // Cultures are loaded while the UI culture is still en-US.
        Workspace.LoadCultures();
    }

    public static void EnsureLanguage()
    {
        // The language presenter runs only while the settings flag says the first-run selection
        // has not been shown; after that, each call takes the UI culture from settings, replacing
        // the en-US set by ApplyCulture.
        if (!Workspace.GetSettings().ShownLanguageSelectionFirstTime)
        {
            LanguageSettingsPresenter languagePresenter = new LanguageSettingsPresenter(Host.GetUpdateService());
            languagePresenter.RunInitialization();
        }
        Thread.CurrentThread.CurrentUICulture = Workspace.GetSettings().GetCulture();
    }

    public static void LoadSettings()
    {
        // Only installs a fresh default print job in the workspace; no settings file is read here.
        Workspace.SetPrintJob(PrintJob.CreateDefault());
    }

    public static void CheckUpdatesInBackground()
    {
        if (Workspace.GetSettings().CheckForUpdates)
        {
            // A background thread, so it does not keep the process alive at exit; nothing here
            // waits for it or reads its result.
            new Thread(new ThreadStart(Workspace.OnCheckForUpdatesThread))
            {
                IsBackground = true
            }.Start();
        }
    }

    public static void RegisterSingleInstance(nint handle)
    {
        try
        {
            // On success IsReady takes the returned flag; if InitializeSiApp throws, IsReady keeps
            // its previous value and the exception message is passed to the theme logger's Delete,
            // prefixed with a support-page anchor.
            bool flag = NativeState.InitializeSiApp(handle);
            NativeState.IsReady = flag;
        }
        catch (Exception ex)
        {
            GetTheme().Delete("support.html#_something_went_wrong_with_generating_model_preview_window_i" + ex.Message);
        }
    }

    public static void ResolveServices()
    {
        // Needs Host and the session reporter from Initialize; reporting on the session is
        // switched on only after every service below is resolved.
        Diagnostics = Host.GetReportWriter();
        Telemetry = Host.GetSupportService();
        Catalog = Host.GetDataSource();
        SetLicenses(Host.GetPrinterService());
        // SubtitleStyler takes the printer service stored just above, so SetLicenses must come
        // first.
        SetDevices(new SubtitleStyler(GetLicenses()));
        GetSession().reportEnabled = true;
    }

    public static void BuildLinkLists()
    {
        // Each entry pairs two table strings, and the same pairs recur across several lists, so a
        // change to one entry has to be repeated in every list that holds it.
        GetQuickLinks().Add(new ExportOption(StringTable.GetString(-1394820082), StringTable.GetString(-1394819596)));

        GetFileLinks().Add(new ExportOption(StringTable.GetString(-1394819615), StringTable.GetString(-1394819625)));
        GetFileLinks().Add(new ExportOption(StringTable.GetString(-1394819639), StringTable.GetString(-1394819649)));
        GetFileLinks().Add(new ExportOption(StringTable.GetString(-1394819695), StringTable.GetString(-1394819705)));
        GetFileLinks().Add(new ExportOption(StringTable.GetString(-1394819202), StringTable.GetString(-1394819741)));
        GetFileLinks().Add(new ExportOption(StringTable.GetString(-1394819751), StringTable.GetString(-1394819762)));
        GetFileLinks().Add(new ExportOption(StringTable.GetString(-1394819806), StringTable.GetString(-1394819800)));
        GetFileLinks().Add(new ExportOption(StringTable.GetString(-1394819827), StringTable.GetString(-1394820365)));
        GetFileLinks().Add(new ExportOption(StringTable.GetString(-1394820384), StringTable.GetString(-1394820394)));
        // OrderBy is stable, so entries with equal normalized names keep their insertion order;
        // the website entry is inserted after sorting and stays at index 0, so eight sorted
        // entries become nine with it first.
        SetFileLinks(GetFileLinks().OrderBy((ExportOption xD) => xD.GetNormalizedName()).ToList());
        GetFileLinks().Insert(0, new ExportOption(RenderDefaults.GetWebsiteText(), StringTable.GetString(-1394820425)));

        GetPrintLinks().Add(new ExportOption(StringTable.GetString(-1394819615), StringTable.GetString(-1394819625)));
        GetPrintLinks().Add(new ExportOption(StringTable.GetString(-1394819639), StringTable.GetString(-1394819649)));
        GetPrintLinks().Add(new ExportOption(StringTable.GetString(-1394819695), StringTable.GetString(-1394819705)));
        GetPrintLinks().Add(new ExportOption(StringTable.GetString(-1394819202), StringTable.GetString(-1394819741)));
        GetPrintLinks().Add(new ExportOption(StringTable.GetString(-1394819751), StringTable.GetString(-1394819762)));
        GetPrintLinks().Add(new ExportOption(StringTable.GetString(-1394819806), StringTable.GetString(-1394819800)));
        GetPrintLinks().Add(new ExportOption(StringTable.GetString(-1394819827), StringTable.GetString(-1394820365)));
        GetPrintLinks().Add(new ExportOption(StringTable.GetString(-1394820384), StringTable.GetString(-1394820394)));
        GetPrintLinks().Add(new ExportOption(StringTable.GetString(-1394820444), StringTable.GetString(-1394820440)));
        GetPrintLinks().Add(new ExportOption(StringTable.GetString(-1394820469), StringTable.GetString(-1394820488)));
        SetPrintLinks(GetPrintLinks().OrderBy((ExportOption xD) => xD.GetNormalizedName()).ToList());
        GetPrintLinks().Insert(0, new ExportOption(RenderDefaults.GetWebsiteText(), StringTable.GetString(-1394820425)));

        GetStartupLinks().Add(new ExportOption(StringTable.GetString(-1394819639), StringTable.GetString(-1394819649)));
        GetStartupLinks().Add(new ExportOption(StringTable.GetString(-1394819695), StringTable.GetString(-1394820515)));
        GetStartupLinks().Add(new ExportOption(StringTable.GetString(-1394819202), StringTable.GetString(-1394819741)));
        GetStartupLinks().Add(new ExportOption(StringTable.GetString(-1394819751), StringTable.GetString(-1394820550)));
        GetStartupLinks().Add(new ExportOption(StringTable.GetString(-1394819806), StringTable.GetString(-1394820587)));
        // The startup, language and support lists are sorted with no website entry, while the
        // help, about and quick lists keep their insertion order.
        SetStartupLinks(GetStartupLinks().OrderBy((ExportOption xD) => xD.GetNormalizedName()).ToList());

        GetHelpLinks().Add(new ExportOption(StringTable.GetString(-1394820602), StringTable.GetString(-1394820596)));
        GetHelpLinks().Add(new ExportOption(StringTable.GetString(-1394819827), StringTable.GetString(-1394820099)));
        GetHelpLinks().Add(new ExportOption(StringTable.GetString(-1394820116), StringTable.GetString(-1394820596)));

        GetLanguageLinks().Add(new ExportOption(StringTable.GetString(-1394820142), StringTable.GetString(-1394820136)));
        GetLanguageLinks().Add(new ExportOption(StringTable.GetString(-1394820152), StringTable.GetString(-1394820163)));
        GetLanguageLinks().Add(new ExportOption(StringTable.GetString(-1394820180), StringTable.GetString(-1394820206)));
        GetLanguageLinks().Add(new ExportOption(StringTable.GetString(-1394820222), StringTable.GetString(-1394820216)));
        SetLanguageLinks(GetLanguageLinks().OrderBy((ExportOption xD) => xD.GetNormalizedName()).ToList());

        GetAboutLinks().Add(new ExportOption(StringTable.GetString(-1394820249), StringTable.GetString(-1394820243)));

        GetSupportLinks().Add(new ExportOption(StringTable.GetString(-1394819639), StringTable.GetString(-1394819649)));
        GetSupportLinks().Add(new ExportOption(StringTable.GetString(-1394819202), StringTable.GetString(-1394819741)));
        GetSupportLinks().Add(new ExportOption(StringTable.GetString(-1394820142), StringTable.GetString(-1394820136)));
        GetSupportLinks().Add(new ExportOption(StringTable.GetString(-1394820152), StringTable.GetString(-1394820163)));
        GetSupportLinks().Add(new ExportOption(StringTable.GetString(-1394820180), StringTable.GetString(-1394820206)));
        GetSupportLinks().Add(new ExportOption(StringTable.GetString(-1394820222), StringTable.GetString(-1394820216)));
        GetSupportLinks().Add(new ExportOption(StringTable.GetString(-1394819751), StringTable.GetString(-1394820550)));
        SetSupportLinks(GetSupportLinks().OrderBy((ExportOption xD) => xD.GetNormalizedName()).ToList());
    }

    public static Guid GetAppGuid()
    {
        // A fixed value, so the data folder path built below stays the same across runs.
        return new Guid("956c5745-f7d6-42ac-a2eb-cd9a5a93ec93");
    }

    public static string BuildDataPath()
    {
        Guid appGuid = GetAppGuid();
        string applicationData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        WhiteLabel white = RenderDefaults.GetBrand();
        // The table format string is filled with the AppData folder, the upper-cased brand name
        // and the GUID in upper-cased "B" form, e.g. {956C5745-F7D6-42AC-A2EB-CD9A5A93EC93}; the
        // folder is created if absent.
        return EnsureDirectory(string.Format(StringTable.GetString(-1394820331), applicationData, white.ToString().ToUpper(), appGuid.ToString("B").ToUpper()));
    }

    public static string GetExecutableFolder()
    {
        // Uses the folder of the entry assembly's file, not the current working directory.
        return System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location);
    }

    private static string EnsureDirectory(string path)
    {
        if (!System.IO.Directory.Exists(path))
        {
            // CreateDirectory also creates any missing parent folders; the path is returned either
            // way.
            System.IO.Directory.CreateDirectory(path);
        }
        return path;
    }

    public static void Shutdown()
    {
        // Cross sections of every loaded part are hidden before the canvas collapses and the
        // native layer closes; storage and the updater must have been set, or the calls below
        // throw.
        foreach (StlModel stl in Workspace.Parts)
        {
            stl.Hide2DCrossSection();
        }
        GetStorage().CollapseCanvas();
        NativeState.CloseSiApp();
        // The licence manager is saved before the final form message is sent.
        GetUpdater().Save();
        WindowMessenger.FinalizeForm(1127);
    }
}
