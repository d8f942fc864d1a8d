using System.Collections.Generic;
using System.Linq;
using Gnerx.Tools.Collection.Graph;
using Gnerx.Tools.Geometry;

namespace PELSAVIA.Core.Data
{
    public partial class Model
    {
        /// <summary>Puts fact inside parent (null takes it out) and moves it to position; refused as the 2-argument form.</summary>
        public bool PlaceFact(Fact fact, Fact parent, GPoint position)
        {
            if (!PlaceFact(fact, parent))
                return false;
            fact.Position = position;
            return true;
        }

        /// <summary>Makes the action leave another fact of the model.</summary>
        public bool SetActionSource(Action action, Fact fact)
        {
            if (action == null || fact == null || !m_facts.Contains(fact))
                return false;
            action.SourceFact?.ActionList.Remove(action);
            action.SourceFact = fact;
            fact.ActionList.Add(action);
            return true;
        }

        /// <summary>Sets where the action leads; null leaves it without destination.</summary>
        public bool SetActionDestination(Action action, Fact fact)
        {
            if (action == null)
                return false;
            action.DestinationFact = fact;
            return true;
        }

        public bool SetConditioningFact(Condition condition, Fact fact)
        {
            if (condition == null)
                return false;
            condition.ConditioningFact = fact;
            return true;
        }

        public void SetActivatorActivatingFact(Activator activator, Fact fact)
        {
            if (activator != null)
                activator.ActivatingFact = fact;
        }

        public void SetActivatorActivatedFact(Activator activator, Fact fact)
        {
            if (activator != null)
                activator.ActivatedFact = fact;
        }

        /// <summary>Sets the media an area shows; null leaves the area empty.</summary>
        public bool SetFactMediaMedia(Fact_Media factMedia, Media media)
        {
            if (factMedia == null)
                return false;
            factMedia.Media = media;
            return true;
        }

        /// <summary>
        /// Removes an element and what hangs on it. A fact takes its actions (and their conditions),
        /// areas and activators; its children move to its parent; actions leading to it lose their
        /// destination and conditions on it their fact. A media leaves its areas empty; an area
        /// detaches its actions; an action takes its conditions. False when there is nothing to remove.
        /// </summary>
        public bool Delete(G2DGraphElement element)
        {
            switch (element)
            {
                case Fact fact:
                    if (!m_facts.Remove(fact))
                        return false;
                    foreach (Action action in fact.ActionList.ToArray())
                        Delete(action);
                    foreach (Fact_Media factMedia in fact.FactMediaList.ToArray())
                        Delete(factMedia);
                    foreach (Fact child in fact.Children.ToArray())
                        PlaceFact(child, fact.ParentFact);
                    PlaceFact(fact, null);
                    foreach (Action action in Actions)
                    {
                        if (action.DestinationFact == fact)
                            action.DestinationFact = null;
                        foreach (Condition condition in action.ConditionList.Where(c => c.ConditioningFact == fact))
                            condition.ConditioningFact = null;
                    }
                    m_activators.RemoveAll(a => a.ActivatingFact == fact || a.ActivatedFact == fact);
                    if (m_startFact == fact)
                        m_startFact = null;
                    return true;
                case Action action:
                    return action.SourceFact != null && action.SourceFact.ActionList.Remove(action);
                case Condition condition:
                    return condition.Action != null && condition.Action.ConditionList.Remove(condition);
                case Activator activator:
                    return m_activators.Remove(activator);
                case Media media:
                    if (!m_medias.Remove(media))
                        return false;
                    foreach (Fact_Media factMedia in m_facts.SelectMany(f => f.FactMediaList).Where(fm => fm.Media == media))
                        factMedia.Media = null;
                    return true;
                case Fact_Media factMedia:
                    if (factMedia.Fact == null || !factMedia.Fact.FactMediaList.Remove(factMedia))
                        return false;
                    foreach (Action action in Actions.Where(a => a.FactMedia == factMedia))
                        action.FactMedia = null;
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>Flips a fact's or activator's Visited, or what a condition requires (RequiredFactVisited, the condition's visited state in the graph).</summary>
        public void ToggleVisited(G2DGraphElement element)
        {
            if (element is Fact fact)
                fact.Visited = !fact.Visited;
            else if (element is Activator activator)
                activator.Visited = !activator.Visited;
            else if (element is Condition condition)
                condition.RequiredFactVisited = !condition.RequiredFactVisited;
        }

        public void ToggleVisited(IEnumerable<G2DGraphElement> elements)
        {
            foreach (G2DGraphElement element in elements ?? new G2DGraphElement[0])
                ToggleVisited(element);
        }

        /// <summary>Flips a fact's InitialyVisited, or what a condition requires ("shall be visited").</summary>
        public void ToggleInitialyVisited(G2DGraphElement element)
        {
            if (element is Fact fact)
                fact.InitialyVisited = !fact.InitialyVisited;
            else if (element is Condition condition)
                condition.RequiredFactVisited = !condition.RequiredFactVisited;
        }

        public void ToggleInitialyVisited(IEnumerable<G2DGraphElement> elements)
        {
            foreach (G2DGraphElement element in elements ?? new G2DGraphElement[0])
                ToggleInitialyVisited(element);
        }

        /// <summary>Switches the action's conditions between all (Test) and any (Or).</summary>
        public void ToggleActionType(Action action)
        {
            if (action != null)
                action.ConditionType = action.ConditionType == ConditionType.Test ? ConditionType.Or : ConditionType.Test;
        }
    }
}
