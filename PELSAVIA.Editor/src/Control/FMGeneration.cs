/*
 * Lists the engine's generators in a grid and runs their actions: build, clear, open, launch,
 * import and publish, either from the toolbar for every checked generator or from per-row button
 * columns for one. The generator list is bound through bdsAvailableGenerators, and a second
 * binding source, chained through DataMember "CustomFileInfos", follows the current generator's
 * custom files. The custom file buttons move file content between the engine's DB and disk, an
 * external program or the shared input box. Engine status events feed the log and status label for
 * the form's lifetime. Engine and FTP progress feed the bar only while an action runs, on the UI
 * thread, with the form disabled and DoEvents repainting.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using PELSAVIA.Editor.Generation;
using PELSAVIA.Editor.Resources;
using Gnerx.Tools.Net;
using Gnerx.AppFramework.WinForm;
using Gnerx.AppFramework;
using Gnerx.Tools.Control.WinForm;

namespace PELSAVIA.Editor.Control
{
    /// <summary>
    /// Dialog that lists the generators from the engine, builds, clears, opens, launches, imports
    /// and publishes their output, and edits each generator's custom files.
    /// </summary>
    public class FMGeneration : FMNoTitleForm
    {
        /// <summary>
        /// The input box is created once and reused for every internal edit.
        /// </summary>
        public FMInputBox dlgInputBox = new FMInputBox();
        /// <summary>
        /// The engine given to the constructor. It supplies the generator list, the file database,
        /// the publish settings and the status and progress events. The OnStatus subscription made
        /// on it in the constructor is removed again in Dispose.
        /// </summary>
        private Engine m_engine;

        /// <summary>
        /// The designer container that owns both binding sources. Disposing it in Dispose disposes
        /// them too.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Binds dgvGenerations to the engine's GeneratorModInfos. Its Current chooses which custom
        /// files are listed and which generator ExposeFiles acts on.
        /// </summary>
        private System.Windows.Forms.BindingSource bdsAvailableGenerators;
        /// <summary>
        /// The generator grid. Its action button columns are matched by column index in the click,
        /// tooltip and painting handlers below.
        /// </summary>
        private CtlDataGridView dgvGenerations;
        private System.Windows.Forms.ToolStrip tlsMenu;
        private System.Windows.Forms.ToolStripButton btnClearLocalDirectory;
        private System.Windows.Forms.ToolStripButton btnGenerateLocaly;
        private System.Windows.Forms.ToolStripButton btnOpenLocalDirectory;
        private System.Windows.Forms.ToolStripButton btnSelectAll;
        private System.Windows.Forms.ToolStripButton btnUnselectAll;
        private System.Windows.Forms.ToolStripButton btnPublish;
        private CtlDataGridView dgvModsAdditionalFiles;
        /// <summary>
        /// Chained to bdsAvailableGenerators with DataMember "CustomFileInfos", so it always shows
        /// the current generator's list. Every custom file button acts on its Current item.
        /// </summary>
        private System.Windows.Forms.BindingSource bdsAvailableGeneratorFiles;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.ToolStrip tlsCustomFiles;
        private System.Windows.Forms.ToolStripButton btnAddModCustomFile;
        private System.Windows.Forms.ToolStripButton btnDelModCustomFile;
        private System.Windows.Forms.ToolStripButton btnModifyModCustomFileExternaly;
        private System.Windows.Forms.ToolStripButton btnModifyModCustomFileInternaly;
        private System.Windows.Forms.ToolStripLabel lblCustomFileLabel;
        private System.Windows.Forms.ToolStripButton btnExportModCustomFile;
        private System.Windows.Forms.ToolStripButton btnModImportCustomFile;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Splitter splitter2;
        /// <summary>
        /// Accumulates every status line. It is cleared when the form loads and by the clear-logs
        /// button, and nowhere else.
        /// </summary>
        private System.Windows.Forms.TextBox tbxGenerationLogs;
        private System.Windows.Forms.ToolStrip tlsGenerationLogs;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripButton tlsClearLogs;
        private System.Windows.Forms.ToolStripButton tlsExposeDefaultFiles;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.TableLayoutPanel tlpStatus;
        /// <summary>
        /// The range and value are rewritten on each call to SetProgress, for engine progress and
        /// FTP progress alike.
        /// </summary>
        private System.Windows.Forms.ProgressBar tsbProgress;
        private CtlButton btnCancel;
        private System.Windows.Forms.Label lblStatus;
        private CtlButton btnOk;
        /// <summary>
        /// Bound to each generator's Selected property. Toolbar actions such as GenerateSelected
        /// and GetAllSelectedFiles go by those checked rows.
        /// </summary>
        private System.Windows.Forms.DataGridViewCheckBoxColumn selectedDataGridViewCheckBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Version;
        private System.Windows.Forms.DataGridViewTextBoxColumn Author;
        /// <summary>
        /// Seven action columns follow: clear, generate, open, launch, publish, launch online and
        /// import. A column added here gets no action, tooltip or icon unless its Index is also
        /// tested in CellContentClick, CellToolTipTextNeeded and CellPainting.
        /// </summary>
        private System.Windows.Forms.DataGridViewButtonColumn dgcClearLocaly;
        private System.Windows.Forms.DataGridViewButtonColumn dgcGenerateLocaly;
        private System.Windows.Forms.DataGridViewButtonColumn dgcOpenLocaly;
        private System.Windows.Forms.DataGridViewButtonColumn dgcLaunchLocaly;
        private System.Windows.Forms.DataGridViewButtonColumn dgcPublish;
        private System.Windows.Forms.DataGridViewButtonColumn dgcLaunchOnline;
        private System.Windows.Forms.DataGridViewButtonColumn dgcImport;
        private CtrlTitleBar ctlTitleBar;

        public FMGeneration(Engine engine)
        {
            // This must run first: every line after it uses controls and binding sources that it
            // creates.
            InitializeComponent();

            SetTitleBar(ctlTitleBar);
            GThemeApparence.ApplyTo(this);

            m_engine = engine;
            // The status handler stays attached for the form's lifetime. Dispose removes it, so
            // the engine's event stops holding a reference to the closed form.
            m_engine.OnStatus += new HandlerStatus(Engine_OnStatus);
            bdsAvailableGenerators.PositionChanged += new EventHandler(bdsAvailableGenerators_PositionChanged);
            // The data source is bound last, after PositionChanged is hooked, so a position change
            // caused by the binding itself also refreshes the custom files.
            bdsAvailableGenerators.DataSource = m_engine.Generator.GeneratorModInfos;
            // Sorted once the list is bound: Mono's BindingSource refuses a sort on the designer's
            // typed list and does not carry it over to a later one.
            bdsAvailableGenerators.Sort = "Name";
            // Makes the first generator in name order current, so the files grid opens on its
            // custom files.
            bdsAvailableGenerators.Position = 0;
            // Assigning the member again after the parent's data source changed makes the files
            // source rebind to CustomFileInfos of the now bound GeneratorModInfo items.
            bdsAvailableGeneratorFiles.DataMember = "CustomFileInfos";
        }

        /// <summary>
        /// Position is -1 when no item is current, and then nothing is refreshed. If Current is not
        /// a GeneratorModInfo, RefreshCustomFiles receives null.
        /// </summary>
        private void bdsAvailableGenerators_PositionChanged(object sender, EventArgs e)
        {
            // Whenever the current generator changes, its custom file list is reloaded. The files
            // grid is bound through DataMember "CustomFileInfos" on this binding source.
            if (bdsAvailableGenerators.Position >= 0)
                m_engine.Generator.RefreshCustomFiles(bdsAvailableGenerators.Current as GeneratorModInfo);
        }

        /// <summary>
        /// Wired to the toolbar's generate button. It builds every checked generator in one call,
        /// and the bool result of GenerateSelected is not looked at here.
        /// </summary>
        private void btnRebuild_Click(object sender, EventArgs e)
        {
            // The progress handler is attached only for the length of this synchronous build, so
            // progress from other engine work never moves this dialog's bar. Removing a new
            // delegate works because delegates compare equal by target and method.
            m_engine.OnProgress += new HandlerProgress(Engine_OnProgress);
            // The form is disabled while the build runs. SetStatus and SetProgress call
            // Application.DoEvents, so without this a click could start a second build inside the
            // first one.
            Enabled = false;
            m_engine.Generator.GenerateSelected();
            Enabled = true;
            m_engine.OnProgress -= new HandlerProgress(Engine_OnProgress);
        }

        /// <summary>
        /// Attached in the constructor. Each engine status message goes straight to SetStatus.
        /// </summary>
        private void Engine_OnStatus(string status)
        {
            SetStatus(status);
        }

        /// <summary>
        /// Every status line goes both to the log, one per line, and to the status label, which
        /// shows only the latest line.
        /// </summary>
        private void SetStatus(string status)
        {
            // The log keeps every line, while the label below is overwritten. After three
            // messages, for example, the log holds three lines and the label shows only the third.
            tbxGenerationLogs.AppendText(status + "\r\n");
            lblStatus.Text = status;
            // DoEvents repaints the log and label while a long synchronous build or upload is
            // still on the UI thread. Any queued user input is processed here too.
            Application.DoEvents();
        }

        /// <summary>
        /// Attached only around a build, a row action or a publish. At other times engine progress
        /// does not reach this form.
        /// </summary>
        private void Engine_OnProgress(int position, int start, int total)
        {
            SetProgress(position, start, total);
        }

        private void btnOpenLocalDirectory_Click(object sender, EventArgs e)
        {
            // Unlike the row button, this passes no generator to OpenLocalDirectory.
            m_engine.Generator.OpenLocalDirectory();
        }

        private void btnClearLocalDirectory_Click(object sender, EventArgs e)
        {
            // The toolbar clear acts on the checked generators. The row button calls
            // ClearLocalDirectory for one row instead.
            m_engine.Generator.ClearLocalDirectorySelected();
        }

        private void btnPublish_Click(object sender, EventArgs e)
        {
            // Disabled as a build is: the upload's progress calls Application.DoEvents.
            Enabled = false;
            // null selects the "all checked generators" branch of Publish.
            Publish(null);
            Enabled = true;
        }

        /// <summary>
        /// Collects the files to upload, offers one rebuild if any file is missing, then asks for
        /// connection details and uploads. Declining the rebuild, a failed rebuild or cancelling
        /// the connection dialog each end the method before anything is uploaded.
        /// </summary>
        private void Publish(GeneratorModInfo modInfo)
        {
            // Both branches below reassign this, so the empty array only stands until the files
            // are collected.
            string[] l_files = new string[0];

            // A null modInfo means "publish every selected generator". Otherwise only that
            // generator's files are published.
            if (modInfo == null)
            {
                // The file list for every checked generator. With two checked generators and one
                // missing file, for example, the user is still asked only once.
                l_files = m_engine.Generator.GetAllSelectedFiles();

                var l_hasNotBuiltFiles = false;
                // One missing file is enough to offer a rebuild. An empty list skips the prompt
                // and goes straight to the connection dialog.
                foreach (string l_file in l_files)
                {
                    if (!System.IO.File.Exists(l_file))
                    {
                        l_hasNotBuiltFiles = true;
                        break;
                    }
                }
                if (l_hasNotBuiltFiles)
                {
                    if (FMMessageBox.Show(Translations.QuestionHtmlNotBuiltRebuild, Translations.LabelHtmlNotBuiltRebuildConfirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.Yes)
                    {
                        return;
                    }
                    // If the rebuild fails, publishing stops, so nothing is uploaded from an
                    // incomplete build.
                    if (!m_engine.Generator.GenerateSelected())
                    {
                        return;
                    }
                }
            }
            else
            {
                // Only this generator's files, built from the game generation directory, which is
                // also the upload root set below.
                l_files = m_engine.Generator.GetFiles(modInfo, m_engine.GameGenerationDirectory);

                var l_hasNotBuiltFiles = false;
                foreach (string l_file in l_files)
                {
                    if (!System.IO.File.Exists(l_file))
                    {
                        l_hasNotBuiltFiles = true;
                        break;
                    }
                }
                if (l_hasNotBuiltFiles)
                {
                    if (FMMessageBox.Show(Translations.QuestionHtmlNotBuiltRebuild, Translations.LabelHtmlNotBuiltRebuildConfirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.Yes)
                    {
                        return;
                    }
                    // This is the same rule as above, but only this one generator is rebuilt.
                    if (!m_engine.Generator.Generate(modInfo))
                    {
                        return;
                    }
                }
            }

            // This lets the dialog repaint after a possible rebuild, before the connection dialog
            // opens.
            Application.DoEvents();

            // The dialog is disposed when this block ends, whether the user confirms or cancels.
            using (FMConnection l_connection = new FMConnection())
            {
                l_connection.URI = m_engine.ConfigHTMLPublishURI;
                l_connection.Login = m_engine.ConfigHTMLPublishLogin;
                l_connection.Password = m_engine.ConfigHTMLPublishPassword;

                // The settings are written back to the engine only when the user confirms.
                // Cancelling keeps the previous URI, login and password.
                if (l_connection.ShowAndChoose())
                {
                    m_engine.ConfigHTMLPublishURI = l_connection.URI;
                    m_engine.ConfigHTMLPublishLogin = l_connection.Login;
                    m_engine.ConfigHTMLPublishPassword = l_connection.Password;

                    // A new uploader for each publish. Its progress handler is attached only for
                    // the upload and detached right after it.
                    GFtp l_ftp = new GFtp();
                    l_ftp.OnProgress += l_ftp_OnProgress;
                    // Files go under "<product>/<game file name>" on the server. For example,
                    // product "Foo" and game "bar.gam" give "Foo/bar.gam".
                    l_ftp.Set(l_connection.URI, m_engine.Application.Config.Product + "/" + m_engine.GameFileName, l_connection.Login, l_connection.Password);
                    // Local paths are resolved against the game generation directory. Both
                    // GetFiles and the upload root use that directory.
                    l_ftp.SetLocalDirectoryRoot(m_engine.GameGenerationDirectory);
                    l_ftp.UploadFiles(l_files, false);
                    l_ftp.OnProgress -= l_ftp_OnProgress;
                }
            }
        }

        /// <summary>
        /// Passes each FTP progress report, with its file and state, to SetFtpProgress.
        /// </summary>
        private void l_ftp_OnProgress(int current, int start, int total, string file, ProgressState state)
        {
            SetFtpProgress(current, start, total, file, state);
        }

        /// <summary>
        /// Shared by engine and FTP progress, and each call replaces the whole range. For example,
        /// start 0, total 10 and current 4 show the bar at 40%.
        /// </summary>
        private void SetProgress(int current, int start, int total)
        {
            // Minimum and Maximum are set before Value, so the new value is checked against the
            // new range. ProgressBar throws when Value falls outside Minimum..Maximum.
            tsbProgress.Minimum = start;
            tsbProgress.Maximum = total;
            tsbProgress.Value = current;
            Application.DoEvents();
        }

        /// <summary>
        /// The bar moves for every state, and the switch adds one log line for each known state.
        /// For example, FileUploadSuccessful with file "a.html" logs the FTPUploadOf text followed
        /// by "a.html": ok. States that fall to default only move the bar.
        /// </summary>
        private void SetFtpProgress(int current, int start, int total, string file, ProgressState state)
        {
            SetProgress(current, start, total);
            switch (state)
            {
                case ProgressState.OperationStarting:
                    SetStatus(Translations.FTPUploadStarted);
                    break;
                case ProgressState.OperationCompleted:
                    SetStatus(Translations.FTPUploadCompleted);
                    break;
                case ProgressState.OperationFailed:
                    // A failed operation may carry no file name. In that case the ": file" suffix
                    // is left off.
                    SetStatus(Translations.FTPUploadErrors + (string.IsNullOrEmpty(file) ? string.Empty : ": " + file));
                    break;
                case ProgressState.FileUploadFailed:
                    SetStatus(Translations.FTPUploadOf + " \"" + file + "\": error");
                    break;
                case ProgressState.FileUploadStarting:
                    SetStatus(Translations.FTPUploading + " \"" + file + "\"");
                    break;
                case ProgressState.FileUploadSuccessful:
                    SetStatus(Translations.FTPUploadOf + " \"" + file + "\": ok");
                    break;
                default:
                    break;
            }
        }

        #region DataGridView Generations

        /// <summary>
        /// Raised as soon as a cell's value changes, before the edit ends.
        /// </summary>
        private void dgvGenerations_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Only combo box, check box and button cells are committed early. The grid's text
            // columns are read-only.
            if (dgvGenerations.CurrentCell.OwningColumn is DataGridViewComboBoxColumn ||
                dgvGenerations.CurrentCell.OwningColumn is DataGridViewCheckBoxColumn ||
                dgvGenerations.CurrentCell.OwningColumn is DataGridViewButtonColumn)
            {
                if (dgvGenerations.IsCurrentCellDirty)
                {
                    // Check box and button cells only push their value to the bound item when the
                    // edit is committed. Committing on the dirty notification makes a checkbox
                    // toggle reach the item's Selected property at once, instead of when the cell
                    // loses focus.
                    dgvGenerations.CommitEdit(DataGridViewDataErrorContexts.Commit);
                }
            }
        }

        /// <summary>
        /// Checks every generator, so the toolbar actions then cover the whole list.
        /// </summary>
        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            // The selection is changed on the list itself, which does not notify the grid.
            // ResetBindings(false) redraws the values without a schema change.
            m_engine.Generator.GeneratorModInfos.SelectAll();
            bdsAvailableGenerators.ResetBindings(false);
        }

        private void btnUnselectAll_Click(object sender, EventArgs e)
        {
            // Clears every check, the same way SelectAll sets them.
            m_engine.Generator.GeneratorModInfos.UnselectAll();
            bdsAvailableGenerators.ResetBindings(false);
        }

        /// <summary>
        /// Maps a clicked row to its generator. It returns null for header rows or for a row whose
        /// bound item is not a GeneratorModInfo.
        /// </summary>
        private GeneratorModInfo GetSelectedMod(int row)
        {
            // A negative index comes from header rows and has no bound item, so null is returned.
            if (row < 0)
            {
                return null;
            }
            // The row's bound item is used rather than the binding source's Current, because the
            // clicked row need not be the current one.
            return dgvGenerations.Rows[row].DataBoundItem as GeneratorModInfo;
        }

        private void dgvGenerations_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // A check box click is committed here too, so Selected is stored before the early
            // return below. The check box column is never an action column, so it always takes
            // that return.
            if (e.ColumnIndex == selectedDataGridViewCheckBoxColumn1.Index)
                dgvGenerations.CommitEdit(DataGridViewDataErrorContexts.Commit);
            // Header clicks (row -1) and clicks on the data columns are ignored, so the progress
            // subscription below is only made for real action clicks.
            if (e.RowIndex < 0 || (e.ColumnIndex != dgcGenerateLocaly.Index && e.ColumnIndex != dgcLaunchLocaly.Index && e.ColumnIndex != dgcPublish.Index && e.ColumnIndex != dgcLaunchOnline.Index && e.ColumnIndex != dgcClearLocaly.Index && e.ColumnIndex != dgcOpenLocaly.Index && e.ColumnIndex != dgcImport.Index))
            {
                return;
            }
            // The handler is attached before any branch runs and removed after all of them, so
            // every action on the row reports progress to this dialog's bar.
            m_engine.OnProgress += new HandlerProgress(Engine_OnProgress);
            // RowIndex is known to be non-negative at this point, so null can only come from a row
            // whose item is not a GeneratorModInfo.
            GeneratorModInfo l_modInfo = GetSelectedMod(e.RowIndex);
            if (e.ColumnIndex == dgcGenerateLocaly.Index)
            {
                Enabled = false;
                // The result of Generate is not looked at here. Publish, by contrast, stops when
                // its rebuild fails.
                m_engine.Generator.Generate(l_modInfo);
                Enabled = true;
            }
            // This chain starts with a plain if, not else if, so it is checked on its own after
            // the generate branch.
            if (e.ColumnIndex == dgcLaunchLocaly.Index)
            {
                // Launching runs with the form still enabled, as do launch online, clear and open
                // below.
                m_engine.Generator.LaunchLocaly(l_modInfo);
            }
            else if (e.ColumnIndex == dgcPublish.Index)
            {
                Enabled = false;
                // A row publish passes its generator, so Publish takes the single-generator
                // branch.
                Publish(l_modInfo);
                Enabled = true;
            }
            else if (e.ColumnIndex == dgcLaunchOnline.Index)
            {
                m_engine.Generator.LaunchOnline(l_modInfo);
            }
            else if (e.ColumnIndex == dgcClearLocaly.Index)
            {
                // Clears only this row's generator, with true passed as the second argument.
                m_engine.Generator.ClearLocalDirectory(l_modInfo, true);
            }
            else if (e.ColumnIndex == dgcOpenLocaly.Index)
            {
                m_engine.Generator.OpenLocalDirectory(l_modInfo);
            }
            else if (e.ColumnIndex == dgcImport.Index)
            {
                // Generators without import support get a message instead of a call.
                if (!m_engine.Generator.HasImport(l_modInfo))
                {
                    FMMessageBox.Show(Translations.GeneratorDoesNotSupportImport);
                }
                else
                {
                    // Import runs with the form disabled, the same way generation does.
                    Enabled = false;
                    m_engine.Generator.Import(l_modInfo);
                    Enabled = true;
                }
            }
            // The handler is detached in every path that got past the column check, so each action
            // click leaves the subscription count as it was.
            m_engine.OnProgress -= new HandlerProgress(Engine_OnProgress);
        }

        #endregion

        #region Custom files

        /// <summary>
        /// Runs each time the form loads: the log and label start empty, and a plugin load failure
        /// is reported before anything else.
        /// </summary>
        private void FMGeneration_Load(object sender, EventArgs e)
        {
            tbxGenerationLogs.Clear();
            lblStatus.Text = string.Empty;
            if (m_engine.Generator.HasLoadFailedPluggins)
            {
                // Plugins that failed to load are listed one per line under the failure message,
                // so the user sees them as soon as the dialog opens.
                SetStatus(Translations.FailedLoadPluggins + "\r\n\r\n" + string.Join("\r\n", m_engine.Generator.LoadFailedPluggins));
            }
        }

        /// <summary>
        /// Adds an item to the current generator's CustomFileInfos list. AllowNew is set to true in
        /// InitializeComponent, and AddNew throws when it is false.
        /// </summary>
        private void btnAddModCustomFile_Click(object sender, EventArgs e)
        {
            bdsAvailableGeneratorFiles.AddNew();
        }

        private void btnDelModCustomFile_Click(object sender, EventArgs e)
        {
            // Position is -1 when the list is empty. RemoveCurrent would throw in that case.
            if (bdsAvailableGeneratorFiles.Position >= 0)
            {
                bdsAvailableGeneratorFiles.RemoveCurrent();
            }
            // The grid is refreshed even when nothing was removed.
            bdsAvailableGeneratorFiles.ResetBindings(false);
        }

        /// <summary>
        /// Round trip through an external program: the file is exported to a temp file, opened with
        /// the program associated with it, waited for, imported back and then deleted.
        /// </summary>
        private void btnModifyModCustomFileExternaly_Click(object sender, EventArgs e)
        {
            CustomFileInfo l_customFileInfo = bdsAvailableGeneratorFiles.Current as CustomFileInfo;
            if (l_customFileInfo == null)
            {
                return;
            }
            // The temporary copy sits in the application directory under the custom file's own
            // name, so its extension decides which program Process.Start opens.
            string l_tempFileName = m_engine.Application.Config.ApplicationDirectory + l_customFileInfo.Name;
            // When the export reports false, nothing is opened and the stored file is left alone.
            if (m_engine.DB.ExportFile(l_customFileInfo.Path, l_tempFileName))
            {
                // Process.Start returns null when no new process is started, for example when an
                // already running program takes the file. The edited file is then not re-imported
                // and the temp file is left in place.
                Process l_process = Process.Start(l_tempFileName);
                if (l_process != null)
                {
                    // This blocks the UI until the external editor exits. Only then is the file
                    // read back into the database and the temp copy removed.
                    l_process.WaitForExit();
                    m_engine.DB.ImportFile(l_customFileInfo.Path, l_tempFileName);
                    Gnerx.Tools.Files.GFileHelper.RemoveFile(l_tempFileName);
                    l_process.Dispose();
                }
            }
        }

        /// <summary>
        /// Edits the stored text in the shared dlgInputBox. The text read back from TextData is
        /// written to the DB only after the user confirms.
        /// </summary>
        private void btnModifyModCustomFileInternaly_Click(object sender, EventArgs e)
        {
            CustomFileInfo l_customFileInfo = bdsAvailableGeneratorFiles.Current as CustomFileInfo;
            if (l_customFileInfo == null)
            {
                return;
            }
            string l_data = m_engine.DB.GetFileText(l_customFileInfo.Path);
            // When the user cancels the input box, the stored text is left unchanged.
            if (!dlgInputBox.ShowAndEdit(l_data))
            {
                return;
            }
            m_engine.DB.SetFileText(l_customFileInfo.Path, dlgInputBox.TextData);
        }

        /// <summary>
        /// Copies the stored content out to a file the user picks. Cancelling the dialog writes
        /// nothing.
        /// </summary>
        private void btnExportModCustomFile_Click(object sender, EventArgs e)
        {
            CustomFileInfo l_customFileInfo = bdsAvailableGeneratorFiles.Current as CustomFileInfo;
            if (l_customFileInfo == null)
            {
                return;
            }
            // The save dialog offers the custom file's name as the default name.
            using (SaveFileDialog l_dlgSaveFile = new SaveFileDialog())
            {
                l_dlgSaveFile.FileName = l_customFileInfo.Name;
                if (l_dlgSaveFile.ShowDialog() == DialogResult.OK)
                {
                    m_engine.DB.ExportFile(l_customFileInfo.Path, l_dlgSaveFile.FileName);
                }
            }
        }

        /// <summary>
        /// Reads a user-picked file into the DB under the current custom file's Path. Cancelling
        /// the dialog changes nothing.
        /// </summary>
        private void btnModImportCustomFile_Click(object sender, EventArgs e)
        {
            CustomFileInfo l_customFileInfo = bdsAvailableGeneratorFiles.Current as CustomFileInfo;
            if (l_customFileInfo == null)
            {
                return;
            }
            using (OpenFileDialog l_dlgOpenFile = new OpenFileDialog())
            {
                if (l_dlgOpenFile.ShowDialog() == DialogResult.OK)
                {
                    m_engine.DB.ImportFile(l_customFileInfo.Path, l_dlgOpenFile.FileName);
                }
            }
        }

        #endregion

        #region Logs

        private void tlsClearLogs_Click(object sender, EventArgs e)
        {
            // Only the log is cleared. The status label keeps its last line.
            tbxGenerationLogs.Clear();
        }

        /// <summary>
        /// Acts on the current generator row, not on the checked ones.
        /// </summary>
        private void tlsExposeDefaultFiles_Click(object sender, EventArgs e)
        {
            // Current is null when the list is empty. The type test also avoids a bad cast.
            if (!(bdsAvailableGenerators.Current is GeneratorModInfo))
            {
                return;
            }
            // The cast cannot fail here, because the type test above has already passed.
            m_engine.Generator.ExposeFiles((GeneratorModInfo) bdsAvailableGenerators.Current);
        }

        #endregion

        #region Tooltip

        /// <summary>
        /// Only the seven action columns get a tooltip. The check box and text columns get none.
        /// </summary>
        private void dgvGenerations_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {
            // Header cells get no tooltip.
            if (e.RowIndex < 0)
            {
                return;
            }
            if (e.ColumnIndex == dgcClearLocaly.Index)
            {
                e.ToolTipText = Translations.GenerationClearLocaly;
            }
            else if (e.ColumnIndex == dgcGenerateLocaly.Index)
            {
                e.ToolTipText = Translations.GenerationGenerateLocaly;
            }
            else if (e.ColumnIndex == dgcOpenLocaly.Index)
            {
                e.ToolTipText = Translations.GenerationOpenLocaly;
            }
            else if (e.ColumnIndex == dgcLaunchLocaly.Index)
            {
                e.ToolTipText = Translations.GenerationLaunchLocaly;
            }
            else if (e.ColumnIndex == dgcPublish.Index)
            {
                e.ToolTipText = Translations.GenerationPublish;
            }
            else if (e.ColumnIndex == dgcLaunchOnline.Index)
            {
                e.ToolTipText = Translations.GenerationLaunchOnline;
            }
            else if (e.ColumnIndex == dgcImport.Index)
            {
                e.ToolTipText = Translations.GenerationImport;
            }
        }

        /// <summary>
        /// Replaces the default button look of the action columns with one icon each. The icons
        /// match those on the toolbar buttons for the same actions, for example f_generate for
        /// generating.
        /// </summary>
        private void dgvGenerations_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // The grid that raised the event, which the theme helper draws into.
            var l_control = sender as DataGridView;
            // Header cells keep the default painting.
            if (e.RowIndex < 0)
            {
                return;
            }
            Image l_image = null;
            if (e.ColumnIndex == dgcClearLocaly.Index)
            {
                l_image = Properties.Resources.f_clear;
            }
            else if (e.ColumnIndex == dgcGenerateLocaly.Index)
            {
                l_image = Properties.Resources.f_generate;
            }
            else if (e.ColumnIndex == dgcOpenLocaly.Index)
            {
                l_image = Properties.Resources.f_folder_look;
            }
            else if (e.ColumnIndex == dgcLaunchLocaly.Index)
            {
                l_image = Properties.Resources.f_media_play;
            }
            else if (e.ColumnIndex == dgcPublish.Index)
            {
                l_image = Properties.Resources.f_earth_wired;
            }
            else if (e.ColumnIndex == dgcLaunchOnline.Index)
            {
                l_image = Properties.Resources.f_play;
            }
            else if (e.ColumnIndex == dgcImport.Index)
            {
                l_image = Properties.Resources.f_import;
            }
            // Only action columns get an image. Setting Handled stops the default button painting
            // for those cells, while other columns paint normally.
            if (l_image != null)
            {
                GThemeApparence.DrawDataGridViewCell(l_control, e.Graphics, e.CellBounds, e.RowIndex, e.ColumnIndex, Color.Transparent, l_image);
                e.Handled = true;
            }
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// dlgInputBox is not part of components, so it is disposed here by hand.
        /// InitializeComponent always creates components, so once the form is built the test only
        /// separates an explicit Dispose from the finalizer path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on explicit disposal, not from the finalizer path.
            if (disposing && components != null)
            {
                components.Dispose();
                dlgInputBox.Dispose();
                // A new delegate with the same target and method compares equal, so this removes
                // the constructor's subscription.
                m_engine.OnStatus -= new HandlerStatus(Engine_OnStatus);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls, binds dgvGenerations to bdsAvailableGenerators and chains
        /// bdsAvailableGeneratorFiles to it through "CustomFileInfos", and wires every event
        /// handler above. bdsAvailableGenerators gets only the GeneratorModInfo type here. The
        /// engine's list is bound in the constructor. The toolbar's generate button is wired to
        /// btnRebuild_Click.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FMGeneration));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            dgvGenerations = new CtlDataGridView();
            selectedDataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            Version = new System.Windows.Forms.DataGridViewTextBoxColumn();
            Author = new System.Windows.Forms.DataGridViewTextBoxColumn();
            dgcClearLocaly = new System.Windows.Forms.DataGridViewButtonColumn();
            dgcGenerateLocaly = new System.Windows.Forms.DataGridViewButtonColumn();
            dgcOpenLocaly = new System.Windows.Forms.DataGridViewButtonColumn();
            dgcLaunchLocaly = new System.Windows.Forms.DataGridViewButtonColumn();
            dgcPublish = new System.Windows.Forms.DataGridViewButtonColumn();
            dgcLaunchOnline = new System.Windows.Forms.DataGridViewButtonColumn();
            dgcImport = new System.Windows.Forms.DataGridViewButtonColumn();
            bdsAvailableGenerators = new System.Windows.Forms.BindingSource(components);
            tlsMenu = new System.Windows.Forms.ToolStrip();
            btnSelectAll = new System.Windows.Forms.ToolStripButton();
            btnUnselectAll = new System.Windows.Forms.ToolStripButton();
            btnClearLocalDirectory = new System.Windows.Forms.ToolStripButton();
            btnGenerateLocaly = new System.Windows.Forms.ToolStripButton();
            btnOpenLocalDirectory = new System.Windows.Forms.ToolStripButton();
            btnPublish = new System.Windows.Forms.ToolStripButton();
            dgvModsAdditionalFiles = new CtlDataGridView();
            dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            bdsAvailableGeneratorFiles = new System.Windows.Forms.BindingSource(components);
            splitter1 = new System.Windows.Forms.Splitter();
            tlsCustomFiles = new System.Windows.Forms.ToolStrip();
            lblCustomFileLabel = new System.Windows.Forms.ToolStripLabel();
            btnAddModCustomFile = new System.Windows.Forms.ToolStripButton();
            btnDelModCustomFile = new System.Windows.Forms.ToolStripButton();
            btnModifyModCustomFileExternaly = new System.Windows.Forms.ToolStripButton();
            btnModifyModCustomFileInternaly = new System.Windows.Forms.ToolStripButton();
            btnExportModCustomFile = new System.Windows.Forms.ToolStripButton();
            btnModImportCustomFile = new System.Windows.Forms.ToolStripButton();
            tlsExposeDefaultFiles = new System.Windows.Forms.ToolStripButton();
            panel1 = new System.Windows.Forms.Panel();
            splitter2 = new System.Windows.Forms.Splitter();
            tbxGenerationLogs = new System.Windows.Forms.TextBox();
            tlsGenerationLogs = new System.Windows.Forms.ToolStrip();
            toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            tlsClearLogs = new System.Windows.Forms.ToolStripButton();
            tlpStatus = new System.Windows.Forms.TableLayoutPanel();
            tsbProgress = new System.Windows.Forms.ProgressBar();
            btnCancel = new CtlButton();
            lblStatus = new System.Windows.Forms.Label();
            btnOk = new CtlButton();
            ctlTitleBar = new CtrlTitleBar();
            ((System.ComponentModel.ISupportInitialize)dgvGenerations).BeginInit();
            ((System.ComponentModel.ISupportInitialize)bdsAvailableGenerators).BeginInit();
            tlsMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgvModsAdditionalFiles).BeginInit();
            ((System.ComponentModel.ISupportInitialize)bdsAvailableGeneratorFiles).BeginInit();
            tlsCustomFiles.SuspendLayout();
            panel1.SuspendLayout();
            tlsGenerationLogs.SuspendLayout();
            tlpStatus.SuspendLayout();
            SuspendLayout();
            // 
            // dgvGenerations
            // 
            resources.ApplyResources(dgvGenerations, "dgvGenerations");
            dgvGenerations.AllowUserToAddRows = false;
            dgvGenerations.AllowUserToDeleteRows = false;
            dgvGenerations.AllowUserToResizeColumns = false;
            dgvGenerations.AllowUserToResizeRows = false;
            dgvGenerations.AutoGenerateColumns = false;
            dgvGenerations.BackgroundColor = System.Drawing.Color.White;
            dgvGenerations.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dgvGenerations.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            dgvGenerations.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvGenerations.ColumnHeadersVisible = false;
            dgvGenerations.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
                selectedDataGridViewCheckBoxColumn1,
                dataGridViewTextBoxColumn2,
                Version,
                Author,
                dgcClearLocaly,
                dgcGenerateLocaly,
                dgcOpenLocaly,
                dgcLaunchLocaly,
                dgcPublish,
                dgcLaunchOnline,
                dgcImport});
            dgvGenerations.DataSource = bdsAvailableGenerators;
            dgvGenerations.MultiSelect = false;
            dgvGenerations.Name = "dgvGenerations";
            dgvGenerations.RowHeadersVisible = false;
            dgvGenerations.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            dgvGenerations.ShowEditingIcon = false;
            dgvGenerations.StandardTab = true;
            dgvGenerations.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(dgvGenerations_CellContentClick);
            dgvGenerations.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(dgvGenerations_CellPainting);
            dgvGenerations.CellToolTipTextNeeded += new System.Windows.Forms.DataGridViewCellToolTipTextNeededEventHandler(dgvGenerations_CellToolTipTextNeeded);
            dgvGenerations.CurrentCellDirtyStateChanged += new System.EventHandler(dgvGenerations_CurrentCellDirtyStateChanged);
            // 
            // selectedDataGridViewCheckBoxColumn1
            // 
            selectedDataGridViewCheckBoxColumn1.DataPropertyName = "Selected";
            selectedDataGridViewCheckBoxColumn1.FillWeight = 25F;
            resources.ApplyResources(selectedDataGridViewCheckBoxColumn1, "selectedDataGridViewCheckBoxColumn1");
            selectedDataGridViewCheckBoxColumn1.Name = "selectedDataGridViewCheckBoxColumn1";
            // 
            // dataGridViewTextBoxColumn2
            // 
            dataGridViewTextBoxColumn2.DataPropertyName = "Name";
            dataGridViewTextBoxColumn2.FillWeight = 200F;
            resources.ApplyResources(dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            dataGridViewTextBoxColumn2.ReadOnly = true;
            dataGridViewTextBoxColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // Version
            // 
            Version.DataPropertyName = "Version";
            Version.FillWeight = 75F;
            resources.ApplyResources(Version, "Version");
            Version.Name = "Version";
            Version.ReadOnly = true;
            // 
            // Author
            // 
            Author.DataPropertyName = "Author";
            Author.FillWeight = 50F;
            resources.ApplyResources(Author, "Author");
            Author.Name = "Author";
            Author.ReadOnly = true;
            // 
            // dgcClearLocaly
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(0, 192, 192);
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.FromArgb(0, 192, 192);
            dgcClearLocaly.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(dgcClearLocaly, "dgcClearLocaly");
            dgcClearLocaly.Name = "dgcClearLocaly";
            dgcClearLocaly.ReadOnly = true;
            dgcClearLocaly.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // dgcGenerateLocaly
            // 
            resources.ApplyResources(dgcGenerateLocaly, "dgcGenerateLocaly");
            dgcGenerateLocaly.Name = "dgcGenerateLocaly";
            dgcGenerateLocaly.ReadOnly = true;
            dgcGenerateLocaly.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // dgcOpenLocaly
            // 
            resources.ApplyResources(dgcOpenLocaly, "dgcOpenLocaly");
            dgcOpenLocaly.Name = "dgcOpenLocaly";
            dgcOpenLocaly.ReadOnly = true;
            dgcOpenLocaly.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // dgcLaunchLocaly
            // 
            resources.ApplyResources(dgcLaunchLocaly, "dgcLaunchLocaly");
            dgcLaunchLocaly.Name = "dgcLaunchLocaly";
            dgcLaunchLocaly.ReadOnly = true;
            dgcLaunchLocaly.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // dgcPublish
            // 
            resources.ApplyResources(dgcPublish, "dgcPublish");
            dgcPublish.Name = "dgcPublish";
            dgcPublish.ReadOnly = true;
            dgcPublish.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // dgcLaunchOnline
            // 
            resources.ApplyResources(dgcLaunchOnline, "dgcLaunchOnline");
            dgcLaunchOnline.Name = "dgcLaunchOnline";
            dgcLaunchOnline.ReadOnly = true;
            dgcLaunchOnline.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // dgcImport
            // 
            resources.ApplyResources(dgcImport, "dgcImport");
            dgcImport.Name = "dgcImport";
            dgcImport.ReadOnly = true;
            dgcImport.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // bdsAvailableGenerators
            // 
            bdsAvailableGenerators.DataSource = typeof(GeneratorModInfo);
            // 
            // tlsMenu
            // 
            resources.ApplyResources(tlsMenu, "tlsMenu");
            tlsMenu.BackColor = System.Drawing.Color.White;
            tlsMenu.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            tlsMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                btnSelectAll,
                btnUnselectAll,
                btnClearLocalDirectory,
                btnGenerateLocaly,
                btnOpenLocalDirectory,
                btnPublish});
            tlsMenu.Name = "tlsMenu";
            tlsMenu.TabStop = true;
            // 
            // btnSelectAll
            // 
            resources.ApplyResources(btnSelectAll, "btnSelectAll");
            btnSelectAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            btnSelectAll.Image = Properties.Resources.f_checkbox;
            btnSelectAll.Name = "btnSelectAll";
            btnSelectAll.Click += new System.EventHandler(btnSelectAll_Click);
            // 
            // btnUnselectAll
            // 
            resources.ApplyResources(btnUnselectAll, "btnUnselectAll");
            btnUnselectAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            btnUnselectAll.Image = Properties.Resources.f_uncheckbox;
            btnUnselectAll.Name = "btnUnselectAll";
            btnUnselectAll.Click += new System.EventHandler(btnUnselectAll_Click);
            // 
            // btnClearLocalDirectory
            // 
            resources.ApplyResources(btnClearLocalDirectory, "btnClearLocalDirectory");
            btnClearLocalDirectory.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            btnClearLocalDirectory.Image = Properties.Resources.f_clear;
            btnClearLocalDirectory.Margin = new System.Windows.Forms.Padding(12, 1, 0, 2);
            btnClearLocalDirectory.Name = "btnClearLocalDirectory";
            btnClearLocalDirectory.Click += new System.EventHandler(btnClearLocalDirectory_Click);
            // 
            // btnGenerateLocaly
            // 
            resources.ApplyResources(btnGenerateLocaly, "btnGenerateLocaly");
            btnGenerateLocaly.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            btnGenerateLocaly.Image = Properties.Resources.f_generate;
            btnGenerateLocaly.Name = "btnGenerateLocaly";
            btnGenerateLocaly.Click += new System.EventHandler(btnRebuild_Click);
            // 
            // btnOpenLocalDirectory
            // 
            resources.ApplyResources(btnOpenLocalDirectory, "btnOpenLocalDirectory");
            btnOpenLocalDirectory.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            btnOpenLocalDirectory.Image = Properties.Resources.f_folder_look;
            btnOpenLocalDirectory.Name = "btnOpenLocalDirectory";
            btnOpenLocalDirectory.Click += new System.EventHandler(btnOpenLocalDirectory_Click);
            // 
            // btnPublish
            // 
            resources.ApplyResources(btnPublish, "btnPublish");
            btnPublish.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            btnPublish.Image = Properties.Resources.f_earth_wired;
            btnPublish.Margin = new System.Windows.Forms.Padding(12, 1, 0, 2);
            btnPublish.Name = "btnPublish";
            btnPublish.Click += new System.EventHandler(btnPublish_Click);
            // 
            // dgvModsAdditionalFiles
            // 
            resources.ApplyResources(dgvModsAdditionalFiles, "dgvModsAdditionalFiles");
            dgvModsAdditionalFiles.AllowUserToAddRows = false;
            dgvModsAdditionalFiles.AllowUserToDeleteRows = false;
            dgvModsAdditionalFiles.AllowUserToResizeColumns = false;
            dgvModsAdditionalFiles.AllowUserToResizeRows = false;
            dgvModsAdditionalFiles.AutoGenerateColumns = false;
            dgvModsAdditionalFiles.BackgroundColor = System.Drawing.Color.White;
            dgvModsAdditionalFiles.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dgvModsAdditionalFiles.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            dgvModsAdditionalFiles.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvModsAdditionalFiles.ColumnHeadersVisible = false;
            dgvModsAdditionalFiles.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
                dataGridViewTextBoxColumn1});
            dgvModsAdditionalFiles.DataSource = bdsAvailableGeneratorFiles;
            dgvModsAdditionalFiles.MultiSelect = false;
            dgvModsAdditionalFiles.Name = "dgvModsAdditionalFiles";
            dgvModsAdditionalFiles.RowHeadersVisible = false;
            dgvModsAdditionalFiles.ShowEditingIcon = false;
            dgvModsAdditionalFiles.StandardTab = true;
            // 
            // dataGridViewTextBoxColumn1
            // 
            dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewTextBoxColumn1.DataPropertyName = "Name";
            resources.ApplyResources(dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            // 
            // bdsAvailableGeneratorFiles
            // 
            bdsAvailableGeneratorFiles.AllowNew = true;
            bdsAvailableGeneratorFiles.DataMember = "CustomFileInfos";
            bdsAvailableGeneratorFiles.DataSource = bdsAvailableGenerators;
            // 
            // splitter1
            // 
            resources.ApplyResources(splitter1, "splitter1");
            splitter1.BackColor = System.Drawing.Color.CornflowerBlue;
            splitter1.Name = "splitter1";
            splitter1.TabStop = false;
            // 
            // tlsCustomFiles
            // 
            resources.ApplyResources(tlsCustomFiles, "tlsCustomFiles");
            tlsCustomFiles.BackColor = System.Drawing.Color.White;
            tlsCustomFiles.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            tlsCustomFiles.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                lblCustomFileLabel,
                btnAddModCustomFile,
                btnDelModCustomFile,
                btnModifyModCustomFileExternaly,
                btnModifyModCustomFileInternaly,
                btnExportModCustomFile,
                btnModImportCustomFile,
                tlsExposeDefaultFiles});
            tlsCustomFiles.Name = "tlsCustomFiles";
            tlsCustomFiles.TabStop = true;
            // 
            // lblCustomFileLabel
            // 
            resources.ApplyResources(lblCustomFileLabel, "lblCustomFileLabel");
            lblCustomFileLabel.Name = "lblCustomFileLabel";
            // 
            // btnAddModCustomFile
            // 
            resources.ApplyResources(btnAddModCustomFile, "btnAddModCustomFile");
            btnAddModCustomFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            btnAddModCustomFile.Image = Properties.Resources.f_add;
            btnAddModCustomFile.Margin = new System.Windows.Forms.Padding(12, 1, 0, 2);
            btnAddModCustomFile.Name = "btnAddModCustomFile";
            btnAddModCustomFile.Click += new System.EventHandler(btnAddModCustomFile_Click);
            // 
            // btnDelModCustomFile
            // 
            resources.ApplyResources(btnDelModCustomFile, "btnDelModCustomFile");
            btnDelModCustomFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            btnDelModCustomFile.Image = Properties.Resources.f_delete;
            btnDelModCustomFile.Name = "btnDelModCustomFile";
            btnDelModCustomFile.Click += new System.EventHandler(btnDelModCustomFile_Click);
            // 
            // btnModifyModCustomFileExternaly
            // 
            resources.ApplyResources(btnModifyModCustomFileExternaly, "btnModifyModCustomFileExternaly");
            btnModifyModCustomFileExternaly.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            btnModifyModCustomFileExternaly.Image = Properties.Resources.f_edit;
            btnModifyModCustomFileExternaly.Margin = new System.Windows.Forms.Padding(12, 1, 0, 2);
            btnModifyModCustomFileExternaly.Name = "btnModifyModCustomFileExternaly";
            btnModifyModCustomFileExternaly.Click += new System.EventHandler(btnModifyModCustomFileExternaly_Click);
            // 
            // btnModifyModCustomFileInternaly
            // 
            resources.ApplyResources(btnModifyModCustomFileInternaly, "btnModifyModCustomFileInternaly");
            btnModifyModCustomFileInternaly.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            btnModifyModCustomFileInternaly.Image = Properties.Resources.f_edit_internally;
            btnModifyModCustomFileInternaly.Name = "btnModifyModCustomFileInternaly";
            btnModifyModCustomFileInternaly.Click += new System.EventHandler(btnModifyModCustomFileInternaly_Click);
            // 
            // btnExportModCustomFile
            // 
            resources.ApplyResources(btnExportModCustomFile, "btnExportModCustomFile");
            btnExportModCustomFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            btnExportModCustomFile.Image = Properties.Resources.f_export;
            btnExportModCustomFile.Margin = new System.Windows.Forms.Padding(12, 1, 0, 2);
            btnExportModCustomFile.Name = "btnExportModCustomFile";
            btnExportModCustomFile.Click += new System.EventHandler(btnExportModCustomFile_Click);
            // 
            // btnModImportCustomFile
            // 
            resources.ApplyResources(btnModImportCustomFile, "btnModImportCustomFile");
            btnModImportCustomFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            btnModImportCustomFile.Image = Properties.Resources.f_import;
            btnModImportCustomFile.Name = "btnModImportCustomFile";
            btnModImportCustomFile.Click += new System.EventHandler(btnModImportCustomFile_Click);
            // 
            // tlsExposeDefaultFiles
            // 
            resources.ApplyResources(tlsExposeDefaultFiles, "tlsExposeDefaultFiles");
            tlsExposeDefaultFiles.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            tlsExposeDefaultFiles.Image = Properties.Resources.f_reset_file;
            tlsExposeDefaultFiles.Margin = new System.Windows.Forms.Padding(12, 1, 0, 2);
            tlsExposeDefaultFiles.Name = "tlsExposeDefaultFiles";
            tlsExposeDefaultFiles.Click += new System.EventHandler(tlsExposeDefaultFiles_Click);
            // 
            // panel1
            // 
            resources.ApplyResources(panel1, "panel1");
            panel1.Controls.Add(dgvModsAdditionalFiles);
            panel1.Controls.Add(tlsCustomFiles);
            panel1.Name = "panel1";
            // 
            // splitter2
            // 
            resources.ApplyResources(splitter2, "splitter2");
            splitter2.BackColor = System.Drawing.Color.CornflowerBlue;
            splitter2.Name = "splitter2";
            splitter2.TabStop = false;
            // 
            // tbxGenerationLogs
            // 
            resources.ApplyResources(tbxGenerationLogs, "tbxGenerationLogs");
            tbxGenerationLogs.BackColor = System.Drawing.Color.White;
            tbxGenerationLogs.BorderStyle = System.Windows.Forms.BorderStyle.None;
            tbxGenerationLogs.Name = "tbxGenerationLogs";
            // 
            // tlsGenerationLogs
            // 
            resources.ApplyResources(tlsGenerationLogs, "tlsGenerationLogs");
            tlsGenerationLogs.BackColor = System.Drawing.Color.White;
            tlsGenerationLogs.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            tlsGenerationLogs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                toolStripLabel1,
                tlsClearLogs});
            tlsGenerationLogs.Name = "tlsGenerationLogs";
            tlsGenerationLogs.TabStop = true;
            // 
            // toolStripLabel1
            // 
            resources.ApplyResources(toolStripLabel1, "toolStripLabel1");
            toolStripLabel1.Name = "toolStripLabel1";
            // 
            // tlsClearLogs
            // 
            resources.ApplyResources(tlsClearLogs, "tlsClearLogs");
            tlsClearLogs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            tlsClearLogs.Image = Properties.Resources.f_clear;
            tlsClearLogs.Margin = new System.Windows.Forms.Padding(12, 1, 0, 2);
            tlsClearLogs.Name = "tlsClearLogs";
            tlsClearLogs.Click += new System.EventHandler(tlsClearLogs_Click);
            // 
            // tlpStatus
            // 
            resources.ApplyResources(tlpStatus, "tlpStatus");
            tlpStatus.Controls.Add(tsbProgress, 0, 0);
            tlpStatus.Controls.Add(btnCancel, 3, 0);
            tlpStatus.Controls.Add(lblStatus, 1, 0);
            tlpStatus.Controls.Add(btnOk, 2, 0);
            tlpStatus.Name = "tlpStatus";
            // 
            // tsbProgress
            // 
            resources.ApplyResources(tsbProgress, "tsbProgress");
            tsbProgress.Name = "tsbProgress";
            // 
            // btnCancel
            // 
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(127, 181, 236);
            btnCancel.FlatAppearance.BorderSize = 0;
            btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.LightBlue;
            btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(222, 239, 255);
            btnCancel.Image = Properties.Resources.f_close;
            btnCancel.Name = "btnCancel";
            btnCancel.UseVisualStyleBackColor = false;
            // 
            // lblStatus
            // 
            resources.ApplyResources(lblStatus, "lblStatus");
            lblStatus.AutoEllipsis = true;
            lblStatus.Name = "lblStatus";
            // 
            // btnOk
            // 
            resources.ApplyResources(btnOk, "btnOk");
            btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            btnOk.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(127, 181, 236);
            btnOk.FlatAppearance.BorderSize = 0;
            btnOk.FlatAppearance.MouseDownBackColor = System.Drawing.Color.LightBlue;
            btnOk.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(222, 239, 255);
            btnOk.Image = Properties.Resources.f_check;
            btnOk.Name = "btnOk";
            btnOk.UseVisualStyleBackColor = false;
            // 
            // ctlTitleBar
            // 
            resources.ApplyResources(ctlTitleBar, "ctlTitleBar");
            ctlTitleBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            ctlTitleBar.Icon = false;
            ctlTitleBar.Logo = (System.Drawing.Image)resources.GetObject("ctlTitleBar.Logo");
            ctlTitleBar.MaximizeButton = true;
            ctlTitleBar.MinimizeButton = true;
            ctlTitleBar.Name = "ctlTitleBar";
            ctlTitleBar.TextCentered = true;
            ctlTitleBar.Title = "Import / Export";
            // 
            // FMGeneration
            // 
            AcceptButton = btnOk;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            CancelButton = btnCancel;
            Controls.Add(tbxGenerationLogs);
            Controls.Add(tlsGenerationLogs);
            Controls.Add(splitter2);
            Controls.Add(panel1);
            Controls.Add(splitter1);
            Controls.Add(dgvGenerations);
            Controls.Add(tlsMenu);
            Controls.Add(tlpStatus);
            Controls.Add(ctlTitleBar);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FMGeneration";
            ShowInTaskbar = false;
            SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            Load += new System.EventHandler(FMGeneration_Load);
            ((System.ComponentModel.ISupportInitialize)dgvGenerations).EndInit();
            ((System.ComponentModel.ISupportInitialize)bdsAvailableGenerators).EndInit();
            tlsMenu.ResumeLayout(false);
            tlsMenu.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)dgvModsAdditionalFiles).EndInit();
            ((System.ComponentModel.ISupportInitialize)bdsAvailableGeneratorFiles).EndInit();
            tlsCustomFiles.ResumeLayout(false);
            tlsCustomFiles.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            tlsGenerationLogs.ResumeLayout(false);
            tlsGenerationLogs.PerformLayout();
            tlpStatus.ResumeLayout(false);
            tlpStatus.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
