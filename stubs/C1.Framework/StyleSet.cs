// Stand-in for the C1.Framework element library: a named collection of styles.
using System.Collections.Generic;

namespace C1.Framework
{
    public class StyleSet
    {
        private readonly Dictionary<string, Style> styles = new Dictionary<string, Style>();

        public Style this[string name]
        {
            get
            {
                Style s;
                return name != null && styles.TryGetValue(name, out s) ? s : null;
            }
        }

        protected void Add(Style s)
        {
            s.Owner = this;
            s.Source = this;
            styles[s.Name] = s;
        }
    }
}
