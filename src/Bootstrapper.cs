using System.Windows.Forms;

/// <summary>
/// The start: sets up the application's services, then builds and runs the main window. The
/// window's KeyboardController finishes the start when the window has loaded (AppHost.Activate,
/// LoadStartupMachine, panels, the files given on the command line).
/// </summary>
internal static class Bootstrapper
{
    public static void Run(string[] args)
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        Application.ThreadException += ErrorReporter.OnThreadException;
        ComponentFactory services = new ComponentFactory();
        AppHost.Initialize(services, new BitmapLoader(), new KeyFactory(), new MessageDialogs(), new GlBindings(), null);
        FileImportExport.ProcessCommandLineArgs(args);
        MainWindow window = services.GetMainWindow();
        AppHost.SetStorage(new KeyboardController(window));
        AppHost.SetLogger(new ItemManager(AppHost.GetStorage().Canvas));
        Workspace.SetToolbar(AppHost.GetStorage().Canvas);
        Application.Run((Form)window);
    }
}
