using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Gnerx.Tools.Collection.Graph;
using Gnerx.Tools.Geometry;
using PELSAVIA.Core.Properties;

namespace PELSAVIA.Core.Data
{
    /// <summary>
    /// The game being played or edited: facts, actions, conditions, activators and medias, and
    /// the rules that read them. One instance lives as long as its engine and is reloaded in place.
    /// </summary>
    public partial class Model : IG2DGraph
    {
        private const string KindImage = "Image";
        private const string KindSound = "Sound";
        private const string KindVideo = "Video";
        private const string KindNone = "None";

        private readonly List<Fact> m_facts = new List<Fact>();
        private readonly List<Activator> m_activators = new List<Activator>();
        private readonly List<Media> m_medias = new List<Media>();
        private Fact m_startFact;
        private int m_nextId = 1;

        /// <summary>The open game, null when none is open.</summary>
        public Game Game { get; private set; }

        public Fact[] Facts => m_facts.ToArray();
        public Action[] Actions => m_facts.SelectMany(f => f.ActionList).ToArray();
        public Activator[] Activators => m_activators.ToArray();
        public Media[] Medias => m_medias.ToArray();

        /// <summary>The game's default text font, kept in Game.DefaultStyleText.</summary>
        public Font DefaultFont
        {
            get
            {
                string style = Game?.DefaultStyleText ?? string.Empty;
                Match name = Regex.Match(style, @"\{\\f0[^ ;]* ([^;]+);");
                Match size = Regex.Match(style, @"\\fs(\d+)");
                FontStyle fontStyle = (Regex.IsMatch(style, @"\\b(?![a-z0-9])") ? FontStyle.Bold : FontStyle.Regular)
                    | (Regex.IsMatch(style, @"\\i(?![a-z0-9])") ? FontStyle.Italic : FontStyle.Regular);
                if (!name.Success)
                    return SystemFonts.DefaultFont;
                return new Font(name.Groups[1].Value, size.Success ? int.Parse(size.Groups[1].Value, CultureInfo.InvariantCulture) / 2f : 10f, fontStyle);
            }
            set
            {
                if (Game == null || value == null)
                    return;
                Game.DefaultStyleText = "{\\rtf1\\ansi\\deff0{\\fonttbl{\\f0\\fnil " + value.Name + ";}}\\f0\\fs"
                    + ((int)Math.Round(value.SizeInPoints * 2)).ToString(CultureInfo.InvariantCulture)
                    + (value.Bold ? "\\b" : "") + (value.Italic ? "\\i" : "") + " }";
            }
        }

        public IEnumerable<G2DGraphNode> Nodes
        {
            get
            {
                foreach (Fact fact in m_facts)
                {
                    yield return fact;
                    foreach (Action action in fact.ActionList)
                    {
                        yield return action;
                        foreach (Condition condition in action.ConditionList)
                            yield return condition;
                    }
                }
                foreach (Activator activator in m_activators)
                    yield return activator;
            }
        }

        public IEnumerable<G2DGraphEdge> Edges
        {
            get
            {
                foreach (Action action in Actions)
                {
                    yield return new G2DGraphEdge(action.SourceFact, action, "Fact_Action");
                    if (action.DestinationFact != null)
                        yield return new G2DGraphEdge(action, action.DestinationFact, "Action_Fact");
                    foreach (Condition condition in action.ConditionList)
                    {
                        yield return new G2DGraphEdge(action, condition, "Action_Condition");
                        if (condition.ConditioningFact != null)
                            yield return new G2DGraphEdge(condition.ConditioningFact, condition, "Fact_Condition_Conditioning");
                    }
                }
                foreach (Activator activator in m_activators)
                {
                    if (activator.ActivatingFact != null)
                        yield return new G2DGraphEdge(activator.ActivatingFact, activator, "Fact_Activator");
                    if (activator.ActivatedFact != null)
                        yield return new G2DGraphEdge(activator, activator.ActivatedFact, "Activator_Fact");
                }
            }
        }

        #region Load and reset
        /// <summary>Empties the model: no game is open afterwards.</summary>
        internal void Clear()
        {
            m_facts.Clear();
            m_activators.Clear();
            m_medias.Clear();
            m_startFact = null;
            m_nextId = 1;
            Game = null;
        }

        /// <summary>Empties the model and opens a new game holding only its start fact.</summary>
        internal void NewGame()
        {
            Clear();
            Game = new Game();
            Fact start = CreateFact();
            start.Label = Resources.DefaultStartLabel;
            start.DirectRtfText = Resources.DefaultStartDescription;
            m_startFact = start;
        }

        /// <summary>Empties the model and opens the given game, to be filled by a reader.</summary>
        internal void Load(Game game)
        {
            Clear();
            Game = game;
        }

        private int TakeId(int id)
        {
            if (id <= 0)
                id = m_nextId;
            m_nextId = Math.Max(m_nextId, id + 1);
            return id;
        }

        internal Fact AddFact(int id)
        {
            var fact = new Fact { Id = TakeId(id) };
            m_facts.Add(fact);
            return fact;
        }

        internal Media AddMedia(int id)
        {
            var media = new Media { Id = TakeId(id) };
            m_medias.Add(media);
            return media;
        }

        internal Fact_Media AddFactMedia(Fact fact, Media media, int index, int id)
        {
            var factMedia = new Fact_Media { Id = TakeId(id), Fact = fact, Media = media };
            if (index < 0 || index > fact.FactMediaList.Count)
                index = fact.FactMediaList.Count;
            fact.FactMediaList.Insert(index, factMedia);
            return factMedia;
        }

        internal Action AddAction(Fact source, Fact destination, int id)
        {
            var action = new Action { Id = TakeId(id), SourceFact = source, DestinationFact = destination };
            source.ActionList.Add(action);
            return action;
        }

        internal Condition AddCondition(Action action, Fact conditioningFact, bool requiredFactVisited, int id)
        {
            var condition = new Condition { Id = TakeId(id), Action = action, ConditioningFact = conditioningFact, RequiredFactVisited = requiredFactVisited };
            action.ConditionList.Add(condition);
            return condition;
        }

        internal Activator AddActivator(Fact activating, Fact activated, int id)
        {
            var activator = new Activator { Id = TakeId(id), ActivatingFact = activating, ActivatedFact = activated };
            m_activators.Add(activator);
            return activator;
        }
        #endregion

        #region Creation
        /// <summary>A new fact with the default label and text of the current UI culture, placed below the others.</summary>
        public Fact CreateFact()
        {
            if (Game == null)
                return null;
            GPoint position = GPoint.FromValues(0, m_facts.Count == 0 ? 0 : m_facts.Max(f => f.Y) + 80);
            Fact fact = AddFact(0);
            fact.Position = position;
            fact.Label = Resources.DefaultTextFactLabel + " " + fact.Id.ToString(CultureInfo.InvariantCulture);
            fact.DirectRtfText = Resources.DefaultTextFactDescription;
            return fact;
        }

        /// <summary>A new action leaving source, placed beside it; null without source.</summary>
        public Action CreateAction(Fact source)
        {
            return CreateAction(source, null);
        }

        /// <summary>A new action from source to destination, placed between them; null without source.</summary>
        public Action CreateAction(Fact source, Fact destination)
        {
            if (source == null || !m_facts.Contains(source))
                return null;
            Action action = AddAction(source, destination, 0);
            action.Description = Resources.DefaultTextActionDescription;
            action.Position = destination != null ? GPoint.Middle(source.Position, destination.Position) : GPoint.FromValues(source.X + 120, source.Y);
            return action;
        }

        /// <summary>A condition requiring the fact not to have been visited; ToggleInitialyVisited turns it into one requiring the visit.</summary>
        public Condition AddCondition(Action action, Fact conditioningFact)
        {
            return AddCondition(action, conditioningFact, false);
        }

        /// <summary>A condition on the fact's visited state; null when either is missing.</summary>
        public Condition AddCondition(Action action, Fact conditioningFact, bool requiredFactVisited)
        {
            if (action == null || conditioningFact == null)
                return null;
            Condition condition = AddCondition(action, conditioningFact, requiredFactVisited, 0);
            condition.Position = GPoint.Middle(action.Position, conditioningFact.Position);
            return condition;
        }

        /// <summary>An activator marking activated visited when activating is visited; null when either is missing.</summary>
        public Activator CreateActivator(Fact activating, Fact activated)
        {
            if (activating == null || activated == null)
                return null;
            Activator activator = AddActivator(activating, activated, 0);
            activator.Position = GPoint.Middle(activating.Position, activated.Position);
            return activator;
        }

        /// <summary>A new media; the caller fills Filename, Kind and Label.</summary>
        public Media CreateMedia()
        {
            return Game == null ? null : AddMedia(0);
        }

        /// <summary>A new area of fact showing media (null for none), covering the whole scene, at index (-1 appends).</summary>
        public Fact_Media CreateFactMedia(Fact fact, Media media, int index)
        {
            return fact == null ? null : AddFactMedia(fact, media, index, 0);
        }

        /// <summary>Attaches an action to a scene area; null detaches it.</summary>
        public void SetActionFactMedia(Action action, Fact_Media factMedia)
        {
            if (action != null)
                action.FactMedia = factMedia;
        }

        /// <summary>Puts fact inside parent (null takes it out); refused when parent is the fact or inside it.</summary>
        public bool PlaceFact(Fact fact, Fact parent)
        {
            if (fact == null)
                return false;
            for (Fact f = parent; f != null; f = f.ParentFact)
            {
                if (f == fact)
                    return false;
            }
            fact.ParentFact?.Children.Remove(fact);
            fact.ParentFact = parent;
            parent?.Children.Add(fact);
            return true;
        }

        public Fact GetStartFact()
        {
            return m_startFact;
        }

        public void SetStartFact(Fact fact)
        {
            m_startFact = fact;
        }

        /// <summary>The culture name of the game's text, empty when no game is open.</summary>
        public string GetLanguage()
        {
            return Game?.Language ?? string.Empty;
        }
        #endregion

        #region Rules
        /// <summary>True when the action's conditions hold: all of them (Test), any of them (Or), or it has none.</summary>
        public bool IsAuthorized(Action action)
        {
            return action != null && action.IsAuthorized;
        }

        /// <summary>True when the conditioning fact's Visited equals RequiredFactVisited; a missing condition holds.</summary>
        public bool IsAuthorized(Condition condition)
        {
            return condition == null || condition.Holds;
        }

        public bool IsAuthorized(G2DGraphNode node)
        {
            return node is Action ? IsAuthorized((Action)node) : IsAuthorized(node as Condition);
        }

        /// <summary>Marks the fact visited, and through its activators the facts they activate.</summary>
        public void Visit(Fact fact)
        {
            if (fact == null)
                return;
            fact.Visited = true;
            foreach (Activator activator in m_activators.Where(a => a.ActivatingFact == fact).ToArray())
            {
                activator.Visited = true;
                if (activator.ActivatedFact != null && !activator.ActivatedFact.Visited)
                    Visit(activator.ActivatedFact);
            }
        }

        /// <summary>Sets every fact's Visited back to InitialyVisited and every activator to unvisited.</summary>
        public void ResetVisited()
        {
            foreach (Fact fact in m_facts)
                fact.Visited = fact.InitialyVisited;
            foreach (Activator activator in m_activators)
                activator.Visited = false;
        }

        /// <summary>True when the action is one the fact inherits from a parent, not its own.</summary>
        public bool IsInheritedAction(Fact fact, Action action)
        {
            return fact != null && action != null && action.SourceFact != fact && fact.InheritedDestinationActions.Contains(action);
        }

        /// <summary>True when the area is one the fact inherits from a parent, not its own.</summary>
        public bool IsInheritedFactMedia(Fact fact, Fact_Media factMedia)
        {
            return fact != null && factMedia != null && factMedia.Fact != fact;
        }

        /// <summary>Adds the fact's areas of the kind (null for all), the inherited ones first.</summary>
        public void GetInheritedFactMediasOfFact(List<Fact_Media> result, Fact fact, string kind)
        {
            if (fact == null)
                return;
            if (fact.ParentInheritanceMedia)
                GetInheritedFactMediasOfFact(result, fact.ParentFact, kind);
            result.AddRange(fact.FactMediaList.Where(fm => kind == null || IsMediaOfKind(fm.Media, kind)));
        }

        public string GetInheritedFactRtfText(Fact fact)
        {
            return GetInheritedFactRtfText(fact, out int start);
        }

        /// <summary>
        /// The fact's text as RTF, after the texts it inherits; start is where its own text begins
        /// in the plain text. An empty RTF text when fact is null.
        /// </summary>
        public string GetInheritedFactRtfText(Fact fact, out int start)
        {
            var texts = new List<string>();
            for (Fact f = fact; f != null; f = f.ParentInheritanceText ? f.ParentFact : null)
                texts.Insert(0, f.DirectRtfText ?? string.Empty);
            start = 0;
            using (var box = new RichTextBox())
            {
                foreach (string text in texts)
                {
                    if (box.TextLength > 0)
                        box.AppendText("\n");
                    start = box.TextLength;
                    box.Select(start, 0);
                    if (text.StartsWith("{\\rtf"))
                        box.SelectedRtf = text;
                    else
                        box.SelectedText = text;
                    // Mono reads a text's closing \par as a line break that its RTF writer then drops.
                    if (box.Text.EndsWith("\n"))
                    {
                        box.Select(box.TextLength - 1, 1);
                        box.SelectedText = string.Empty;
                    }
                }
                return box.Rtf;
            }
        }
        #endregion

        #region Medias
        /// <summary>"Image", "Sound" or "Video" from the file's extension, "None" for others.</summary>
        public string GetMediaKind(string fileName)
        {
            switch (Path.GetExtension(fileName ?? string.Empty).ToLowerInvariant())
            {
                case ".png": case ".jpg": case ".jpeg": case ".gif": case ".bmp": case ".tif": case ".tiff":
                    return KindImage;
                case ".wav": case ".mp3": case ".ogg": case ".mid": case ".midi": case ".wma":
                    return KindSound;
                case ".avi": case ".mp4": case ".mpg": case ".mpeg": case ".wmv":
                    return KindVideo;
                default:
                    return KindNone;
            }
        }

        public bool IsMediaOfKind(Media media, string kind)
        {
            return media != null && media.Kind == kind;
        }

        public bool IsMediaImage(Media media)
        {
            return IsMediaOfKind(media, KindImage);
        }

        public bool IsMediaSound(Media media)
        {
            return IsMediaOfKind(media, KindSound);
        }
        #endregion
    }
}
