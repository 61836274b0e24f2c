/*
 * These tests drive FMain under Mono WinForms. The ProgramRun fixture writes a settings file and a
 * red bitmap under a temporary XDG config folder. It starts the program's entry point on a
 * background STA thread and waits until Load has finished and a helper control exists for
 * marshalling calls. All tests share that one run, and WrittenOrder sorts them by metadata token
 * so each sees the state the one before it left: Cancel clicks Ok first to fix a baseline, and
 * Exit must come last because it ends the UI thread. Helpers reach private members by reflection
 * and send every control access through On; Tray and Click then wait with Settle.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

namespace MultiVirtualDesktop.Tests
{
    // Starts the program once, as Program.Main does, on the stand-in desktop (stubs/desktop): 4 virtual desktops,
    // screens of 1024x768 and 800x600, both at 0,0. Mono's WinForms can't run it again in the same process
    // (Application.Exit's quit goes to the first UI thread, and a run leaves messages behind that reach the next).
    public class ProgramRun : IDisposable
    {
        /// <summary>
        /// With XDG_CONFIG_HOME pointed here, the tests expect the settings file and the
        /// BigDesktopWallpaper_N.bmp files in Folder, the MultiVirtualDesktop subfolder.
        /// </summary>
        public static readonly string ConfigHome = Path.Combine(Path.GetTempPath(), "MultiVirtualDesktop.Tests");
        public static readonly string Folder = Path.Combine(ConfigHome, "MultiVirtualDesktop");
        public static readonly string Settings = Path.Combine(Folder, "MultiVirtualDesktop.ini");
        public static readonly string Red = Path.Combine(ConfigHome, "red.bmp");
        public readonly Thread UI;
        public FMain Form;
        volatile Control _uiControl;

        public ProgramRun()
        {
            // Mono's ApplicationData: keeps the tests away from the user's settings and wallpapers
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", ConfigHome);
            Directory.CreateDirectory(Folder);
            FMainTests.Picture(Red, 20, 10, Color.Red);
            // The starting settings are cell 00 set to the red picture plus the AUTORUN line; the
            // first test checks that they reach txtPic00 and checkBoxAutorun.
            File.WriteAllLines(Settings, new[] { "00;" + Red, "AUTORUN" });
            UI = new Thread(() =>
            {
                EventHandler idle = null;
                idle = (s, e) =>
                {
                    // Form has to be assigned before the timer check, because Field reads from
                    // Form; until FMain exists and Load has enabled timer1, the handler just waits
                    // for the next idle.
                    Form = Application.OpenForms.OfType<FMain>().FirstOrDefault();
                    if (Form == null || !Field<System.Windows.Forms.Timer>("timer1").Enabled) // FMain_Load ends with HideForm
                        return;
                    // The handler is detached once it has run, so it does its setup only once.
                    Application.Idle -= idle;
                    // Mono's NotifyIcon finalizer uses the closed X connection, which hangs the test host at its exit
                    GC.SuppressFinalize(Field<NotifyIcon>("notifyIcon1"));
                    // A control of the UI thread's own for Invoke: FMain's handle is re-created when it shows or hides
                    var control = new Control();
                    control.CreateControl();
                    _uiControl = control;
                };
                Application.Idle += idle;
                // Main takes no parameters, hence the null arguments; the call blocks in
                // Application.Run until the program exits, which is why it runs on its own thread.
                typeof(FMain).Assembly.EntryPoint.Invoke(null, null);
            }) { IsBackground = true };
            // The apartment state can only be set before Start; Main's STAThread attribute applies
            // only to the process's main thread, not to this one.
            UI.SetApartmentState(ApartmentState.STA);
            UI.Start();
            // _uiControl is volatile so that the UI thread's write is seen here; if setup takes
            // longer than 10 s, the fixture fails.
            Assert.True(SpinWait.SpinUntil(() => _uiControl != null, 10000));
        }

        public void Dispose()
        {
            // After Exit_EndsTheProgram the thread has already ended, so nothing is invoked then.
            if (UI.IsAlive)
                On(Application.Exit);
        }

        /// <summary>
        /// GetField returns null for an unknown name, so a mistyped field name fails with a
        /// NullReferenceException.
        /// </summary>
        public T Field<T>(string name) => (T)typeof(FMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);

        // Calls a handler or method of FMain's that nothing public reaches
        public void Call(string method, params object[] args) =>
            typeof(FMain).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, args);

        /// <summary>
        /// Invoke blocks the test thread until the action has run on the UI thread.
        /// </summary>
        public void On(Action action) => _uiControl.Invoke(action);

        /// <summary>
        /// Invoke returns object, so the delegate's result is cast back to T.
        /// </summary>
        public T On<T>(Func<T> func) => (T)_uiControl.Invoke(func);
    }

    // Runs the tests in the order they are written, on the one run of the program
    public class WrittenOrder : ITestCaseOrderer
    {
        /// <summary>
        /// The C# compiler gives a class's methods metadata tokens in declaration order, so this
        /// yields the order in which the tests are written.
        /// </summary>
        public IEnumerable<T> OrderTestCases<T>(IEnumerable<T> testCases) where T : ITestCase =>
            testCases.OrderBy(t => ((IReflectionMethodInfo)t.TestMethod.Method).MethodInfo.MetadataToken);
    }

    // Drives FMain through its own controls and handlers, as a user does
    [TestCaseOrderer("MultiVirtualDesktop.Tests.WrittenOrder", "MultiVirtualDesktop.Tests")]
    public class FMainTests : IClassFixture<ProgramRun>
    {
        /// <summary>
        /// The HKCU Run key, where the autorun test expects a value named MultiVirtualDesktop.
        /// </summary>
        const string Run = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";
        readonly ProgramRun _program;

        public FMainTests(ProgramRun program)
        {
            _program = program;
        }

        [Fact]
        public void Start_LoadsSettingsIntoADesktopByScreenGridWithTrayIcon()
        {
            var tray = Field<NotifyIcon>("notifyIcon1");
            Assert.Equal("Multi Virtual Desktop", tray.Text);
            Assert.NotNull(tray.Icon);
            Assert.Equal(new[] { "Show/Hide", "Exit" }, tray.ContextMenu.MenuItems.Cast<MenuItem>().Select(m => m.Text));
            var table = Field<TableLayoutPanel>("tableLayoutPanelMain");
            // Only styles with a nonzero size count: 4 rows for the 4 virtual desktops and 2
            // columns for the 2 screens.
            Assert.Equal(4, On(() => table.RowStyles.Cast<RowStyle>().Count(r => r.Height > 0)));
            Assert.Equal(2, On(() => table.ColumnStyles.Cast<ColumnStyle>().Count(c => c.Width > 0)));
            Assert.Equal(ProgramRun.Red, On(() => Find("txtPic00").Text));
            Assert.True(On(() => Field<CheckBox>("checkBoxAutorun").Checked));
        }

        [Fact]
        public void ShowHide_FromTrayMenuAndDoubleClick()
        {
            Tray("Show/Hide"); // Mono shows the window at start: this first one only shows it again
            Tray("Show/Hide");
            // A second toggle hides the window, and hiding enables timer1.
            Assert.False(On(() => _program.Form.Visible));
            Assert.True(On(() => Field<System.Windows.Forms.Timer>("timer1").Enabled));
            Tray("Show/Hide");
            Assert.True(On(() => _program.Form.Visible));

            Tray("Show/Hide");
            // The double-click handler is called through reflection, with null sender and event
            // args, because code cannot raise a tray-icon double-click.
            On(() => _program.Call("notifyIcon1_MouseDoubleClick", null, null));
            Settle();
            Assert.True(On(() => _program.Form.Visible));
        }

        [Fact]
        public void PickedPicture_ShowsItsPreview()
        {
            // Setting the text alone, with no button click, is enough for pBox11 to load the 30x20
            // preview.
            On(() => Find("txtPic11").Text = Picture(Path.Combine(ProgramRun.ConfigHome, "green.bmp"), 30, 20, Color.Green));
            Assert.Equal(new Size(30, 20), On(() => ((PictureBox)Find("pBox11")).Image.Size));
        }

        [Fact]
        public void Cancel_DropsEditsSinceLastOk()
        {
            // Ok first saves the current cells, so Cancel has a known state to return to.
            Click("btnOk");
            Tray("Show/Hide");
            On(() => Find("txtPic00").Text = Picture(Path.Combine(ProgramRun.ConfigHome, "blue.bmp"), 20, 10, Color.Blue));
            On(() => Find("txtPic01").Text = ProgramRun.Red);

            Click("btnCancel");
            Assert.Equal(ProgramRun.Red, On(() => Find("txtPic00").Text));
            // Cell 01 was never saved, so Cancel empties it again.
            Assert.Equal("", On(() => Find("txtPic01").Text));
            Assert.False(On(() => _program.Form.Visible));
        }

        [Fact]
        public void Ok_SavesSettingsAndOneSpannedWallpaperPerDesktop()
        {
            var wide = Picture(Path.Combine(ProgramRun.ConfigHome, "wide.bmp"), 200, 100, Color.Red);
            Tray("Show/Hide");
            On(() => Find("txtPic00").Text = wide);
            On(() => Field<CheckBox>("checkBoxAutorun").Checked = false);
            Click("btnOk");

            var lines = File.ReadAllLines(ProgramRun.Settings);
            // The file holds 81 cell lines, 00 to 88, then a closing "--"; only 00 has a path
            // here.
            Assert.Equal(9 * 9 + 1, lines.Length);
            Assert.Equal(new[] { "00;" + wide, "01;", "02;" }, lines.Take(3));
            Assert.Equal("--", lines.Last());
            // The screens are 1024x768 and 800x600, both at 0,0, so their union, and each
            // desktop's wallpaper, is 1024x768.
            for (int desktop = 0; desktop < 4; desktop++)
                using (var wallpaper = new Bitmap(Path.Combine(ProgramRun.Folder, $"BigDesktopWallpaper_{desktop}.bmp")))
                    Assert.Equal(new Size(1024, 768), wallpaper.Size);
            using (var wallpaper = new Bitmap(Path.Combine(ProgramRun.Folder, "BigDesktopWallpaper_0.bmp")))
            {
                // Screen 0 shows the picture fitted at 1024x512 from y 128; screen 1's empty cell is black
                Assert.Equal(Color.Red.ToArgb(), wallpaper.GetPixel(900, 400).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), wallpaper.GetPixel(900, 700).ToArgb());
                // (400,300) lies inside screen 0's red band (y 128 to 639) and also inside screen
                // 1, so black there means screen 1's empty cell is drawn over screen 0.
                Assert.Equal(Color.Black.ToArgb(), wallpaper.GetPixel(400, 300).ToArgb());
            }
            // Ok also hides the window.
            Assert.False(On(() => _program.Form.Visible));
        }

        [Fact]
        public void Autorun_OkAddsAndRemovesTheRunValue()
        {
            // Deleting with throwOnMissingValue false clears any value left by an earlier run
            // without failing when none exists.
            using (var run = Registry.CurrentUser.OpenSubKey(Run, true))
                run.DeleteValue("MultiVirtualDesktop", false);
            var autorun = Field<CheckBox>("checkBoxAutorun");
            Tray("Show/Hide");
            On(() => autorun.Checked = true);
            Click("btnOk");
            // When checked, Ok writes the executable path in double quotes.
            Assert.Equal("\"" + Application.ExecutablePath + "\"", RunValue());

            Tray("Show/Hide");
            On(() => autorun.Checked = false);
            Click("btnOk");
            Assert.Null(RunValue());
        }

        [Fact]
        public void SwitchingDesktop_SetsThatDesktopsWallpaper()
        {
            // The test waits for $HOME/.fehbg to name desktop 1's wallpaper file, which shows that
            // a wallpaper was set after the switch.
            var fehbg = Path.Combine(Environment.GetEnvironmentVariable("HOME"), ".fehbg");
            try
            {
                // wmctrl -s 1 switches the window manager to the desktop with index 1; the program
                // has 5 s to react.
                Process.Start("wmctrl", "-s 1").WaitForExit();
                Assert.True(SpinWait.SpinUntil(() => File.Exists(fehbg) && File.ReadAllText(fehbg).Contains(Path.Combine(ProgramRun.Folder, "BigDesktopWallpaper_1.bmp")), 5000));
            }
            finally
            {
                // Switching back in finally leaves the display on desktop 0 even when the wait
                // fails.
                Process.Start("wmctrl", "-s 0").WaitForExit();
            }
            using (var key = Registry.CurrentUser.OpenSubKey(@"Control Panel\Desktop"))
                Assert.Equal("22", key.GetValue("WallpaperStyle"));
        }

        [Fact]
        public void MaintainAspectRatio_FitsWideAndTallPicturesCentredInTheScreen()
        {
            // 200x100 is width-bound: 1024/200 = 5.12, giving 1024x512, centred at y (768-512)/2 =
            // 128. 100x200 is height-bound: 768/200 = 3.84, giving 384x768, centred at x
            // (1024-384)/2 = 320.
            Assert.Equal(new Rectangle(0, 128, 1024, 512), Fit(200, 100));
            Assert.Equal(new Rectangle(320, 0, 384, 768), Fit(100, 200));
        }

        [Fact]
        public void Exit_EndsTheProgram()
        {
            Tray("Show/Hide");
            // btnQuit is clicked directly because the window was just shown; the Join returning
            // within 10 s proves Main returned and the UI thread ended.
            On(Field<Button>("btnQuit").PerformClick);
            Assert.True(_program.UI.Join(10000));
        }

        /// <summary>
        /// Fit returns where MaintainAspectRatio places a picture of the given size in a 1024x768
        /// rectangle.
        /// </summary>
        Rectangle Fit(int width, int height)
        {
            using (var picture = new Bitmap(width, height))
            {
                var args = new object[] { picture, new Rectangle(0, 0, 1024, 768) };
                // Reflection writes ref and out parameters back into the argument array, so
                // args[1] holds the rectangle after the call.
                _program.Call("MaintainAspectRatio", args);
                return (Rectangle)args[1];
            }
        }

        /// <summary>
        /// Saves a solid-colour BMP of the given size and returns its path, so callers can use it
        /// inline.
        /// </summary>
        internal static string Picture(string path, int width, int height, Color color)
        {
            using (var picture = new Bitmap(width, height))
            {
                using (var g = Graphics.FromImage(picture))
                    g.Clear(color);
                picture.Save(path, ImageFormat.Bmp);
            }
            return path;
        }

        static object RunValue()
        {
            // Read-only access is enough here; GetValue gives null when the value is absent, which
            // the autorun test checks.
            using (var key = Registry.CurrentUser.OpenSubKey(Run))
                return key.GetValue("MultiVirtualDesktop");
        }

        // A hidden window's buttons don't click: the window must be shown first, and Mono shows it in a few messages
        void Click(string name)
        {
            var button = Field<Button>(name);
            // CanSelect is polled on the UI thread every time, for up to 5 s, until the button is
            // visible and enabled.
            Assert.True(SpinWait.SpinUntil(() => On(() => button.CanSelect), 5000));
            On(button.PerformClick);
            Settle();
        }

        void Tray(string item)
        {
            // Single throws if no menu item, or more than one, has that text.
            On(Field<NotifyIcon>("notifyIcon1").ContextMenu.MenuItems.Cast<MenuItem>().Single(m => m.Text == item).PerformClick);
            Settle();
        }

        // Waits for the UI thread to idle after the X server's answers: Mono re-creates the window in later
        // messages, and raises Load again then
        void Settle()
        {
            // The fixed pause lets the X server's replies arrive before the next idle is awaited.
            Thread.Sleep(200);
            var idle = new ManualResetEventSlim();
            EventHandler handler = (s, e) => idle.Set();
            On(() => Application.Idle += handler);
            // Wait's result is not checked, so after 5 s without an idle the test simply goes on.
            idle.Wait(5000);
            // The handler is detached so later idles don't keep setting an event nobody waits on.
            On(() => Application.Idle -= handler);
        }

        T Field<T>(string name) => _program.Field<T>(name);

        /// <summary>
        /// Searches all nested controls and takes the first match; an unknown name throws because
        /// the array is empty.
        /// </summary>
        Control Find(string name) => _program.Form.Controls.Find(name, true)[0];

        void On(Action action) => _program.On(action);

        T On<T>(Func<T> func) => _program.On(func);
    }
}
