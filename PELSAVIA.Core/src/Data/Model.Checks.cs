using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Gnerx.Tools.Collection.Graph;

namespace PELSAVIA.Core.Data
{
    public partial class Model
    {
        private static readonly Regex s_rtfControl = new Regex(@"\G(?:([a-zA-Z]+)(-?\d+)? ?|'([0-9a-fA-F]{2})|(.))", RegexOptions.Singleline);
        private static readonly string[] s_rtfHiddenGroups = { "fonttbl", "colortbl", "stylesheet", "info", "pict", "header", "footer", "*" };

        /// <summary>A fact holding other facts.</summary>
        public bool IsGroup(Fact fact)
        {
            return fact != null && fact.Children.Count > 0;
        }

        public bool IsStateManager(Fact fact)
        {
            return IsGroup(fact) && fact.StateManagement;
        }

        /// <summary>A group only holding facts: not the start and no action leads to it (the generators skip it).</summary>
        public bool IsUnusedGroup(Fact fact)
        {
            return IsGroup(fact) && fact != m_startFact && !Actions.Any(a => a.DestinationFact == fact);
        }

        public bool IsLabelEmpty(Fact fact)
        {
            return fact != null && string.IsNullOrWhiteSpace(fact.Label);
        }

        /// <summary>The fact's own text shows nothing.</summary>
        public bool IsTextEmpty(Fact fact)
        {
            return fact != null && string.IsNullOrWhiteSpace(PlainText(fact.DirectRtfText));
        }

        public bool IsTextEmpty(Action action)
        {
            return action != null && string.IsNullOrWhiteSpace(action.Description);
        }

        public bool HasComment(Fact fact)
        {
            return fact != null && !string.IsNullOrWhiteSpace(fact.Comment);
        }

        public bool HasDestination(Action action)
        {
            return action?.DestinationFact != null;
        }

        public bool HasConditions(Action action)
        {
            return action != null && action.ConditionList.Count > 0;
        }

        public bool HasOneCondition(Action action)
        {
            return action != null && action.ConditionList.Count == 1;
        }

        public bool HasConditioningFact(Condition condition)
        {
            return condition?.ConditioningFact != null;
        }

        /// <summary>No chain of actions leads to the fact from the start fact; never true without a start fact or for an unused group.</summary>
        public bool IsUnreachable(Fact fact)
        {
            return fact != null && m_startFact != null && !IsUnusedGroup(fact) && !GetReachableFacts().Contains(fact);
        }

        /// <summary>A possible end: none of the fact's own or inherited actions leads anywhere (unused groups excepted).</summary>
        public bool IsImpasse(Fact fact)
        {
            return fact != null && !IsUnusedGroup(fact) && !fact.InheritedDestinationActions.Any(a => a.DestinationFact != null);
        }

        /// <summary>
        /// True when the condition can never hold: its fact is required visited but is neither
        /// initialy visited, reachable nor activated from such a fact; or it is required unvisited
        /// but is initialy visited, the start fact, or the (non-group) fact the action leaves.
        /// </summary>
        public bool IsNeverSatisfiedCondition(Condition condition)
        {
            Fact fact = condition?.ConditioningFact;
            if (fact == null)
                return false;
            if (!condition.RequiredFactVisited)
                return fact.InitialyVisited || fact == m_startFact || (fact == condition.SourceFact && !IsGroup(fact));
            if (m_startFact == null)
                return false;
            HashSet<Fact> visitable = GetReachableFacts();
            visitable.UnionWith(m_facts.Where(f => f.InitialyVisited));
            for (bool added = true; added;)
            {
                added = false;
                foreach (Activator activator in m_activators.Where(a => a.ActivatedFact != null && visitable.Contains(a.ActivatingFact)))
                    added |= visitable.Add(activator.ActivatedFact);
            }
            return !visitable.Contains(fact);
        }

        /// <summary>The facts a player can go to from the start fact.</summary>
        private HashSet<Fact> GetReachableFacts()
        {
            var reached = new HashSet<Fact>();
            var pending = new Queue<Fact>();
            if (m_startFact != null && reached.Add(m_startFact))
                pending.Enqueue(m_startFact);
            while (pending.Count > 0)
            {
                foreach (Action action in pending.Dequeue().InheritedDestinationActions)
                {
                    if (action.DestinationFact != null && reached.Add(action.DestinationFact))
                        pending.Enqueue(action.DestinationFact);
                }
            }
            return reached;
        }

        /// <summary>
        /// A node's label with its groups: "group/fact"; an action adds its description to its
        /// fact's, a condition is GetFullLabelOfCondition, an activator "activating -&gt; activated".
        /// </summary>
        public string GetFullLabel(G2DGraphNode node, string separator)
        {
            switch (node)
            {
                case Fact fact:
                    return fact.ParentFact == null ? fact.Label : GetFullLabel(fact.ParentFact, separator) + separator + fact.Label;
                case Action action:
                    return GetFullLabel(action.SourceFact, separator) + separator + action.Description;
                case Condition condition:
                    return GetFullLabelOfCondition(condition, separator);
                case Activator activator:
                    return GetFullLabel(activator.ActivatingFact, separator) + " -> " + GetFullLabel(activator.ActivatedFact, separator);
                default:
                    return string.Empty;
            }
        }

        /// <summary>"&lt;group/fact&gt;", with "!" before when the fact must not have been visited.</summary>
        public string GetFullLabelOfCondition(Condition condition, string separator)
        {
            if (condition == null)
                return string.Empty;
            return (condition.RequiredFactVisited ? string.Empty : "!") + "<" + GetFullLabel(condition.ConditioningFact, separator) + ">";
        }

        /// <summary>The first fact whose label, text or comment, or action whose description contains the lower case text; null for none.</summary>
        public G2DGraphNode Search(string lowerCaseText)
        {
            if (string.IsNullOrEmpty(lowerCaseText))
                return null;
            Func<string, bool> matches = text => text != null && text.ToLowerInvariant().Contains(lowerCaseText);
            return m_facts.FirstOrDefault(f => matches(f.Label))
                ?? (G2DGraphNode)m_facts.FirstOrDefault(f => matches(PlainText(f.DirectRtfText)) || matches(f.Comment))
                ?? Actions.FirstOrDefault(a => matches(a.Description));
        }

        /// <summary>The labels of the facts with an area showing the media.</summary>
        public string[] GetContainingFactLabels(Media media)
        {
            return m_facts.Where(f => media != null && f.FactMediaList.Any(fm => fm.Media == media)).Select(f => f.Label).ToArray();
        }

        /// <summary>The native name of the game's language ("français"), the culture name when unknown.</summary>
        public string GetLanguageName()
        {
            try
            {
                return CultureInfo.GetCultureInfo(GetLanguage()).NativeName;
            }
            catch (ArgumentException)
            {
                return GetLanguage();
            }
        }

        /// <summary>The text of RTF without control words and hidden groups (fonts, colours…); other text as is.</summary>
        internal static string PlainText(string rtf)
        {
            if (rtf == null || !rtf.StartsWith("{\\rtf"))
                return rtf ?? string.Empty;
            var text = new StringBuilder();
            var hidden = new Stack<bool>();
            bool hiding = false, groupStart = false;
            for (int i = 0; i < rtf.Length; i++)
            {
                char c = rtf[i];
                if (c == '{' || c == '}')
                {
                    if (c == '{')
                        hidden.Push(hiding);
                    else
                        hiding = hidden.Count > 0 && hidden.Pop();
                    groupStart = c == '{';
                    continue;
                }
                if (c == '\\')
                {
                    Match control = s_rtfControl.Match(rtf, i + 1);
                    i += control.Length;
                    string word = control.Groups[1].Success ? control.Groups[1].Value : control.Groups[4].Value;
                    if (groupStart && s_rtfHiddenGroups.Contains(word))
                        hiding = true;
                    groupStart = false;
                    if (hiding)
                        continue;
                    if (word == "par" || word == "line")
                        text.Append('\n');
                    else if (word == "tab")
                        text.Append('\t');
                    else if (control.Groups[3].Success)
                        text.Append((char)Convert.ToInt32(control.Groups[3].Value, 16));
                    else if (word == "u" && control.Groups[2].Success)
                    {
                        text.Append((char)(int.Parse(control.Groups[2].Value, CultureInfo.InvariantCulture) & 0xFFFF));
                        if (i + 1 < rtf.Length && "\\{}".IndexOf(rtf[i + 1]) < 0)
                            i++;
                    }
                    else if (word == "\\" || word == "{" || word == "}")
                        text.Append(word);
                    continue;
                }
                groupStart = false;
                if (!hiding && c != '\r' && c != '\n')
                    text.Append(c);
            }
            return text.ToString();
        }
    }
}
