/*
 * Keeps a grid of picture paths with one row per virtual desktop and one column per screen, and
 * stores it as text lines plus an autorun flag. For each desktop it renders the chosen pictures
 * into one bitmap that spans all screens. While the form is hidden, a 50 ms timer watches which
 * desktop is current and applies that desktop's bitmap as the wallpaper. The constructor clones
 * the designer's single cell into every grid position. Every handler then finds a cell's controls
 * by a name ending in its two-digit row-and-column key, so the designer and runtime names must
 * keep that suffix.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Resources;

namespace MultiVirtualDesktop
{
    public partial class FMain : Form
    {
        /// <summary>
        /// Index of the desktop whose wallpaper was last applied; -1 makes the next timer tick
        /// apply the wallpaper again even if the desktop has not changed.
        /// </summary>
        int _lastDesktop;
        ContextMenu _contextMenu;
        string _wallpaperFilename;
        string _lastFile;
        /// <summary>
        /// Snapshot of every screen's position and size, compared on each tick to detect monitor
        /// changes.
        /// </summary>
        Rectangle[] _screenBounds;
        /// <summary>
        /// Makes the first ShowHide call take the show path even when Visible is already true.
        /// </summary>
        bool _firstLoad = true;

        public FMain()
        {
            InitializeComponent();
            // Must run before anything looks up grid controls by name, because only cell 00 exists
            // after InitializeComponent.
            this.duplicateAllCells();
            _lastDesktop = -1;
            string base_wall = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            base_wall = Path.Combine(base_wall, "MultiVirtualDesktop");
            if (!Directory.Exists(base_wall))
                Directory.CreateDirectory(base_wall);
            // The XX placeholder is replaced by the desktop index, so desktop 2 is stored as
            // BigDesktopWallpaper_2.bmp in the same folder.
            _wallpaperFilename = Path.Combine(base_wall, "BigDesktopWallpaper_XX.bmp");
            _lastFile = Path.Combine(base_wall, "MultiVirtualDesktop.ini");

            setCurrentScreenBounds();
            timer1.Interval = 50;
        }

        /// <summary>
        /// Toggles the window from the tray menu; showing it stops the timer so desktop switches
        /// are ignored while the grid is being edited.
        /// </summary>
        private void ShowHide()
        {
            if (this.Visible && !_firstLoad)
            {
                HideForm();
                return;
            }
            timer1.Stop();
            setTableSize();
            this.Show();
            ShowInTaskbar = true;
            WindowState = FormWindowState.Normal;
            _firstLoad = false;
        }

        /// <summary>
        /// Reads the file written by btnOk_Click: every line but the last is "rc;path", where r and
        /// c are single digits, and the last line is the autorun flag. A missing or empty file
        /// leaves the grid unchanged.
        /// </summary>
        private void LoadSettings()
        {
            if (!File.Exists(_lastFile))
                return;
            string[] fcontent = File.ReadAllLines(_lastFile);
            if (fcontent.Length < 1)
                return;
            // Stops one line short so the flag line is never parsed as a cell; Substring(3) skips
            // the two-digit key and the semicolon.
            for (int i = 0; i < fcontent.Length - 1; i++)
            {
                var mykey = fcontent[i].Substring(0, 2);
                var tbox = (TextBox)tableLayoutPanelMain.Controls.Find("txtPic" + mykey, true)[0];
                // Setting Text raises txtPic_TextChanged, which also refreshes the cell's preview.
                tbox.Text = fcontent[i].Substring(3);
            }
            checkBoxAutorun.Checked = (fcontent[fcontent.Length - 1] == "AUTORUN");
        }

        private void FMain_Load(object sender, EventArgs e)
        {
            lblCopyright.Text = "© Calnotix - Free Forever";
            notifyIcon1.Visible = true;
            notifyIcon1.Text = "Multi Virtual Desktop";
            notifyIcon1.Icon = Properties.Resources.mvdesk;
            _contextMenu = new ContextMenu();
            _contextMenu.MenuItems.Add("Show/Hide", (s, _) => { ShowHide(); });
            _contextMenu.MenuItems.Add("Exit", (s, _) => { Application.Exit(); });
            notifyIcon1.ContextMenu = _contextMenu;

            // The form starts hidden, so the grid is sized and loaded here and HideForm starts the
            // timer.
            setTableSize();
            LoadSettings();
            HideForm();
        }

        private void HideForm()
        {
            // Hide the window and start the background timer
            this.Hide();
            // The timer runs only while the form is hidden; each path that shows the form stops it
            // again.
            ShowInTaskbar = false;
            timer1.Start();
        }

        /// <summary>
        /// Puts the chosen path into the box, which refreshes the preview through TextChanged; a
        /// cancelled dialog leaves the box as it was.
        /// </summary>
        private void ChooseFile(TextBox box)
        {
            using (var dialog = new OpenFileDialog { Filter = "Image files (*.bmp, *.jpg, *.jpeg, *.jpe, *.jfif, *.png, *.bmp) | *.bmp; *.jpg; *.jpeg; *.jpe; *.jfif; *.png |All Files (*.*)|*.*" })
            {
                // Opens the dialog in the folder of the current path, or in the default folder
                // when the box is empty.
                dialog.InitialDirectory = String.IsNullOrEmpty(box.Text) ? null : Path.GetDirectoryName(box.Text);
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;
                box.Text = dialog.FileName;
            }
        }

        /// <summary>
        /// Finds the position of the current desktop by comparing it with each desktop by index;
        /// returns -1 if none matches, and the tick then does nothing.
        /// </summary>
        private int GetDesktopIndex()
        {
            for (int i = 0; i < Desktop.Count; i++)
                if (Desktop.Current.Equals(Desktop.FromIndex(i)))
                    return i;
            return -1;
        }

        /// <summary>
        /// Runs every 50 ms while hidden. A change in the screen layout takes priority and rebuilds
        /// every collage; otherwise the wallpaper is set only when the desktop index differs from
        /// the last one applied.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Check for screen resize
            if (this.checkIfScreensResized())
            {                
                setCurrentScreenBounds();
                // btnOk_Click rebuilds the bitmaps for the new layout and resets _lastDesktop, so
                // the next tick applies the wallpaper again.
                btnOk_Click(null, null);
                return;
            }
            var i = GetDesktopIndex();
            if (i == -1)
                return;
            if (_lastDesktop == i)
                return;
            SetBackground(i);
            _lastDesktop = i;
        }

        /// <summary>
        /// Writes the wallpaper display values for the current user, then calls
        /// SystemParametersInfo with SPI_SETDESKWALLPAPER and the update-profile and send-change
        /// flags to switch to the bitmap saved for desktop i.
        /// </summary>
        public void SetBackground(int i)
        {
            RegistryKey regKey = Registry.CurrentUser.OpenSubKey("Control Panel\\Desktop", true);
            regKey.SetValue(@"PicturePosition", "10");
            regKey.SetValue(@"TileWallpaper", "0");
            regKey.SetValue(@"WallpaperStyle", "22");
            regKey.Close();
            NativeMethods.SystemParametersInfo(0x0014, 0, _wallpaperFilename.Replace("XX", i.ToString()), 0x0001 | 0x0002);
        }

        /// <summary>
        /// Returns true when the number of screens differs from the snapshot, or when any screen at
        /// the same index has moved or changed size.
        /// </summary>
        private bool checkIfScreensResized()
        {
            if (Screen.AllScreens.Length != _screenBounds.Length)
                return true;            
            for (int i = 0; i < Screen.AllScreens.Length; i++)
            {
                Rectangle ScreenBounds = Screen.AllScreens[i].Bounds;                
                if (_screenBounds[i].Y != ScreenBounds.Top ||
                    _screenBounds[i].X != ScreenBounds.Left ||
                    _screenBounds[i].Width != ScreenBounds.Width ||
                    _screenBounds[i].Height != ScreenBounds.Height)
                    return true;
            }
            return false;
        }

        private void setCurrentScreenBounds()
        {
            _screenBounds = null;            
            _screenBounds = new Rectangle[Screen.AllScreens.Length];            
            for (int i = 0; i < Screen.AllScreens.Length; i++)
            {   
                var scrBounds = Screen.AllScreens[i].Bounds;
                _screenBounds[i].Y = scrBounds.Top;
                _screenBounds[i].X = scrBounds.Left;
                _screenBounds[i].Width = scrBounds.Width;
                _screenBounds[i].Height = scrBounds.Height;
            }
        }

        /// <summary>
        /// Saves all 81 cells and the flag, updates the Run key, renders one collage per existing
        /// desktop, then hides the form. The timer also calls it with null arguments after a screen
        /// change.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {

            // One line per cell plus one for the flag: 9 × 9 + 1 = 82 lines.
            string[] alloutLines = new string[tableLayoutPanelMain.RowCount * tableLayoutPanelMain.ColumnCount + 1];

            for (int nrow = 0; nrow < tableLayoutPanelMain.RowCount; nrow++)
            {
                for (int ncol = 0; ncol < tableLayoutPanelMain.ColumnCount; ncol++)
                {
                    // Row and column are single digits in the 9 × 9 grid, so the key is always two
                    // characters, as LoadSettings expects.
                    var mykey = nrow.ToString() + ncol.ToString();                    
                    var tbox = (TextBox)tableLayoutPanelMain.Controls.Find("txtPic" + mykey, true)[0];
                    alloutLines[nrow * tableLayoutPanelMain.ColumnCount + ncol] = $"{mykey};{tbox.Text}";
                }
            }
            alloutLines[tableLayoutPanelMain.RowCount * tableLayoutPanelMain.ColumnCount] = checkBoxAutorun.Checked ? "AUTORUN" : "--";
            File.WriteAllLines(_lastFile, alloutLines);                       
            RegistryKey rkApp = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true);
            if (checkBoxAutorun.Checked)
            {
                // Adds the quoted executable path only when the value is missing, and deletes it
                // only when it exists, so repeated saves change nothing.
                if (rkApp.GetValue("MultiVirtualDesktop") == null)
                {
                    rkApp.SetValue("MultiVirtualDesktop", "\"" + Application.ExecutablePath + "\"");
                }
            }
            else
            {
                if (rkApp.GetValue("MultiVirtualDesktop") != null)
                {
                    rkApp.DeleteValue("MultiVirtualDesktop", false); 
                }
            }

            // Only rows for existing desktops and columns for existing screens are rendered; other
            // cells are saved but not used.
            for (int nrow = 0; nrow < Desktop.Count; nrow++)
            {
                string[] ncolChoosenWallpapers = new string[Screen.AllScreens.Length];
                for (int ncol = 0; ncol < Screen.AllScreens.Length; ncol++)
                {
                    var mykey = nrow.ToString() + ncol.ToString();
                    var tbox = (TextBox)tableLayoutPanelMain.Controls.Find("txtPic" + mykey, true)[0];
                    ncolChoosenWallpapers[ncol] = tbox.Text;
                }
                using (var collagePic = PrepareCollage(ncolChoosenWallpapers))
                    collagePic.Save(_wallpaperFilename.Replace("XX", nrow.ToString()), System.Drawing.Imaging.ImageFormat.Bmp);
            }
            // Forces the next tick to apply the freshly written bitmap for the current desktop.
            _lastDesktop = -1;
            HideForm();
        }

        /// <summary>
        /// Shows the form the same way ShowHide does, but always shows and leaves _firstLoad
        /// unchanged.
        /// </summary>
        private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            timer1.Stop();
            setTableSize();
            this.Show();
            ShowInTaskbar = true;
            WindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// Every "..." button shares this handler and finds its text box through the last two
        /// characters of its own name.
        /// </summary>
        private void btn_Click(object sender, EventArgs e)
        {
            Control ctr = (Control)sender;
            var mykey = ctr.Name;
            mykey = mykey.Substring(mykey.Length - 2);
            var tbox = (TextBox)tableLayoutPanelMain.Controls.Find("txtPic" + mykey, true)[0];
            ChooseFile(tbox);
        }

        /// <summary>
        /// Loads a preview into the matching picture box. An empty or unreadable path raises an
        /// exception that is swallowed, so the previous preview stays.
        /// </summary>
        private void txtPic_TextChanged(object sender, EventArgs e)
        {
            TextBox txtctr = (TextBox)sender;
            var mykey = txtctr.Name;
            mykey = mykey.Substring(mykey.Length - 2);
            var pBox = (PictureBox)tableLayoutPanelMain.Controls.Find("pBox" + mykey, true)[0];
            // Set here because duplicatePanel does not copy SizeMode to cloned picture boxes.
            pBox.SizeMode = PictureBoxSizeMode.Zoom;
            try
            {
                pBox.Image = Image.FromFile(txtctr.Text);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Discards edits by reloading the saved file before hiding; cells missing from the file
        /// keep their edited text.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            LoadSettings();
            HideForm();
        }
        
        /// <summary>
        /// Splits the width evenly over the screens and the height over the desktops, and gives the
        /// remaining columns and rows zero size. With 3 screens, columns 0–2 get 100 / 3 = 33 and
        /// columns 3–8 get 0.
        /// </summary>
        private void setTableSize()
        {
            int numMon = Screen.AllScreens.Length;
            int newWidth = 100 / numMon;
            
            for (int col = 0; col < tableLayoutPanelMain.ColumnCount; col++)
            {
                if (col < numMon)
                    tableLayoutPanelMain.ColumnStyles[col].Width = newWidth;
                else
                    tableLayoutPanelMain.ColumnStyles[col].Width = 0;
            }
            int numDesk = 0;
            try
            {
                // Any failure to read the desktop count is treated as an unsupported system, and
                // the program exits.
                numDesk = Desktop.Count;    
            }
            catch
            {
                MessageBox.Show("Sorry, Multi Virtual Desktop is designed to work ONLY on Windows 10 Anniversary Update or above", "ERROR", MessageBoxButtons.OK);
                Application.Exit();
                return;
            }
            int heigthRow = 100 / numDesk;
            for (int row = 0; row < tableLayoutPanelMain.RowCount; row++)
            {
                if (row < numDesk) 
                    tableLayoutPanelMain.RowStyles[row].Height = heigthRow;
                else
                    tableLayoutPanelMain.RowStyles[row].Height = 0;
            }
        }
        
        /// <summary>
        /// Fills every cell except (0,0) with a new panel built from the designer's cell. The panel
        /// name ends in the row and column digits, and duplicatePanel uses those digits to name the
        /// child controls.
        /// </summary>
        private void duplicateAllCells()
        {
            var sourceControl = tableLayoutPanelMain.GetControlFromPosition(0, 0);
            for (int irow = 0; irow < tableLayoutPanelMain.RowCount; irow++)
            {
                for (int icol = 0; icol < tableLayoutPanelMain.ColumnCount; icol++)
                {
                    // Row and column are never negative, so this skips only cell (0,0), the source
                    // itself.
                    if (irow + icol > 0)
                    {
                        Panel newP = new Panel();
                        newP.Dock = sourceControl.Dock;
                        newP.Location = sourceControl.Location;
                        newP.BorderStyle = ((Panel)sourceControl).BorderStyle;
                        newP.Name = "panel" + irow.ToString() + icol.ToString();
                        newP.Size = sourceControl.Size;
                        duplicatePanel((Panel)sourceControl, newP);
                        // The label can be found under its final name because duplicatePanel has
                        // already renamed the controls with this panel's suffix.
                        var llbl = newP.Controls.Find("LabDeskMon" + irow.ToString() + icol.ToString(), false);
                        if (llbl.Length > 0)
                        {
                            llbl[0].Text = $"Destop {irow + 1}" +
                                           $" - Screen {icol + 1}";
                        }
                        tableLayoutPanelMain.Controls.Add(newP, icol, irow);
                    }
                }
            }
        }
        
        /// <summary>
        /// Copies only TextBox, Label, Button and PictureBox children, matched by exact type, and
        /// copies their position, size, anchor and text. Cloned text boxes stay hidden like the
        /// original.
        /// </summary>
        private void duplicatePanel(Panel sourcePanel, Panel destPanel)
        {
            foreach (Control ctr in sourcePanel.Controls)
            {
                Control destCtr = null;
                
                if (ctr.GetType() == typeof(TextBox))
                {
                    destCtr = new TextBox();
                    destCtr.Visible = false;
                }
                
                if (ctr.GetType() == typeof(Label))
                {
                    destCtr = new Label();
                }

                if (ctr.GetType() == typeof(Button))
                {
                    destCtr = new Button();
                }

                if (ctr.GetType() == typeof(PictureBox))
                {
                    destCtr = new PictureBox();
                }

                // Replaces the two-digit suffix, so txtPic00 placed in panel35 becomes txtPic35.
                destCtr.Name = ctr.Name.Substring(0, ctr.Name.Length - 2) + destPanel.Name.Substring(destPanel.Name.Length - 2);
                destCtr.Anchor = ctr.Anchor;
                destCtr.Text = ctr.Text;
                destCtr.Location = ctr.Location;
                destCtr.Size = ctr.Size;
                // Attaches the same shared handlers the designer gave cell 00; the lowercase
                // compare matches "txtPic" and "btn".
                switch (destCtr.Name.Substring(0, destCtr.Name.Length - 2).ToLower())
                {
                    case "btn":
                        destCtr.Click += new EventHandler(btn_Click);
                        break;
                    case "txtpic":
                        destCtr.TextChanged += new EventHandler(txtPic_TextChanged);
                        break;
                }
                if (destCtr != null)
                    destPanel.Controls.Add(destCtr);
            }
        }
        /// <summary>
        /// Stops the timer first so no tick runs while the application shuts down.
        /// </summary>
        private void btnQuit_Click(object sender, EventArgs e)
        {
            timer1.Stop();
            Application.Exit();
        }

        /// <summary>
        /// Builds one bitmap that covers every screen. Negative coordinates are shifted so the
        /// top-left screen starts at zero. Example: primary 1920×1080 at (0,0) and a 1280×1024
        /// screen at (-1280,0) give fullSize (-1280,0,1920,1080) and ofPoint.X 1280, so the bitmap
        /// is 3200×1080 and the primary is drawn at x 1280.
        /// </summary>
        private Bitmap PrepareCollage(String[] pics)
        {
            Screen[] sc = Screen.AllScreens;
            // Compute total canvas size
            Rectangle fullSize = new Rectangle(sc[0].Bounds.X, sc[0].Bounds.Y, sc[0].Bounds.Width, sc[0].Bounds.Height);

            for (int i = 1; i < sc.Length; i++)
            {
                Screen worScr = sc[i];
                if (worScr.Bounds.Right > fullSize.Right)
                    fullSize.Width += (worScr.Bounds.Right - fullSize.Width);
                if (worScr.Bounds.Bottom > fullSize.Bottom)
                    fullSize.Height = fullSize.Height + (worScr.Bounds.Bottom - fullSize.Height);
                // Changing X keeps Width, so a screen on the left extends the canvas only through
                // the offset added below.
                if (worScr.Bounds.Left < fullSize.Left)
                    fullSize.X = worScr.Bounds.X;
                if (worScr.Bounds.Top < fullSize.Top)
                    fullSize.Y = worScr.Bounds.Y;
            }
            Point ofPoint = new Point();
            if (fullSize.X < 0)
                ofPoint.X = Math.Abs(fullSize.X);
            if (fullSize.Y < 0)
                ofPoint.Y = Math.Abs(fullSize.Y);

            Rectangle bgSize = new Rectangle(fullSize.X + ofPoint.X, fullSize.Y + ofPoint.Y,
                fullSize.Width + ofPoint.X, fullSize.Height + ofPoint.Y);

            Bitmap bg = new Bitmap(bgSize.Width, bgSize.Height);
            Graphics g = Graphics.FromImage(bg);

            // Pictures are matched by sorted position: pics[i] goes to the i-th screen in
            // top-to-bottom, left-to-right order, not to Screen.AllScreens[i].
            int[] SortedIdx = SortScreens();
            for (int i = 0; i < sc.Length; i++)
            {
                var scrIndex = SortedIdx[i];
                var screen = sc[scrIndex];
                Rectangle bSize = new Rectangle(screen.Bounds.X + ofPoint.X, screen.Bounds.Y + ofPoint.Y,
                    screen.Bounds.Width, screen.Bounds.Height);
                AddImageToDesktop(bg, g,
                    pics[i], bSize, scrIndex);
            }
            g.Dispose();

            return bg;
        }
        /// <summary>
        /// Returns screen indices sorted by Y and then by X within rows. A row ends when a screen's
        /// top is at or below the bottom of the row's first screen. Example: A(0,0), B(-1920,0) and
        /// C(0,1080), each 1920×1080, give B, A, C, which is [1, 0, 2].
        /// </summary>
        private int[] SortScreens()
        {
            int[] sortIdx = new int[Screen.AllScreens.Length];
            for (int i = 0; i < Screen.AllScreens.Length; i++)
            {
                sortIdx[i] = i;
            }

            // First sort in a Y's  ascending
            for (int i = 0; i < Screen.AllScreens.Length - 1; i++)
            {
                for (int j = i + 1; j < Screen.AllScreens.Length; j++)
                {
                    if (Screen.AllScreens[sortIdx[i]].Bounds.Y > Screen.AllScreens[sortIdx[j]].Bounds.Y)
                    {
                        var tmp = sortIdx[i];
                        sortIdx[i] = sortIdx[j];
                        sortIdx[j] = tmp;
                    }
                }
            }

            // Than sort in a X's ascending but respect sorted Y
            int start_row = 0;
            int row_height = Screen.AllScreens[sortIdx[0]].Bounds.Y + Screen.AllScreens[sortIdx[0]].Bounds.Height;
            for (int i = 1; i < Screen.AllScreens.Length; i++)
            {
                if (Screen.AllScreens[sortIdx[i]].Bounds.Y >= row_height)
                {
                    // Sorts the row just completed, positions start_row to i-1, by X before a new
                    // row begins at i.
                    for (int j = start_row; j <= i - 1 - 1; j++)
                    {
                        for (int k = j + 1; k <= i - 1; k++)
                        {
                            if (Screen.AllScreens[sortIdx[j]].Bounds.X > Screen.AllScreens[sortIdx[k]].Bounds.X)
                            {
                                var tmp = sortIdx[j];
                                sortIdx[j] = sortIdx[k];
                                sortIdx[k] = tmp;
                            }
                        }
                    }
                    start_row = i;
                    row_height = Screen.AllScreens[sortIdx[i]].Bounds.Y + Screen.AllScreens[sortIdx[i]].Bounds.Height;
                }
            }

            // The last row never meets a following screen inside the loop, so it is sorted here.
            if (start_row < Screen.AllScreens.Length - 1)
            {
                for (int j = start_row; j <= Screen.AllScreens.Length - 1 - 1; j++)
                {
                    for (int k = j + 1; k <= Screen.AllScreens.Length - 1; k++)
                    {
                        if (Screen.AllScreens[sortIdx[j]].Bounds.X > Screen.AllScreens[sortIdx[k]].Bounds.X)
                        {
                            var tmp = sortIdx[j];
                            sortIdx[j] = sortIdx[k];
                            sortIdx[k] = tmp;
                        }
                    }
                }
            }

            return sortIdx;
        }
        /// <summary>
        /// Paints the screen area black first, so an empty path leaves that screen black. Otherwise
        /// the image is scaled to fit inside the area with its aspect ratio kept. The caller owns
        /// and disposes g.
        /// </summary>
        public void AddImageToDesktop(Bitmap desktopBitmap, Graphics g, string filename, Rectangle bounds, int idx)
        {
            g.FillRectangle(Brushes.Black, bounds);
            if (String.IsNullOrEmpty(filename))
                return;
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            Bitmap img = new Bitmap(filename);
            Rectangle src = new Rectangle(0, 0, img.Width, img.Height);

            MaintainAspectRatio(img, ref bounds);
            // When the fitted area spills past the canvas, the image is drawn again at positions
            // moved by the canvas size. For Y -200 on a 1080-high canvas, y becomes 880.
            if (bounds.X < 0 || bounds.Y < 0 || bounds.X + bounds.Width > desktopBitmap.Width ||
                bounds.Y + bounds.Height > desktopBitmap.Height)
            {
                int x = bounds.X;
                int y = bounds.Y;
                if (bounds.Y < 0)
                {
                    y = desktopBitmap.Height + bounds.Y;
                }
                else if (bounds.Y + bounds.Height > desktopBitmap.Height)
                {
                    y = 0 - (desktopBitmap.Height - bounds.Height + bounds.Y);
                }

                if (bounds.X < 0)
                {
                    x = desktopBitmap.Width + bounds.X;
                }
                else if (bounds.X + bounds.Width > desktopBitmap.Width)
                {
                    x = 0 - (desktopBitmap.Width - bounds.Width - bounds.X);
                }

                g.DrawImage(img, new Rectangle(x, y, bounds.Width, bounds.Height),
                    new Rectangle(0, 0, img.Width, img.Height), GraphicsUnit.Pixel);
                g.DrawImage(img, new Rectangle(x, bounds.Y, bounds.Width, bounds.Height),
                    new Rectangle(0, 0, img.Width, img.Height), GraphicsUnit.Pixel);
                g.DrawImage(img, new Rectangle(bounds.X, y, bounds.Width, bounds.Height),
                    new Rectangle(0, 0, img.Width, img.Height), GraphicsUnit.Pixel);
            }
            else
            {
                g.DrawImage(img, bounds, src, GraphicsUnit.Pixel);
            }
            img.Dispose();
        }
        /// <summary>
        /// Shrinks bounds to the largest size with the image's aspect ratio and centres it on the
        /// axis with spare room. Example: a 1920×1080 area and a 1000×1000 image give scale 1.08
        /// (hRatio &lt; wRatio), size 1080×1080 and X moved by 420. Returns the scale factor.
        /// </summary>
        private double MaintainAspectRatio(Bitmap img, ref Rectangle bounds)
        {
            short xOffset = 0;
            short yOffset = 0;

            float resize;

            float wRatio = (float) bounds.Width / (float) img.Width;
            float hRatio = (float) bounds.Height / (float) img.Height;

            if (hRatio < wRatio)
            {
                resize = hRatio;
                xOffset = (short) ((bounds.Width - (img.Width * resize)) / 2);
            }
            else
            {
                resize = wRatio;
                yOffset = (short) ((bounds.Height - (img.Height * resize)) / 2);
            }

            int w = (int) (img.Width * resize);
            int h = (int) (img.Height * resize);

            bounds.X += xOffset;
            bounds.Y += yOffset;
            bounds.Width = w;
            bounds.Height = h;

            return resize;
        }
    }
}
