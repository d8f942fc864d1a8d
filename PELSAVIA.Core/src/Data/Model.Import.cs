using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Gnerx.Tools.Collection.Graph;
using Gnerx.Tools.Geometry;

namespace PELSAVIA.Core.Data
{
    public partial class Model
    {
        /// <summary>The first fact with the label, or null.</summary>
        public Fact GetFactByLabel(string label)
        {
            return label == null ? null : m_facts.FirstOrDefault(f => f.Label == label);
        }

        /// <summary>The first fact labelled with the number, alone or before '_' ("12" or "12_cave"), or null.</summary>
        private Fact GetFactByNumber(int number)
        {
            string label = number.ToString(CultureInfo.InvariantCulture);
            return m_facts.FirstOrDefault(f => f.Label == label || f.Label.StartsWith(label + "_"));
        }

        public void SetFactLabel(Fact fact, string label)
        {
            if (fact != null)
                fact.Label = label ?? string.Empty;
        }

        /// <summary>Sets the text of the fact with the label, created when missing; null without a game or label.</summary>
        public Fact SetFact(string label, string description)
        {
            if (string.IsNullOrEmpty(label))
                return null;
            Fact fact = GetFactByLabel(label) ?? CreateFact();
            if (fact != null)
            {
                fact.Label = label;
                fact.DirectRtfText = description ?? string.Empty;
            }
            return fact;
        }

        /// <summary>As SetFact(label, description); a new fact is put at x, y, an existing one too when move is true.</summary>
        public Fact SetFact(string label, string description, bool move, double x, double y)
        {
            bool exists = GetFactByLabel(label) != null;
            Fact fact = SetFact(label, description);
            if (fact != null && (move || !exists))
                fact.Position = GPoint.FromValues(x, y);
            return fact;
        }

        /// <summary>Sets the text of the fact numbered so (see GetFactByNumber); a new one is labelled with the number and placed in rows of ten by it.</summary>
        public Fact SetFact(int number, string description)
        {
            Fact fact = GetFactByNumber(number);
            if (fact != null)
            {
                fact.DirectRtfText = description ?? string.Empty;
                return fact;
            }
            return SetFact(number.ToString(CultureInfo.InvariantCulture), description, true, number % 10 * 150, number / 10 * 150);
        }

        public Action SetAction(string source, string destination, string text, string condition)
        {
            return SetAction(GetFactByLabel(source), GetFactByLabel(destination), text, condition);
        }

        public Action SetAction(int source, int destination, string text, string condition)
        {
            return SetAction(GetFactByNumber(source), GetFactByNumber(destination), text, condition);
        }

        public Action SetAction(int source, string destination, string text, string condition)
        {
            return SetAction(GetFactByNumber(source), GetFactByLabel(destination), text, condition);
        }

        public Action SetAction(string source, int destination, string text, string condition)
        {
            return SetAction(GetFactByLabel(source), GetFactByNumber(destination), text, condition);
        }

        /// <summary>
        /// Sets the description of the action from source to destination, created when missing;
        /// null when a fact is missing. A condition "label=True,other=False" (facts by label)
        /// replaces the action's conditions; any other non-blank text, trimmed, is its printed prefix.
        /// </summary>
        private Action SetAction(Fact source, Fact destination, string text, string condition)
        {
            if (source == null || destination == null)
                return null;
            Action action = source.ActionList.FirstOrDefault(a => a.DestinationFact == destination) ?? CreateAction(source, destination);
            action.Description = text ?? string.Empty;
            if (string.IsNullOrWhiteSpace(condition))
                return action;
            var conditions = new List<KeyValuePair<Fact, bool>>();
            foreach (string item in condition.Split(','))
            {
                string[] parts = item.Split('=');
                Fact fact = parts.Length == 2 ? GetFactByLabel(parts[0].Trim()) : null;
                if (fact == null || !bool.TryParse(parts[1].Trim(), out bool visited))
                {
                    action.PrintedPrefix = condition.Trim();
                    return action;
                }
                conditions.Add(new KeyValuePair<Fact, bool>(fact, visited));
            }
            action.ConditionList.Clear();
            foreach (KeyValuePair<Fact, bool> pair in conditions)
                AddCondition(action, pair.Key, pair.Value);
            return action;
        }

        /// <summary>Makes the fact with the label the start fact; false when there is none.</summary>
        public bool SetStartFact(string label)
        {
            return SetStartFactIfAny(GetFactByLabel(label));
        }

        /// <summary>Makes the fact numbered so (see GetFactByNumber) the start fact; false when there is none.</summary>
        public bool SetStartFact(int number)
        {
            return SetStartFactIfAny(GetFactByNumber(number));
        }

        private bool SetStartFactIfAny(Fact fact)
        {
            if (fact == null)
                return false;
            SetStartFact(fact);
            return true;
        }

        public void SetActionPrefix(Action action, string prefix)
        {
            if (action != null)
                action.PrintedPrefix = prefix;
        }

        public void SetPosition(G2DGraphNode node, double x, double y)
        {
            if (node != null)
                node.Position = GPoint.FromValues(x, y);
        }
    }
}
