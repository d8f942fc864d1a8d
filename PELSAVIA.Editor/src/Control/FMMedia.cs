/*
 * A modal media-bank dialog that lists the engine model's media in a virtual ListView, builds
 * thumbnails lazily into an image list keyed by file name, and previews the selected media in a
 * picture box. SetEngine must be called before Display, since most handlers read m_engine and its
 * model. Selecting a row makes that media the engine's current media, and the add, remove, edit,
 * import and export actions all work on that current media. After each action the thumbnail cache,
 * the preview and the virtual list size are brought back in line with the model. Engine status
 * messages are shown in the status label.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Gnerx.Tools.Control.WinForm;
using Gnerx.Tools.Files;
using Gnerx.Tools.Presentation.Display.Abstract;
using PELSAVIA.Core.Data;
using PELSAVIA.Editor.Resources;

namespace PELSAVIA.Editor.Control
{
    public partial class FMMedia : FMNoTitleForm
    {
        private Engine m_engine;
        /// <summary>
        /// A 1x1 placeholder put into a cached thumbnail slot when a new thumbnail cannot be made,
        /// so the slot keeps its key and its index stays valid for the list items that use it.
        /// </summary>
        private Bitmap m_emptyBitmap = new Bitmap(1, 1);

        public FMMedia()
        {
            this.InitializeComponent();
            // Called after InitializeComponent because ctlTitleBar only exists once the designer
            // code has run.
            this.SetTitleBar(this.ctlTitleBar);
            GThemeApparence.ApplyTo(this);
        }

        /// <summary>
        /// Must run before Display or any form event; from then on each engine status message
        /// replaces the status label text.
        /// </summary>
        public void SetEngine(Engine engine)
        {
            this.m_engine = engine;
            this.m_engine.OnStatus += m_engine_OnStatus;
        }

        private void m_engine_OnStatus(string status)
        {
            this.lblStatus.Text = status;
        }

        public DialogResult Display()
        {
            // Without this the virtual list would use the designer's 100000000 rows and ask for
            // items far past the model.
            this.lsvMedias.VirtualListSize = this.m_engine.Model.Medias.Length;
            return base.ShowDialog();
        }

        public void Clear()
        {
            this.imlMedias.Images.Clear();
        }

        /// <summary>
        /// Called by the ListView for each visible row. Thumbnails are cached in imlMedias under
        /// the media's Filename, so a cache miss builds one once: images get a thumbnail at the
        /// image list's size, sounds get the shared sound icon. Any other media gets no image and
        /// keeps index -1, so the item shows no icon and the lookup is tried again next time.
        /// </summary>
        private void lsvMedias_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            Media media = this.GetMediaFromModel(e.ItemIndex);
            if (media == null)
            {
                // Out-of-range rows, for example while the list size lags behind a deletion, get a
                // placeholder instead of failing.
                e.Item = new ListViewItem("<no label>");
                return;
            }

            int index = this.imlMedias.Images.IndexOfKey(media.Filename);
            if (index < 0)
            {
                Image image = null;

                if (this.m_engine.Model.IsMediaImage(media))
                {
                    var thumbnail = this.m_engine.GetThumbnailImage(
                        media,
                        this.lsvMedias.LargeImageList.ImageSize.Width,
                        this.lsvMedias.LargeImageList.ImageSize.Height);
                    if (thumbnail != null)
                    {
                        image = thumbnail.ToImage();
                    }
                }
                else if (this.m_engine.Model.IsMediaSound(media))
                {
                    image = Properties.Resources.f_sound_64;
                }

                if (image != null)
                {
                    this.imlMedias.Images.Add(media.Filename, image);
                    // Images.Add appends, so the new thumbnail sits at the last index.
                    index = this.imlMedias.Images.Count - 1;
                }
            }

            e.Item = new ListViewItem(media.Label, index);
        }

        private void FMMedia_Shown(object sender, EventArgs e)
        {
            // Resyncs again in case the model changed between Display and the dialog appearing.
            this.lsvMedias.VirtualListSize = this.m_engine.Model.Medias.Length;
        }

        private void FMMedia_Load(object sender, EventArgs e)
        {
            this.lsvMedias.VirtualListSize = this.m_engine.Model.Medias.Length;
        }

        /// <summary>
        /// No caching is done here; the request is only used as a chance to resync the row count
        /// with the model.
        /// </summary>
        private void lsvMedias_CacheVirtualItems(object sender, CacheVirtualItemsEventArgs e)
        {
            this.lsvMedias.VirtualListSize = this.m_engine.Model.Medias.Length;
        }

        private void lsvMedias_DoubleClick(object sender, EventArgs e)
        {
            // btnSelect has DialogResult OK, so a double-click closes the dialog with OK.
            this.btnSelect.PerformClick();
        }

        /// <summary>
        /// Opens a full-size image in a modal viewer, or stops all music and effects and plays the
        /// sound; other media do nothing.
        /// </summary>
        private void ActivateSelectedItem()
        {
            if (this.m_engine.Model.IsMediaImage(this.m_engine.CurrentMedia))
            {
                FMImage.ShowModal(this.m_engine.CurrentMedia.Label, this.m_engine.GetImage(this.m_engine.CurrentMedia));
            }
            else if (this.m_engine.Model.IsMediaSound(this.m_engine.CurrentMedia))
            {
                // Stop any previous sounds
                this.m_engine.StopPlayingSoundEffects();
                this.m_engine.StopPlayingMusics();

                // Play the selected sound
                this.m_engine.PlaySound(this.m_engine.CurrentMedia);
            }
        }

        private void BeginEdit()
        {
            if (this.lsvMedias.SelectedIndices.Count <= 0)
            {
                return;
            }

            // Label editing is enabled in the designer; the new text is checked in
            // lsvMedias_AfterLabelEdit.
            this.lsvMedias.Items[this.lsvMedias.SelectedIndices[0]].BeginEdit();
        }

        private int GetSelectedIndice()
        {
            if (this.lsvMedias.SelectedIndices.Count <= 0)
            {
                return -1;
            }
            // Only the first selected row counts; -1 means none and becomes null in
            // GetMediaFromModel.
            return this.lsvMedias.SelectedIndices[0];
        }

        private Media GetMediaFromModel(int num)
        {
            // Both bounds are checked, so with three media, -1 and 3 each return null.
            if (num < 0)
            {
                return null;
            }
            if (num >= this.m_engine.Model.Medias.Length)
            {
                return null;
            }
            return this.m_engine.Model.Medias[num];
        }

        private string OpenFileDialog(string title, string filter)
        {
            // An empty result on cancel makes the callers' File.Exists check fail, so they stop.
            string result = string.Empty;

            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Title = title;
            dlg.Filter = filter;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                result = dlg.FileName;
            }

            // Lets the form repaint after the dialog closes and before the slower work starts.
            Application.DoEvents();
            return result;
        }

        private string SaveFileDialog(string title, string filter, string fileName)
        {
            string result = string.Empty;

            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Title = title;
            dlg.Filter = filter;
            // Only the file-name part of the suggested path is prefilled.
            dlg.FileName = Path.GetFileName(fileName);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                result = dlg.FileName;
            }

            Application.DoEvents();
            return result;
        }

        private void lsvMedias_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            // The edit is rejected unless every check passes, so a blank label or a missing media
            // keeps the old text.
            e.CancelEdit = true;
            if (string.IsNullOrWhiteSpace(e.Label))
            {
                return;
            }

            Media media = this.GetMediaFromModel(e.Item);
            if (media == null)
            {
                return;
            }

            media.Label = e.Label;
            e.CancelEdit = false;
            this.lsvMedias.Refresh();
        }

        private void tsmMediaAdd_Click(object sender, EventArgs e)
        {
            string path = this.OpenFileDialog(Translations.MediaAdd, Translations.MediaFilters);

            if (!File.Exists(path))
            {
                return;
            }

            this.m_engine.AddMedia(path);

            // Grows the virtual list to include the new media, the current one, and selects it
            // before starting the rename on the selected item.
            this.lsvMedias.VirtualListSize = this.m_engine.Model.Medias.Length;
            // Relies on AddMedia having made the new media current; if it is not in the array,
            // IndexOf gives -1 and nothing is selected.
            int index = Array.IndexOf(this.m_engine.Model.Medias, this.m_engine.CurrentMedia);
            this.lsvMedias.SelectedIndices.Clear();
            if (index >= 0) this.lsvMedias.SelectedIndices.Add(index);

            this.UpdateDetailImage();

            this.BeginEdit();
        }

        private void tsmMediaRemove_Click(object sender, EventArgs e)
        {
            if (this.m_engine.CurrentMedia == null)
            {
                return;
            }

            // Delete first, then shrink the list and drop the deleted file name's thumbnail, so a
            // media later given that name shows its own.
            string fileName = this.m_engine.CurrentMedia.Filename;
            this.m_engine.DeleteCurrentMedia();
            this.lsvMedias.VirtualListSize = this.m_engine.Model.Medias.Length;
            // The cache is keyed by file name, which several media may share, so the thumbnail is
            // only dropped once no remaining media uses it.
            if (!this.m_engine.Model.Medias.Any(m => m.Filename == fileName))
                this.imlMedias.Images.RemoveByKey(fileName);

            this.UpdateDetailImage();

            this.Refresh();
        }

        /// <summary>
        /// Replaces only a thumbnail that is already cached; an uncached one is built later by
        /// RetrieveVirtualItem. A null image becomes the empty bitmap so the slot stays in place.
        /// </summary>
        private void SetCurrentThumbnail(Image image)
        {
            if (this.m_engine.CurrentMedia == null)
            {
                return;
            }

            if (!this.imlMedias.Images.ContainsKey(this.m_engine.CurrentMedia.Filename))
            {
                return;
            }

            int index = this.imlMedias.Images.IndexOfKey(this.m_engine.CurrentMedia.Filename);
            if (index >= 0)
            {
                this.imlMedias.Images[index] = image == null ? this.m_emptyBitmap : image;
            }
        }

        /// <summary>
        /// Exports the current media to a temporary file, opens it with the program the shell
        /// associates with it, waits for that process to exit, then imports the file back and
        /// deletes it. If Process.Start returns null, the wait and import are skipped. Any
        /// exception is shown in a message box.
        /// </summary>
        private void tsmMediaEdit_Click(object sender, EventArgs e)
        {
            if (this.m_engine.CurrentMedia == null)
            {
                return;
            }

            try
            {
                // Plain concatenation, so ApplicationDirectory must end with a separator for the
                // file to land inside it.
                string path = this.m_engine.Application.Config.ApplicationDirectory + this.m_engine.CurrentMedia.Filename;
                if (!this.m_engine.ExportCurrentMedia(path))
                {
                    return;
                }

                var process = Process.Start(path);
                if (process != null)
                {
                    process.WaitForExit();

                    // Update file
                    this.m_engine.ImportMediaInternal(this.m_engine.CurrentMedia, path);

                    // Update thumbnail
                    this.UpdateCurrentThumbnail();

                    // Refresh big image
                    this.UpdateDetailImage();

                    // Clean
                    GFileHelper.RemoveFile(path);
                    process.Dispose();
                }
            }
            catch (Exception exception)
            {
                FMMessageBox.Show(exception.Message);
            }

            this.Refresh();
        }

        private void UpdateCurrentThumbnail()
        {
            // A sound keeps its icon; only an image's thumbnail is made again.
            if (!this.m_engine.Model.IsMediaImage(this.m_engine.CurrentMedia))
            {
                return;
            }

            // The size comes from the image list so the new thumbnail matches the cached ones.
            var image = this.m_engine.GetThumbnailImage(
                    this.m_engine.CurrentMedia,
                    this.lsvMedias.LargeImageList.ImageSize.Width,
                    this.lsvMedias.LargeImageList.ImageSize.Height);
            this.SetCurrentThumbnail(image != null ? image.ToImage() : null);
        }

        /// <summary>
        /// Replaces the current media's content with the chosen file, then rebuilds its thumbnail
        /// and preview.
        /// </summary>
        private void tsmMediaImport_Click(object sender, EventArgs e)
        {
            string path = this.OpenFileDialog(Translations.MediaImport, Translations.MediaFilters);

            if (!File.Exists(path))
            {
                return;
            }

            this.m_engine.ImportCurrentMedia(path);
            this.UpdateCurrentThumbnail();
            this.UpdateDetailImage();

            this.Refresh();
        }

        private void tsmMediaExport_Click(object sender, EventArgs e)
        {
            if (this.m_engine.CurrentMedia == null)
            {
                return;
            }

            // Suggests the label plus the stored file's extension; a media labelled Door stored as
            // x.png is offered as Door.png.
            string path = this.SaveFileDialog(
                Translations.MediaExport,
                Translations.MediaFilters,
                this.m_engine.Application.Config.ApplicationDirectory
                + Path.DirectorySeparatorChar
                + this.m_engine.CurrentMedia.Label + Path.GetExtension(this.m_engine.CurrentMedia.Filename));

            if (string.IsNullOrWhiteSpace(path))
            {
                return;
            }

            this.m_engine.ExportCurrentMedia(path);
        }

        private void lsvMedias_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no selection the current media becomes null, which clears the preview.
            this.m_engine.SetCurrentMedia(this.GetMediaFromModel(this.GetSelectedIndice()));
            this.UpdateDetailImage();
        }

        /// <summary>
        /// Images are zoomed to fit and sounds show the centered sound icon; anything else,
        /// including no current media, leaves the preview empty.
        /// </summary>
        private void UpdateDetailImage()
        {
            Image image = null;

            if (this.m_engine.Model.IsMediaImage(this.m_engine.CurrentMedia))
            {
                this.pbxImage.SizeMode = PictureBoxSizeMode.Zoom;

                GImage fullImage = this.m_engine.GetImage(this.m_engine.CurrentMedia);
                if (fullImage != null)
                {
                    image = fullImage.ToImage();
                }
            }
            else if (this.m_engine.Model.IsMediaSound(this.m_engine.CurrentMedia))
            {
                this.pbxImage.SizeMode = PictureBoxSizeMode.CenterImage;

                image = Properties.Resources.f_sound_64;
            }

            this.pbxImage.Image = image;
        }

        private void lsvMedias_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // F2 starts renaming the selected row.
            if (e.KeyCode == Keys.F2)
            {
                this.BeginEdit();
            }
        }

        /// <summary>
        /// Used for type-ahead: the first media whose label starts with the typed text, ignoring
        /// case, wins. Typing do finds Door, and with no match Index is left as it was.
        /// </summary>
        private void lsvMedias_SearchForVirtualItem(object sender, SearchForVirtualItemEventArgs e)
        {
            // Search for item
            for (int i = 0; i < this.m_engine.Model.Medias.Length; i++)
            {
                Media media = this.m_engine.Model.Medias[i];
                if (media == null)
                {
                    continue;
                }

                if (string.IsNullOrEmpty(media.Label) || string.IsNullOrEmpty(e.Text))
                {
                    continue;
                }

                if (media.Label.ToLowerInvariant().StartsWith(e.Text.ToLowerInvariant()))
                {
                    // Found an item match
                    e.Index = i;
                    return;
                }
            }
        }

        private void pbxImage_Click(object sender, EventArgs e)
        {
            // Clicking the preview shows the full image or plays the sound of the current media.
            this.ActivateSelectedItem();
        }

        private void FMMedia_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops any playback started from this dialog so it does not go on after it closes.
            m_engine.StopPlayingMusics();
            m_engine.StopPlayingSoundEffects();
        }
    }
}
