/*
 * Saves and restores the play progress of the engine's open model as space-separated text. Write
 * emits the header, the game's Guid, then history, visited and activated lines of integer ids.
 * Read gathers the lines into a key-to-words dictionary, then checks the header and game id. It
 * resolves every id against the current model before changing anything, so a bad id returns false
 * with the state untouched. Only then does it set the Visited flags and call SetHistory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PELSAVIA.Core.Data;
using Activator = PELSAVIA.Core.Data.Activator;

namespace PELSAVIA.Core.Serialization
{
    /// <summary>
    /// The play state of the open game as text: the game's id, the history (current fact first),
    /// and the ids of the visited facts and activators, one "key value value..." line each.
    /// </summary>
    public class SavegameSerializer
    {
        /// <summary>
        /// The version is part of the header, and Read compares the whole first line, so any other
        /// version is refused.
        /// </summary>
        private const string Header = "pelsavia-savegame 1";
        private readonly Engine m_engine;

        public SavegameSerializer(Engine engine)
        {
            m_engine = engine;
        }

        /// <summary>The play state, empty when no game is open.</summary>
        public string Write()
        {
            Model model = m_engine.Model;
            if (model.Game == null)
                return string.Empty;
            var text = new StringBuilder();
            text.Append(Header).Append('\n');
            text.Append("game ").Append(model.Game.Id).Append('\n');
            Line(text, "history", m_engine.m_lastFacts.Select(f => f.Id));
            // Only facts with Visited true are listed; on read an unlisted fact gets false.
            Line(text, "visited", model.Facts.Where(f => f.Visited).Select(f => f.Id));
            Line(text, "activated", model.Activators.Where(a => a.Visited).Select(a => a.Id));
            return text.ToString();
        }

        /// <summary>Restores the play state; false, changing nothing, when it is not a savegame of the open game.</summary>
        public bool Read(string content)
        {
            Model model = m_engine.Model;
            if (model.Game == null || content == null)
                return false;
            var lines = new Dictionary<string, string[]>();
            // Removing '\r' lets files with CRLF line ends read the same.
            string[] all = content.Replace("\r", string.Empty).Split('\n');
            if (all[0] != Header)
                return false;
            foreach (string line in all.Skip(1).Where(l => l.Length > 0))
            {
                string[] words = line.Split(' ');
                // A repeated key keeps its last line; empty words from doubled spaces are dropped.
                lines[words[0]] = words.Skip(1).Where(w => w.Length > 0).ToArray();
            }
            try
            {
                // A game line with no value throws and returns false, as does text the Guid
                // constructor rejects.
                if (!lines.ContainsKey("game") || new Guid(lines["game"][0]) != model.Game.Id)
                    return false;
                Dictionary<int, Fact> facts = model.Facts.ToDictionary(f => f.Id);
                Dictionary<int, Activator> activators = model.Activators.ToDictionary(a => a.Id);
                // An unknown id throws here, before any Visited flag or the history changes.
                Fact[] history = Ids(lines, "history").Select(id => facts[id]).ToArray();
                HashSet<Fact> visited = new HashSet<Fact>(Ids(lines, "visited").Select(id => facts[id]));
                HashSet<Activator> activated = new HashSet<Activator>(Ids(lines, "activated").Select(id => activators[id]));
                // Every fact is set, not just the listed ones, so flags from the current play are
                // overwritten.
                foreach (Fact fact in facts.Values)
                    fact.Visited = visited.Contains(fact);
                foreach (Activator activator in activators.Values)
                    activator.Visited = activated.Contains(activator);
                m_engine.SetHistory(history);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static void Line(StringBuilder text, string key, IEnumerable<int> ids)
        {
            text.Append(key);
            foreach (int id in ids)
                text.Append(' ').Append(id);
            text.Append('\n');
        }

        private static int[] Ids(Dictionary<string, string[]> lines, string key)
        {
            // A missing key gives an empty list; a non-numeric word throws FormatException, which
            // Read turns into false.
            return lines.TryGetValue(key, out string[] words) ? words.Select(int.Parse).ToArray() : new int[0];
        }
    }
}
