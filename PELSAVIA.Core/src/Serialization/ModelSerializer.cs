/*
 * Converts a Model to and from a tab-separated text form, one element per line. Write emits the
 * header, the game, then all medias, facts, areas, actions each followed by its conditions, and
 * activators. In that order every reference except a fact's parent names an element written
 * earlier. Read clears the model and parses the lines in the same order, keeping id-to-element
 * dictionaries to resolve references. It places parents only after all facts exist, and on any
 * parse or lookup failure leaves the model empty and returns false. Line and Unescape are the
 * paired escaping of fields; the I, D, B and P helpers fix number formats to the invariant
 * culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using PELSAVIA.Core.Data;
using Action = PELSAVIA.Core.Data.Action;
using Activator = PELSAVIA.Core.Data.Activator;

namespace PELSAVIA.Core.Serialization
{
    /// <summary>
    /// The model as text (pelsavia/data/model.txt): one line per element, its kind then its fields
    /// separated by tabs, references by id (0 for none); a backslash escapes tab, line breaks and itself.
    /// </summary>
    internal static class ModelSerializer
    {
        /// <summary>
        /// Read compares only the first field of the first line with this, so the "1" written after
        /// it is not checked.
        /// </summary>
        private const string Header = "pelsavia-model";

        public static string Write(Model model)
        {
            var text = new StringBuilder();
            Game game = model.Game;
            Line(text, Header, "1");
            // The last field is the start fact id, "0" when GetStartFact gives null; Read keeps it
            // in startId and resolves it only after all facts are loaded.
            Line(text, "game", game.Id.ToString(), game.Title, game.Author, game.Version.ToString(), game.Language, D(game.SceneRatio),
                game.GoToChapterText, game.DefaultActionPrintedPrefix, game.DefaultStyleText, I(model.GetStartFact()?.Id));
            foreach (Media media in model.Medias)
                Line(text, "media", I(media.Id), media.Kind, media.Filename, media.Label);
            foreach (Fact fact in model.Facts)
            {
                // A parent id of 0 means a root fact. Since a parent may come later in Facts, Read
                // stores this id and places parents after the loop.
                Line(text, "fact", I(fact.Id), D(fact.X), D(fact.Y), I(fact.ParentFact?.Id), B(fact.ParentInheritanceText), B(fact.ParentInheritanceMedia),
                    B(fact.ParentInheritanceActions), B(fact.MediaGenerateMerged), B(fact.StateManagement), B(fact.InitialyVisited), fact.Label, fact.Comment, fact.DirectRtfText);
            }
            // A second pass, so all area lines follow all fact lines; each area names its owning
            // fact, which Read looks up in its facts dictionary.
            foreach (Fact fact in model.Facts)
            {
                foreach (Fact_Media area in fact.DirectFact_Medias)
                {
                    // Fields are: area id, owning fact, media (0 for none), the rectangle as x, y,
                    // width, height, then EditTransparency.
                    Line(text, "area", I(area.Id), I(fact.Id), I(area.Media?.Id), D(area.AreaRect.X), D(area.AreaRect.Y), D(area.AreaRect.Width), D(area.AreaRect.Height),
                        I(area.EditTransparency));
                }
            }
            foreach (Action action in model.Actions)
            {
                // The source fact id is written as is, while destination and area are 0 when
                // absent. ConditionType goes out as its enum name, which Enum.Parse reads back.
                Line(text, "action", I(action.Id), D(action.X), D(action.Y), I(action.SourceFact.Id), I(action.DestinationFact?.Id), I(action.FactMedia?.Id),
                    action.ConditionType.ToString(), I(action.AutoExecutionDelay), action.Description, action.PrintedPrefix);
                // Each condition line follows its action line and carries the action id, so Read
                // finds the action already in its dictionary.
                foreach (Condition condition in action.Conditions)
                    Line(text, "condition", I(condition.Id), D(condition.X), D(condition.Y), I(action.Id), I(condition.ConditioningFact?.Id), B(condition.RequiredFactVisited));
            }
            foreach (Activator activator in model.Activators)
                Line(text, "activator", I(activator.Id), D(activator.X), D(activator.Y), I(activator.ActivatingFact?.Id), I(activator.ActivatedFact?.Id));
            return text.ToString();
        }

        /// <summary>Loads the text into the model; false, with the model emptied, when it is not a valid model.</summary>
        public static bool Read(Model model, string content)
        {
            // Clearing first means elements from an earlier model never mix with the loaded ones.
            model.Clear();
            try
            {
                var facts = new Dictionary<int, Fact>();
                var medias = new Dictionary<int, Media>();
                var areas = new Dictionary<int, Fact_Media>();
                var actions = new Dictionary<int, Action>();
                var parents = new Dictionary<Fact, int>();
                int startId = 0;
                // Splitting on '\n' alone leaves a '\r' on CRLF lines, which is trimmed per line.
                // Escaped tabs and line breaks inside fields never split here. The empty piece
                // after the final newline matches no case and is skipped.
                string[] lines = content.Split('\n');
                // Empty content gives one empty line, which fails this check; the model is already
                // cleared.
                if (lines[0].TrimEnd('\r').Split('\t')[0] != Header)
                    return false;
                foreach (string line in lines)
                {
                    // Unescaping comes after splitting, so an escaped tab stays inside its field:
                    // the stored text a\tb becomes "a", a tab, then "b".
                    string[] f = line.TrimEnd('\r').Split('\t');
                    for (int i = 0; i < f.Length; i++)
                        f[i] = Unescape(f[i]);
                    // The header line and blank lines match no case and are ignored. A line with
                    // too few fields throws IndexOutOfRangeException, which the catch turns into a
                    // failed read.
                    switch (f[0])
                    {
                        case "game":
                            model.Load(new Game
                            {
                                Id = Guid.Parse(f[1]), Title = f[2], Author = f[3], Version = Version.Parse(f[4]), Language = f[5], SceneRatio = D(f[6]),
                                GoToChapterText = f[7], DefaultActionPrintedPrefix = f[8], DefaultStyleText = f[9]
                            });
                            startId = I(f[10]);
                            break;
                        case "media":
                            // The stored id is passed so references keep working; a repeated id
                            // makes Dictionary.Add throw and the whole read fail.
                            Media media = model.AddMedia(I(f[1]));
                            media.Kind = f[2];
                            media.Filename = f[3];
                            media.Label = f[4];
                            medias.Add(media.Id, media);
                            break;
                        case "fact":
                            Fact fact = model.AddFact(I(f[1]));
                            fact.Position = P(f[2], f[3]);
                            parents[fact] = I(f[4]);
                            fact.ParentInheritanceText = B(f[5]);
                            fact.ParentInheritanceMedia = B(f[6]);
                            fact.ParentInheritanceActions = B(f[7]);
                            fact.MediaGenerateMerged = B(f[8]);
                            fact.StateManagement = B(f[9]);
                            // Visited starts at the initial value, since play progress is not part
                            // of this text.
                            fact.InitialyVisited = fact.Visited = B(f[10]);
                            fact.Label = f[11];
                            fact.Comment = f[12];
                            fact.DirectRtfText = f[13];
                            facts.Add(fact.Id, fact);
                            break;
                        case "area":
                            // facts[...] throws when the owning fact was not read; Get gives a
                            // null media for id 0.
                            Fact_Media area = model.AddFactMedia(facts[I(f[2])], Get(medias, f[3]), -1, I(f[1]));
                            area.AreaRect = new Gnerx.Tools.Geometry.GRectangle(D(f[4]), D(f[5]), D(f[6]), D(f[7]));
                            area.EditTransparency = I(f[8]);
                            areas.Add(area.Id, area);
                            break;
                        case "action":
                            // The source must be a known fact; the destination may be null, and
                            // FactMedia must name an area read earlier.
                            Action action = model.AddAction(facts[I(f[4])], Get(facts, f[5]), I(f[1]));
                            action.Position = P(f[2], f[3]);
                            action.FactMedia = Get(areas, f[6]);
                            action.ConditionType = (ConditionType)Enum.Parse(typeof(ConditionType), f[7]);
                            action.AutoExecutionDelay = I(f[8]);
                            action.Description = f[9];
                            action.PrintedPrefix = f[10];
                            actions.Add(action.Id, action);
                            break;
                        case "condition":
                            // The action must already be in the dictionary, which holds because
                            // conditions follow their action.
                            model.AddCondition(actions[I(f[4])], Get(facts, f[5]), B(f[6]), I(f[1])).Position = P(f[2], f[3]);
                            break;
                        case "activator":
                            model.AddActivator(Get(facts, f[4]), Get(facts, f[5]), I(f[1])).Position = P(f[2], f[3]);
                            break;
                    }
                }
                foreach (KeyValuePair<Fact, int> parent in parents)
                {
                    // Placing happens only now that every fact exists. A refused placement becomes
                    // a FormatException, so the read fails and the model is cleared.
                    if (parent.Value != 0 && !model.PlaceFact(parent.Key, facts[parent.Value]))
                        throw new FormatException();
                }
                model.SetStartFact(startId == 0 ? null : facts[startId]);
                // A file with a header but no game line leaves Game null and falls through to
                // failure.
                if (model.Game != null)
                    return true;
            }
            catch (Exception)
            {
            }
            // Clears again so a partly loaded model is never left behind.
            model.Clear();
            return false;
        }

        private static void Line(StringBuilder text, params string[] fields)
        {
            // A null field is written as empty, so it reads back as an empty string, not null.
            for (int i = 0; i < fields.Length; i++)
            {
                if (i > 0)
                    text.Append('\t');
                // Backslashes are doubled first, so the backslashes added by the later
                // replacements are not doubled again; for example, C:\x followed by a tab becomes
                // C:\\x\t.
                text.Append((fields[i] ?? string.Empty).Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n"));
            }
            text.Append('\n');
        }

        private static string Unescape(string field)
        {
            // Most fields contain no backslash and are returned unchanged, with no copy.
            if (field.IndexOf('\\') < 0)
                return field;
            var text = new StringBuilder();
            for (int i = 0; i < field.Length; i++)
            {
                char c = field[i];
                // A backslash at the very end of a field has nothing to escape and is kept
                // literally.
                if (c == '\\' && i + 1 < field.Length)
                {
                    c = field[++i];
                    // Any other escaped character yields itself, so a doubled backslash becomes
                    // one.
                    c = c == 't' ? '\t' : c == 'r' ? '\r' : c == 'n' ? '\n' : c;
                }
                text.Append(c);
            }
            return text.ToString();
        }

        private static T Get<T>(Dictionary<int, T> elements, string id) where T : class
        {
            int key = I(id);
            // Id 0 means none; any other id missing from the dictionary throws
            // KeyNotFoundException and fails the read.
            return key == 0 ? null : elements[key];
        }

        private static string I(int? value)
        {
            // Null becomes "0", so an element whose real id were 0 would read back as none.
            return (value ?? 0).ToString(CultureInfo.InvariantCulture);
        }

        private static int I(string text)
        {
            return int.Parse(text, CultureInfo.InvariantCulture);
        }

        private static string D(double value)
        {
            // "R" round-trips the double exactly, and the invariant culture keeps '.' as the
            // separator whatever the user's locale.
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        private static double D(string text)
        {
            return double.Parse(text, CultureInfo.InvariantCulture);
        }

        private static string B(bool value)
        {
            return value ? "1" : "0";
        }

        private static bool B(string text)
        {
            // Any text other than "1", empty included, reads as false.
            return text == "1";
        }

        private static Gnerx.Tools.Geometry.GPoint P(string x, string y)
        {
            return Gnerx.Tools.Geometry.GPoint.FromValues(D(x), D(y));
        }
    }
}
