using System.Collections;
using System.Collections.Generic;
using PELSAVIA.Core.Data;

namespace PELSAVIA.Core
{
    /// <summary>
    /// The facts passed through, most recent (the current fact) first.
    /// </summary>
    public class FactHistory : IEnumerable<Fact>
    {
        private readonly List<Fact> m_facts = new List<Fact>();

        /// <summary>The most recent fact, null when empty.</summary>
        public Fact First => m_facts.Count > 0 ? m_facts[0] : null;
        public int Count => m_facts.Count;

        public void Push(Fact fact)
        {
            m_facts.Insert(0, fact);
        }

        /// <summary>Drops and returns the most recent fact; the oldest one is kept.</summary>
        public Fact PopFirst()
        {
            if (m_facts.Count < 2)
                return null;
            Fact fact = m_facts[0];
            m_facts.RemoveAt(0);
            return fact;
        }

        /// <summary>Drops every occurrence of the fact.</summary>
        public void Remove(Fact fact)
        {
            m_facts.RemoveAll(f => f == fact);
        }

        public void Clear()
        {
            m_facts.Clear();
        }

        public IEnumerator<Fact> GetEnumerator()
        {
            return m_facts.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
