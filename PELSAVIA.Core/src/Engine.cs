using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Media;
using System.Security.Cryptography;
using System.Speech.Synthesis;
using System.Text;
using Gnerx.AppFramework;
using Gnerx.Tools.Collection.Graph;
using Gnerx.Tools.Control.WinForm;
using Gnerx.Tools.Presentation;
using Gnerx.Tools.Presentation.Display;
using Gnerx.Tools.Presentation.Display.Abstract;
using PELSAVIA.Core.Data;
using PELSAVIA.Core.Presentation;
using PELSAVIA.Core.Serialization;
using Action = PELSAVIA.Core.Data.Action;

namespace PELSAVIA.Core
{
    /// <summary>
    /// The engine of a game: it opens and saves the game file, keeps the current fact, the
    /// history and the play state, and reads medias and texts for display.
    /// </summary>
    public class Engine : GControler
    {
        private const string ModelPath = "pelsavia/data/model.txt";
        private const string SpokenKey = "Engine.Spoken";
        private const string PasswordsPath = "pelsavia/data/passwords.txt";
        private const string EditionPassword = "edition";
        private const string ReadPassword = "read";
        private const int MaxMergedImageSize = 4096;

        protected GameDB m_db;
        protected Dictionary<Media, GImage> m_mediaCache = new Dictionary<Media, GImage>();

        /// <summary>The facts passed through, the current one first.</summary>
        protected internal FactHistory m_lastFacts = new FactHistory();
        private DateTime m_currentFactSince = DateTime.Now;
        private Fact m_timedFact;
        private SoundPlayer m_effectPlayer;
        private SoundPlayer m_musicPlayer;
        private Media m_music;
        private SpeechSynthesizer m_speaker = new SpeechSynthesizer();

        public Engine()
        {
            Model = new Model();
            Displayer = new GDisplayer();
        }

        public override string FileExtension => "pelsavia";
        public override string FileDescription => "PELSAVIA game";
        public override string ContextFileExtension => "pelsaviasave";

        /// <summary>The model, one instance for the engine's life.</summary>
        public Model Model { get; }
        public GDisplayer Displayer { get; }

        /// <summary>The files of the open game, null when none is open.</summary>
        public GameDB DB => m_db;
        public Fact CurrentFact => m_lastFacts.First;
        public Action CurrentAction { get; private set; }
        public Fact_Media CurrentFactMedia { get; private set; }

        /// <summary>The game file's name without folder and extension.</summary>
        public string GameFileName => FileName == null ? string.Empty : Path.GetFileNameWithoutExtension(FileName);

        public bool ConfigSpoken
        {
            get { return Application?.Config.GetBool(SpokenKey, false) ?? false; }
            set { Application?.Config.SetBool(SpokenKey, value); }
        }

        #region File
        protected override bool NewInternal()
        {
            ClearInternal();
            return InitializeInternal();
        }

        protected override bool OpenInternal(string fileName)
        {
            try
            {
                GameDB db = GameDB.ReadZip(fileName);
                return Unlock(db) && Load(db);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Asks the read password of a protected game, and in the editor its edition password;
        /// false when one is wrong or not given.
        /// </summary>
        private bool Unlock(GameDB db)
        {
            return Ask(db, ReadPassword, Properties.Resources.AskReadPassword)
                && (Application?.Config.IsEditor != true || Ask(db, EditionPassword, Properties.Resources.AskEditionPassword));
        }

        private static bool Ask(GameDB db, string kind, string title)
        {
            if (GetPassword(db, kind) == null)
                return true;
            string password = FMInputPassword.Ask(title);
            return password != null && CheckPassword(db, kind, password);
        }

        /// <summary>Writes the model into the DB and the DB as a zip to FileName.</summary>
        protected override bool SaveInternal()
        {
            if (m_db == null || Model.Game == null || FileName == null)
                return false;
            try
            {
                m_db.SetFileText(ModelPath, ModelSerializer.Write(Model));
                m_db.WriteZip(FileName);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        protected override void CloseInternal()
        {
            Reset();
            Model.Clear();
            m_db = null;
        }

        /// <summary>Empties the model and DB, leaving a new game with its start fact.</summary>
        protected void ClearInternal()
        {
            Reset();
            Model.NewGame();
            m_db = new GameDB();
        }

        /// <summary>Makes the start fact current (and visited) with a new history, and its first action and area current.</summary>
        protected override bool InitializeInternal()
        {
            m_lastFacts.Clear();
            Enter(Model.GetStartFact());
            return Model.Game != null;
        }

        /// <summary>Writes the game's files into a folder.</summary>
        public override bool Export(string directory)
        {
            if (m_db == null || Model.Game == null)
                return false;
            try
            {
                m_db.SetFileText(ModelPath, ModelSerializer.Write(Model));
                m_db.WriteDirectory(directory);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Replaces the open game by the one exported in a folder (or by its model.txt file).</summary>
        public override bool Import(string path)
        {
            if (!IsOpen)
                return false;
            try
            {
                if (File.Exists(path))
                    path = Path.GetDirectoryName(Path.GetDirectoryName(Path.GetDirectoryName(Path.GetFullPath(path))));
                GameDB db = GameDB.ReadDirectory(path);
                return Unlock(db) && Load(db);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Loads the model of the DB in place; nothing changes when it holds no valid model.</summary>
        private bool Load(GameDB db)
        {
            string text = db.GetFileText(ModelPath);
            if (text == null || !ModelSerializer.Read(new Model(), text))
                return false;
            Reset();
            ModelSerializer.Read(Model, text);
            m_db = db;
            return InitializeInternal();
        }

        private void Reset()
        {
            StopPlayingSoundEffects();
            StopPlayingMusics();
            m_mediaCache.Clear();
            m_lastFacts.Clear();
            CurrentAction = null;
            CurrentFactMedia = null;
        }
        #endregion

        #region Current fact and navigation
        /// <summary>Makes the fact current, pushing it to the history; null is ignored.</summary>
        public void SetCurrentFact(Fact fact)
        {
            if (fact == null)
                return;
            if (fact != CurrentFact)
                m_lastFacts.Push(fact);
            m_currentFactSince = DateTime.Now;
            m_timedFact = fact;
            SetCurrentFactFirstActionAsCurrentAction();
            SetCurrentFactFirstMediaAsCurrentMedia();
        }

        public void SetCurrentFactAction(Action action)
        {
            CurrentAction = action;
        }

        public void SetCurrentFactMedia(Fact_Media factMedia)
        {
            CurrentFactMedia = factMedia;
        }

        public void SetCurrentFactFirstActionAsCurrentAction()
        {
            CurrentAction = GetCurrentFactActions().FirstOrDefault();
        }

        public void SetCurrentFactFirstMediaAsCurrentMedia()
        {
            CurrentFactMedia = GetCurrentFactMedias().FirstOrDefault();
        }

        public void SetStartFactAsCurrent()
        {
            SetCurrentFact(Model.GetStartFact());
        }

        public bool IsCurrentFact(G2DGraphNode node)
        {
            return node != null && node == CurrentFact;
        }

        /// <summary>True for the current action, its conditions and its destination.</summary>
        public bool IsPartOfCurrentAction(G2DGraphNode node)
        {
            Action action = CurrentAction;
            return action != null && node != null && (node == action || node == action.DestinationFact || (node as Condition)?.Action == action);
        }

        /// <summary>True for the edges of the current action: from its fact, to its destination, to its conditions and from their facts.</summary>
        public bool IsPartOfCurrentAction(G2DGraphEdge edge)
        {
            Action action = CurrentAction;
            return action != null && edge != null && (edge.Source == action || edge.Destination == action || (edge.Destination as Condition)?.Action == action);
        }

        /// <summary>Replaces the history (most recent first) as a savegame holds it, and plays the current fact.</summary>
        internal void SetHistory(Fact[] history)
        {
            m_lastFacts.Clear();
            foreach (Fact fact in Enumerable.Reverse(history))
                m_lastFacts.Push(fact);
            m_currentFactSince = DateTime.Now;
            SetCurrentFactFirstActionAsCurrentAction();
            SetCurrentFactFirstMediaAsCurrentMedia();
            PlayCurrentFact();
        }

        private void Enter(Fact fact)
        {
            Model.Visit(fact);
            SetCurrentFact(fact);
        }

        /// <summary>Goes to the action's destination, which is visited, and plays it; null is ignored.</summary>
        public void NavigateThroughAction(Action action)
        {
            if (action?.DestinationFact == null)
                return;
            Enter(action.DestinationFact);
            PlayCurrentFact();
        }

        /// <summary>Goes back to the start fact with a new history, keeping what was visited.</summary>
        public void StartFromBeginning()
        {
            m_lastFacts.Clear();
            Enter(Model.GetStartFact());
            PlayCurrentFact();
        }

        /// <summary>Starts the game again: visited states back to their initial values, then the start fact.</summary>
        public void RestartGame()
        {
            Model.ResetVisited();
            StartFromBeginning();
        }

        /// <summary>
        /// While running, takes the current fact's authorized action whose AutoExecutionDelay (seconds)
        /// has passed since the fact became current; true when it navigated.
        /// </summary>
        public bool CheckAndNavigateThroughAutoplayAction()
        {
            if (!IsRunning || CurrentFact == null)
                return false;
            // A fact made current again through the history (going back) starts its delays afresh.
            if (m_timedFact != CurrentFact)
            {
                m_timedFact = CurrentFact;
                m_currentFactSince = DateTime.Now;
            }
            double elapsed = (DateTime.Now - m_currentFactSince).TotalSeconds;
            Action action = GetCurrentFactAuthorizedActions().Where(a => a.AutoExecutionDelay > 0 && a.DestinationFact != null && a.AutoExecutionDelay <= elapsed)
                .OrderBy(a => a.AutoExecutionDelay).FirstOrDefault();
            if (action == null)
                return false;
            NavigateThroughAction(action);
            return true;
        }
        #endregion

        #region Current fact content
        /// <summary>The current fact's RTF text after its inherited text; start is where its own text begins.</summary>
        public string GetCurrentFactText(ref int start)
        {
            return Model.GetInheritedFactRtfText(CurrentFact, out start);
        }

        /// <summary>The current fact's own and inherited actions.</summary>
        public Action[] GetCurrentFactActions()
        {
            return CurrentFact?.InheritedDestinationActions ?? new Action[0];
        }

        public Action[] GetCurrentFactAuthorizedActions()
        {
            return GetCurrentFactActions().Where(a => Model.IsAuthorized(a)).ToArray();
        }

        /// <summary>The current fact's inherited then own areas, numbered from 0 as the editor's area grid shows them.</summary>
        public Fact_Media[] GetCurrentFactMedias()
        {
            var factMedias = new List<Fact_Media>();
            Model.GetInheritedFactMediasOfFact(factMedias, CurrentFact, null);
            for (int i = 0; i < factMedias.Count; i++)
                factMedias[i].InheritedNumber = i;
            return factMedias.ToArray();
        }

        /// <summary>
        /// Adds a shape for each area of factMedias (the fact's own and inherited ones when null)
        /// that shows an image or is empty; Tag is the area.
        /// </summary>
        public void GetInheritedShapesOfFact(List<G2DSceneShape> shapes, Fact fact, Fact_Media[] factMedias, ref int frameCounter, ref int shapeCounter)
        {
            if (shapes == null)
                return;
            if (factMedias == null)
            {
                var list = new List<Fact_Media>();
                Model.GetInheritedFactMediasOfFact(list, fact, null);
                factMedias = list.ToArray();
            }
            foreach (Fact_Media factMedia in factMedias)
            {
                GImage image = GetImage(factMedia.Media);
                if (image == null && factMedia.Media != null)
                    continue;
                shapes.Add(new FactMediaShape { Fact = fact, Image = image, Area = factMedia.AreaRect, Tag = factMedia, Number = shapeCounter++ });
            }
            frameCounter++;
        }
        #endregion

        #region Medias
        /// <summary>The image of a media read from the DB (cached), or null.</summary>
        public GImage GetImage(Media media)
        {
            if (!Model.IsMediaImage(media) || m_db == null)
                return null;
            if (!m_mediaCache.TryGetValue(media, out GImage image))
            {
                byte[] bytes = m_db.GetFileBytes(GetMediaFilePathInDb(media));
                image = bytes == null ? null : GImage.FromBytes(bytes);
                m_mediaCache[media] = image;
            }
            return image;
        }

        /// <summary>The image reduced to fit width x height, or null.</summary>
        public GImage GetThumbnailImage(Media media, int width, int height)
        {
            GImage image = GetImage(media);
            if (image == null || width <= 0 || height <= 0)
                return null;
            double scale = Math.Min((double)width / image.Width, (double)height / image.Height);
            return new GImage(new Bitmap(image.ToImage(), Math.Max(1, (int)(image.Width * scale)), Math.Max(1, (int)(image.Height * scale))));
        }

        public Media GetMedia(string kind, string label)
        {
            return Model.Medias.FirstOrDefault(m => m.Kind == kind && m.Label == label);
        }

        /// <summary>The DB path of a media file: pelsavia/medias/&lt;kind&gt;/&lt;file&gt;.</summary>
        public string GetMediaFilePathInDb(string kind, string shortFileName)
        {
            return "pelsavia/medias/" + (kind ?? string.Empty).ToLowerInvariant() + "/" + shortFileName;
        }

        /// <summary>The DB path of the media's file, null when it has none.</summary>
        public string GetMediaFilePathInDb(Media media)
        {
            return string.IsNullOrEmpty(media?.Filename) ? null : GetMediaFilePathInDb(media.Kind, media.Filename);
        }

        /// <summary>A media file name with the extension (dot included) that no media or DB file uses yet.</summary>
        public string FindFreeMediaFileName(string extension)
        {
            for (int i = 1; ; i++)
            {
                string name = "media" + i + extension;
                if (!Model.Medias.Any(m => m.Filename == name) && (m_db == null || !m_db.IsFile(GetMediaFilePathInDb(Model.GetMediaKind(name), name))))
                    return name;
            }
        }

        /// <summary>The file names of the medias of the kind.</summary>
        public string[] ListMedia(string kind)
        {
            return Model.Medias.Where(m => Model.IsMediaOfKind(m, kind) && !string.IsNullOrEmpty(m.Filename)).Select(m => m.Filename).ToArray();
        }

        /// <summary>Writes the files of the medias of the kind into the folder under their file names.</summary>
        public bool ExportMediasToDirectory(string directory, string kind)
        {
            if (m_db == null)
                return false;
            bool success = true;
            foreach (Media media in Model.Medias.Where(m => Model.IsMediaOfKind(m, kind) && !string.IsNullOrEmpty(m.Filename)))
                success &= m_db.ExportFile(GetMediaFilePathInDb(media), Path.Combine(directory, media.Filename));
            return success;
        }

        /// <summary>
        /// The fact's own and inherited image areas drawn in one scene of Game.SceneRatio on white,
        /// sized so the sharpest image keeps its resolution; null when it shows no image.
        /// </summary>
        public GImage GetMergedImage(Fact fact)
        {
            var areas = new List<Fact_Media>();
            Model.GetInheritedFactMediasOfFact(areas, fact, "Image");
            var layers = areas.Select(fm => new { Area = fm.AreaRect, Image = GetImage(fm.Media) }).Where(l => l.Image != null && l.Area.Width > 0 && l.Area.Height > 0).ToArray();
            if (layers.Length == 0)
                return null;
            double ratio = Model.Game?.SceneRatio > 0 ? Model.Game.SceneRatio : 1;
            double width = Math.Min(MaxMergedImageSize, layers.Max(l => Math.Max(l.Image.Width / l.Area.Width, l.Image.Height * ratio / l.Area.Height)));
            var bitmap = new Bitmap(Math.Max(1, (int)Math.Round(width)), Math.Max(1, (int)Math.Round(width / ratio)));
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                foreach (var layer in layers)
                {
                    graphics.DrawImage(layer.Image.ToImage(), new RectangleF((float)(layer.Area.X * bitmap.Width), (float)(layer.Area.Y * bitmap.Height),
                        (float)(layer.Area.Width * bitmap.Width), (float)(layer.Area.Height * bitmap.Height)));
                }
            }
            return new GImage(bitmap);
        }
        #endregion

        #region Passwords
        /// <summary>Key of the config values kept encrypted; fixed for a user of a machine.</summary>
        protected string ConfigCipherPassword => "PELSAVIA/" + Environment.MachineName + "/" + Environment.UserName;

        public bool HasEditPassword => GetPassword(m_db, EditionPassword) != null;
        public bool HasReadPassword => GetPassword(m_db, ReadPassword) != null;

        /// <summary>Sets the password asked before the game is edited; empty removes it. Kept in the game file (salted hash) from the next save.</summary>
        public bool SaveEditionPassword(string password)
        {
            return SetPassword(EditionPassword, password);
        }

        /// <summary>Sets the password asked before the game is read; empty removes it.</summary>
        public bool SaveReadPassword(string password)
        {
            return SetPassword(ReadPassword, password);
        }

        /// <summary>The "kind salt hash" fields of the game's password of the kind, null when it has none.</summary>
        private static string[] GetPassword(GameDB db, string kind)
        {
            return (db?.GetFileText(PasswordsPath) ?? string.Empty).Split('\n').Select(l => l.Split(' ')).FirstOrDefault(f => f.Length == 3 && f[0] == kind);
        }

        private bool SetPassword(string kind, string password)
        {
            if (m_db == null)
                return false;
            List<string> lines = (m_db.GetFileText(PasswordsPath) ?? string.Empty).Split('\n').Where(l => l.Length > 0 && !l.StartsWith(kind + " ")).ToList();
            if (!string.IsNullOrEmpty(password))
            {
                string salt = Guid.NewGuid().ToString("N");
                lines.Add(kind + " " + salt + " " + Hash(salt, password));
            }
            if (lines.Count == 0)
                m_db.Remove(PasswordsPath);
            else
                m_db.SetFileText(PasswordsPath, string.Join("\n", lines));
            return true;
        }

        private static bool CheckPassword(GameDB db, string kind, string password)
        {
            string[] fields = GetPassword(db, kind);
            return fields == null || fields[2] == Hash(fields[1], password ?? string.Empty);
        }

        private static string Hash(string salt, string password)
        {
            using (SHA256 sha = SHA256.Create())
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(salt + password)));
        }
        #endregion

        #region Sounds
        /// <summary>
        /// Plays the current fact's first own sound as an effect and its first inherited sound as a
        /// looped music, kept playing when it does not change.
        /// When spoken, reads its text aloud, what was being read cancelled with the effect.
        /// </summary>
        public void PlayCurrentFact()
        {
            StopPlayingSoundEffects();
            Fact fact = CurrentFact;
            Fact_Media[] sounds = GetCurrentFactMedias().Where(fm => Model.IsMediaSound(fm.Media)).ToArray();
            Media music = sounds.FirstOrDefault(fm => fm.Fact != fact)?.Media;
            if (music != m_music)
            {
                StopPlayingMusics();
                m_musicPlayer = Play(music, true);
                m_music = music;
            }
            m_effectPlayer = Play(sounds.FirstOrDefault(fm => fm.Fact == fact)?.Media, false);
            if (ConfigSpoken)
                m_speaker.SpeakAsync(Model.PlainText(Model.GetInheritedFactRtfText(fact)));
        }

        /// <summary>Plays a sound media as an effect, replacing the effect playing.</summary>
        public void PlaySound(Media media)
        {
            StopPlayingSoundEffects();
            m_effectPlayer = Play(media, false);
        }

        /// <summary>Stops the effect and the reading aloud.</summary>
        public void StopPlayingSoundEffects()
        {
            Stop(ref m_effectPlayer);
            m_speaker.SpeakAsyncCancelAll();
        }

        public void StopPlayingMusics()
        {
            Stop(ref m_musicPlayer);
            m_music = null;
        }

        /// <summary>Plays a wav media of the DB; without a sound device or a readable wav, nothing plays.</summary>
        private SoundPlayer Play(Media media, bool loop)
        {
            byte[] bytes = Model.IsMediaSound(media) ? m_db?.GetFileBytes(GetMediaFilePathInDb(media)) : null;
            if (bytes == null)
                return null;
            try
            {
                var player = new SoundPlayer(new MemoryStream(bytes));
                player.Load();
                if (loop)
                    player.PlayLooping();
                else
                    player.Play();
                return player;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static void Stop(ref SoundPlayer player)
        {
            try
            {
                player?.Stop();
            }
            catch (Exception)
            {
            }
            player?.Dispose();
            player = null;
        }
        #endregion
    }
}
