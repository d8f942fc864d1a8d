// Stand-in for the maker's Gnerx application shell, written from how the two programs call it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Gnerx.Tools.Control.WinForm;

namespace Gnerx.AppFramework
{
    /// <summary>
    /// Runs a WinForms program's document workflow. Initialize must come first: it builds Config
    /// from the main form's assembly, takes the controler from the OnCreateControler handler (which
    /// must be subscribed), applies the settings, visits nested controls and wires the supplied
    /// buttons. Each file flow asks FileQuestionSave first, stops running, calls the controler,
    /// reports through SetStatus and raises its event. Keys added by AddShortcut are matched in the
    /// form's KeyDown, and their text is kept for tooltips and Translate. Confidentiality mode
    /// shows the tray icon, and closing the form stops play and saves Config.
    /// </summary>
    public delegate void HandlerEvent();
    public delegate void HandlerKeyEvent(bool control, bool alt, bool shift, int keyCode);
    public delegate GControler HandlerControlerEvent();
    public delegate void HandlerControlInitialization(System.Windows.Forms.Control control);
    public delegate object[] HandlerGlobalizedControls();
    public delegate void HandlerShortcut(int actionCode);

    /// <summary>
    /// The shell of a program: it creates the controler, wires the buttons handed in the parameters to
    /// the document flows, keeps the settings, and raises an event after each step.
    /// </summary>
    public class GApplicationWinform
    {
        private class Shortcut
        {
            public ToolStripItem Item;
            public int ActionCode;
            public Keys Keys;
            public bool AppHandled;
        }

        private readonly GApplicationParameters m_parameters;
        private readonly List<Shortcut> m_shortcuts = new List<Shortcut>();
        private readonly Dictionary<ToolStripItem, string> m_shortcutTexts = new Dictionary<ToolStripItem, string>();
        private FormWindowState m_windowStateBeforeFullScreen;

        public GApplicationWinform(GApplicationParameters parameters)
        {
            m_parameters = parameters;
        }

        public GApplicationConfig Config { get; private set; }
        public GControler Controler { get; private set; }
        public bool IsFullScreen { get; private set; }
        public bool IsFileTemporar => Controler.IsFileTemporar;

        public event HandlerControlerEvent OnCreateControler;
        public event HandlerEvent OnApplyConfig;
        public event HandlerControlInitialization OnControlInitialization;
        public event HandlerGlobalizedControls OnGetGlobalizedControls;
        public event HandlerEvent OnLanguageChange;
        public event HandlerEvent OnSaveConfig;
        public event HandlerKeyEvent OnKey;
        public event HandlerShortcut OnShortcut;
        public event HandlerEvent OnFileNew;
        public event HandlerEvent OnFileNewFinished;
        public event HandlerEvent OnFileOpen;
        public event HandlerEvent OnFileSaving;
        public event HandlerEvent OnFileSaved;
        public event HandlerEvent OnFileClose;
        public event HandlerEvent OnFilePrint;
        public event HandlerEvent OnFileLoadContext;
        public event HandlerEvent OnRun;
        public event HandlerEvent OnStop;
        public event HandlerEvent OnToggleFullScreen;
        public event HandlerEvent OnConfidentialityChange;

        /// <summary>
        /// Creates the controler and hands it this shell, applies the settings, lets the program set up
        /// each control, then wires the buttons; a file given on the command line opens once the form is shown.
        /// </summary>
        public void Initialize()
        {
            Config = new GApplicationConfig(m_parameters.MainForm.GetType().Assembly);
            Gnerx.Tools.Log.GLog.Enabled = Config.IsLogsEnabled;
            // The texts the program sets from its resources below are read in the configured language.
            string formLanguage = CultureInfo.CurrentUICulture.Name;
            Thread.CurrentThread.CurrentUICulture = CultureInfo.DefaultThreadCurrentUICulture = Config.Language;
            Controler = OnCreateControler();
            Controler.Application = this;
            Controler.Initialize();
            Controler.OnStatus += status => { if (m_parameters.LblStatus != null) m_parameters.LblStatus.Text = status; };
            Controler.OnProgress += Controler_OnProgress;
            OnApplyConfig?.Invoke();
            if (Config.ShowSplashScreen)
                ShowSplashScreen();
            InitializeControls(m_parameters.MainForm);
            if (Config.Language.Name != formLanguage)
                SetLanguage(Config.Language);

            Wire(m_parameters.BtnFileNew, FileNew);
            Wire(m_parameters.BtnFileOpen, () => FileOpen(null));
            Wire(m_parameters.BtnFileSave, () => FileSave());
            Wire(m_parameters.BtnFileSaveAs, () => FileSaveAs());
            Wire(m_parameters.BtnFileClose, FileClose);
            Wire(m_parameters.BtnFilePrint, () => OnFilePrint?.Invoke());
            Wire(m_parameters.BtnFileRun, () => SetRunning((m_parameters.BtnFileRun as ToolStripButton)?.Checked ?? !Controler.IsRunning));
            Wire(m_parameters.BtnFileLoadContext, FileLoadContext);
            Wire(m_parameters.BtnFileSaveContext, FileSaveContext);
            Wire(m_parameters.BtnFullScreen, ToggleFullScreen);
            Wire(m_parameters.BtnConfidentiality, () => VerifyAndSetConfidentiality(!Config.IsConfidentialityEnabled));
            Wire(m_parameters.BtnAbout, () => FMAbout.Show(Config));
            Wire(m_parameters.BtnDonate, () => OpenUrl(Config.DonationUrl));
            Wire(m_parameters.BtnTrayFileQuit, () => m_parameters.MainForm.Close());
            if (m_parameters.TbxEnterConfidentialityPassword != null)
                m_parameters.TbxEnterConfidentialityPassword.KeyDown += TrayPassword_KeyDown;
            SetConfidentialityModeAvailable(Config.IsConfidentialityAvailable);

            Form form = m_parameters.MainForm;
            form.KeyDown += MainForm_KeyDown;
            form.FormClosing += MainForm_FormClosing;
            form.Resize += (sender, e) =>
            {
                if (form.WindowState == FormWindowState.Minimized && Config.IsConfidentialityEnabled && m_parameters.TrayControl != null)
                    form.Hide();
            };
            form.Shown += (sender, e) =>
            {
                if (Config.IsConfidentialityEnabled)
                    SetConfidentiality(true);
                string[] arguments = Environment.GetCommandLineArgs();
                if (arguments.Length > 1 && System.IO.File.Exists(arguments[1]))
                    FileOpen(arguments[1]);
            };
        }

        /// <summary>A borderless window with the logo and the product, shown a moment before the main window.</summary>
        private void ShowSplashScreen()
        {
            using (var splash = new Form { FormBorderStyle = FormBorderStyle.None, StartPosition = FormStartPosition.CenterScreen, Size = new System.Drawing.Size(400, 260), BackColor = System.Drawing.Color.White, ShowInTaskbar = false })
            using (var timer = new System.Windows.Forms.Timer { Interval = 1500 })
            {
                splash.Controls.Add(new PictureBox { Image = Config.Logo, SizeMode = PictureBoxSizeMode.Zoom, Dock = DockStyle.Fill });
                splash.Controls.Add(new Label { Text = Config.Product, Dock = DockStyle.Bottom, Height = 50, TextAlign = System.Drawing.ContentAlignment.MiddleCenter, Font = new System.Drawing.Font(splash.Font.FontFamily, 14, System.Drawing.FontStyle.Bold) });
                timer.Tick += (sender, e) => splash.Close();
                timer.Start();
                splash.ShowDialog();
            }
        }

        private void InitializeControls(System.Windows.Forms.Control parent)
        {
            foreach (System.Windows.Forms.Control control in parent.Controls)
            {
                OnControlInitialization?.Invoke(control);
                InitializeControls(control);
            }
        }

        private static void Wire(ToolStripItem item, Action action)
        {
            if (item is ToolStripSplitButton split)
                split.ButtonClick += (sender, e) => action();
            else if (item != null)
                item.Click += (sender, e) => action();
        }

        private void Controler_OnProgress(int position, int start, int total)
        {
            ToolStripProgressBar bar = m_parameters.TbpProgress;
            if (bar == null)
                return;
            bar.Minimum = Math.Min(start, total);
            bar.Maximum = Math.Max(start, total);
            bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, position));
        }

        private string FileFilter => Controler.FileDescription + " (*." + Controler.FileExtension + ")|*." + Controler.FileExtension;

        public void AddShortcut(ToolStripItem item, int actionCode, bool control, bool alt, bool shift, int keyCode, bool appHandled)
        {
            Keys keys = (Keys)keyCode | (control ? Keys.Control : 0) | (alt ? Keys.Alt : 0) | (shift ? Keys.Shift : 0);
            m_shortcuts.Add(new Shortcut { Item = item, ActionCode = actionCode, Keys = keys, AppHandled = appHandled });
            if (item == null)
                return;
            string text = " (" + new KeysConverter().ConvertToInvariantString(keys) + ")";
            m_shortcutTexts.TryGetValue(item, out string previous);
            m_shortcutTexts[item] = previous + text;
            item.ToolTipText = (String.IsNullOrEmpty(item.ToolTipText) ? item.Text : item.ToolTipText) + text;
        }

        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            OnKey?.Invoke(e.Control, e.Alt, e.Shift, (int)e.KeyCode);
            if (IsFullScreen && (e.KeyCode == Keys.Escape || e.KeyCode == Keys.F11))
            {
                ToggleFullScreen();
                e.Handled = true;
                return;
            }
            foreach (Shortcut shortcut in m_shortcuts.ToArray())
            {
                if (shortcut.Keys != e.KeyData)
                    continue;
                OnShortcut?.Invoke(shortcut.ActionCode);
                if (!shortcut.AppHandled)
                {
                    shortcut.Item?.PerformClick();
                    e.Handled = e.SuppressKeyPress = true;
                }
            }
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!FileQuestionSave())
            {
                e.Cancel = true;
                return;
            }
            SetRunning(false);
            OnSaveConfig?.Invoke();
            Config.Save();
        }

        /// <summary>Asks to save the open game where the program can save; false when the user cancels.</summary>
        public bool FileQuestionSave()
        {
            if (m_parameters.BtnFileSave == null || !Controler.IsOpen)
                return true;
            switch (FMMessageBox.Show("Save the changes?", Config.Product, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
            {
                case DialogResult.Yes:
                    return FileSave();
                case DialogResult.No:
                    return true;
                default:
                    return false;
            }
        }

        private void FileNew()
        {
            if (!FileQuestionSave())
                return;
            SetRunning(false);
            if (Controler.New())
            {
                OnFileNew?.Invoke();
                OnFileNewFinished?.Invoke();
            }
        }

        /// <summary>Opens the given file, or the one chosen in a dialog; a program without a run button plays it at once;
        /// a failed open, which closed the open game, is told as a close.</summary>
        public bool FileOpen(string fileName)
        {
            if (!FileQuestionSave())
                return false;
            if (fileName == null)
            {
                using (var dialog = new OpenFileDialog { Filter = FileFilter })
                {
                    if (dialog.ShowDialog(m_parameters.MainForm) != DialogResult.OK)
                        return false;
                    fileName = dialog.FileName;
                }
            }
            SetRunning(false);
            bool success = Controler.Open(fileName);
            Controler.SetStatus(success, System.IO.Path.GetFileName(fileName));
            if (success)
            {
                OnFileOpen?.Invoke();
                if (m_parameters.BtnFileRun == null)
                    SetRunning(true);
            }
            else
                OnFileClose?.Invoke();
            return success;
        }

        private bool FileSave()
        {
            if (Controler.IsFileTemporar)
                return FileSaveAs();
            OnFileSaving?.Invoke();
            bool success = Controler.Save();
            Controler.SetStatus(success, System.IO.Path.GetFileName(Controler.FileName));
            if (success)
                OnFileSaved?.Invoke();
            return success;
        }

        private bool FileSaveAs()
        {
            if (!Controler.IsOpen)
                return false;
            OnFileSaving?.Invoke();
            using (var dialog = new SaveFileDialog { Filter = FileFilter, DefaultExt = Controler.FileExtension })
            {
                if (dialog.ShowDialog(m_parameters.MainForm) != DialogResult.OK)
                    return false;
                bool success = Controler.SaveAs(dialog.FileName);
                Controler.SetStatus(success, System.IO.Path.GetFileName(dialog.FileName));
                if (success)
                    OnFileSaved?.Invoke();
                return success;
            }
        }

        private void FileClose()
        {
            if (!FileQuestionSave())
                return;
            SetRunning(false);
            Controler.Close();
            OnFileClose?.Invoke();
        }

        private void FileLoadContext()
        {
            if (!Controler.IsOpen)
                return;
            using (var dialog = new OpenFileDialog { Filter = "Savegame (*." + Controler.ContextFileExtension + ")|*." + Controler.ContextFileExtension })
            {
                if (dialog.ShowDialog(m_parameters.MainForm) != DialogResult.OK)
                    return;
                bool success = Controler.LoadContext(dialog.FileName);
                Controler.SetStatus(success, System.IO.Path.GetFileName(dialog.FileName));
                if (success)
                    OnFileLoadContext?.Invoke();
            }
        }

        private void FileSaveContext()
        {
            if (!Controler.IsOpen)
                return;
            using (var dialog = new SaveFileDialog { Filter = "Savegame (*." + Controler.ContextFileExtension + ")|*." + Controler.ContextFileExtension, DefaultExt = Controler.ContextFileExtension })
            {
                if (dialog.ShowDialog(m_parameters.MainForm) != DialogResult.OK)
                    return;
                Controler.SetStatus(Controler.SaveContext(dialog.FileName), System.IO.Path.GetFileName(dialog.FileName));
            }
        }

        private void SetRunning(bool running)
        {
            if (m_parameters.BtnFileRun is ToolStripButton button)
                button.Checked = running && Controler.IsOpen;
            if (running == Controler.IsRunning || (running && !Controler.IsOpen))
                return;
            Controler.IsRunning = running;
            if (running)
                OnRun?.Invoke();
            else
                OnStop?.Invoke();
        }

        /// <summary>Full screen hides the title bar and fills the screen; Escape or F11 leaves it.</summary>
        private void ToggleFullScreen()
        {
            Form form = m_parameters.MainForm;
            IsFullScreen = !IsFullScreen;
            if (IsFullScreen)
                m_windowStateBeforeFullScreen = form.WindowState;
            foreach (System.Windows.Forms.Control control in form.Controls)
            {
                if (control is CtrlTitleBar)
                    control.Visible = !IsFullScreen;
            }
            form.WindowState = FormWindowState.Normal;
            form.WindowState = IsFullScreen ? FormWindowState.Maximized : m_windowStateBeforeFullScreen;
            OnToggleFullScreen?.Invoke();
        }

        public void SetConfidentialityModeAvailable(bool available)
        {
            Config.IsConfidentialityAvailable = available;
            if (m_parameters.BtnConfidentiality != null)
                m_parameters.BtnConfidentiality.Visible = available;
            if (!available && Config.IsConfidentialityEnabled)
                SetConfidentiality(false);
        }

        /// <summary>Leaving the mode asks for the confidentiality password when one is kept.</summary>
        public void VerifyAndSetConfidentiality(bool enabled)
        {
            if (enabled == Config.IsConfidentialityEnabled || (enabled && !Config.IsConfidentialityAvailable))
                return;
            if (!enabled && Config.HasConfidentialityPassword && !Config.CheckConfidentialityPassword(FMInputPassword.Ask(Config.Product)))
                return;
            SetConfidentiality(enabled);
        }

        /// <summary>
        /// Return in the tray's password box: the confidentiality password (any text when none is kept)
        /// leaves the mode and brings the window back; a wrong one is refused.
        /// </summary>
        private void TrayPassword_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter)
                return;
            ToolStripTextBox box = m_parameters.TbxEnterConfidentialityPassword;
            bool unlocked = Config.CheckConfidentialityPassword(box.Text);
            box.Text = string.Empty;
            e.Handled = e.SuppressKeyPress = true;
            if (!unlocked)
                return;
            box.Owner?.Hide();
            SetConfidentiality(false);
            Form form = m_parameters.MainForm;
            form.Show();
            if (form.WindowState == FormWindowState.Minimized)
                form.WindowState = FormWindowState.Normal;
            form.Activate();
        }

        private void SetConfidentiality(bool enabled)
        {
            Config.IsConfidentialityEnabled = enabled;
            if (m_parameters.BtnConfidentiality is ToolStripButton button)
                button.Checked = enabled;
            if (m_parameters.TrayControl != null)
                m_parameters.TrayControl.Visible = enabled;
            OnConfidentialityChange?.Invoke();
        }

        /// <summary>Sets the language and translates the texts of the form and of the dialogs the program returns.</summary>
        public void SetLanguage(CultureInfo language)
        {
            Config.Language = language;
            Thread.CurrentThread.CurrentUICulture = language;
            CultureInfo.DefaultThreadCurrentUICulture = language;
            Translate(m_parameters.MainForm);
            foreach (object control in OnGetGlobalizedControls?.Invoke() ?? new object[0])
                Translate(control as System.Windows.Forms.Control);
            OnLanguageChange?.Invoke();
        }

        /// <summary>
        /// Sets the texts, tooltips and column headers the form's resources give in the current language (empty ones,
        /// content, are left); a shortcut's keys follow its item's tooltip; a property grid reads its categories again.
        /// </summary>
        private void Translate(System.Windows.Forms.Control root)
        {
            if (root == null || root.GetType().Assembly.GetManifestResourceInfo(root.GetType().FullName + ".resources") == null)
                return;
            var resources = new ComponentResourceManager(root.GetType());
            Func<string, string, string> text = (key, current) => resources.GetString(key) is string value && value.Length > 0 ? value : current;
            root.Text = text("$this.Text", root.Text);
            foreach (var field in root.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic))
            {
                object component = field.GetValue(root);
                if (component is System.Windows.Forms.Control control)
                {
                    control.Text = text(field.Name + ".Text", control.Text);
                    (control as PropertyGrid)?.Refresh();
                }
                else if (component is ToolStripItem item)
                {
                    item.Text = text(field.Name + ".Text", item.Text);
                    string tip = text(field.Name + ".ToolTipText", null);
                    if (m_shortcutTexts.TryGetValue(item, out string keys))
                        item.ToolTipText = (tip ?? item.Text) + keys;
                    else if (tip != null)
                        item.ToolTipText = tip;
                }
                else if (component is NotifyIcon tray)
                {
                    tray.Text = text(field.Name + ".Text", tray.Text);
                }
                else if (component is DataGridViewColumn column)
                {
                    column.HeaderText = text(field.Name + ".HeaderText", column.HeaderText);
                    column.DataGridView?.Invalidate();
                }
            }
        }

        /// <summary>Saves a PNG of the main window as the screen shows it (a part off the screen stays blank); with graphOnly, of the graph control's surface alone.</summary>
        public bool Screenshot(string fileName, bool graphOnly)
        {
            Form form = m_parameters.MainForm;
            System.Windows.Forms.Application.DoEvents();
            System.Windows.Forms.Control graph = graphOnly ? Graph(form) : null;
            System.Drawing.Rectangle bounds = graph == null ? form.Bounds : graph.RectangleToScreen(graph.ClientRectangle);
            System.Drawing.Rectangle shown = System.Drawing.Rectangle.Intersect(bounds, Screen.FromControl(form).Bounds);
            using (var bitmap = new System.Drawing.Bitmap(bounds.Width, bounds.Height))
            {
                using (var graphics = System.Drawing.Graphics.FromImage(bitmap))
                {
                    if (!shown.IsEmpty)
                        graphics.CopyFromScreen(shown.Location, new System.Drawing.Point(shown.X - bounds.X, shown.Y - bounds.Y), shown.Size);
                }
                bitmap.Save(fileName, System.Drawing.Imaging.ImageFormat.Png);
            }
            return true;
        }

        /// <summary>The shown surface a graph control draws on (it marks it as a diagram), or null.</summary>
        private static System.Windows.Forms.Control Graph(System.Windows.Forms.Control control)
        {
            if (control.AccessibleRole == AccessibleRole.Diagram && control.Visible)
                return control;
            foreach (System.Windows.Forms.Control child in control.Controls)
                if (Graph(child) is System.Windows.Forms.Control graph)
                    return graph;
            return null;
        }

        private static void OpenUrl(string url)
        {
            Process.Start(url);
        }
    }
}
