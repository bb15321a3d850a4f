namespace N4DS.Norme {
    using System;
    using System.Collections.Generic;

    /// <summary>A norme element that applies only where its filter ("KEY=VAL;KEY2=VAL2") matches the context.</summary>
    public interface IContextPattern {
        string Filter { get; }
    }

    /// <summary>Something (a declaration group) that can tell the context it stands in.</summary>
    public interface IContextProvider {
        Context GetContext(FilterInsideStrategy strategy);
    }

    /// <summary>The values of the context-defining rubriques, by their DefineContext key.</summary>
    public class Context {
        private readonly Dictionary<string, string> keys = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);

        public void SetKey(string key, string value) {
            keys[key] = value;
        }

        public string GetValue(string key) {
            string value;
            return keys.TryGetValue(key, out value) ? value : null;
        }

        /// <summary>Adds the keys of <paramref name="other"/> that this context does not hold yet.</summary>
        public void CompleteWith(Context other) {
            if (other == null)
                return;
            foreach (var pair in other.keys)
                if (!keys.ContainsKey(pair.Key))
                    keys.Add(pair.Key, pair.Value);
        }

        /// <summary>
        /// The pattern whose keys all match this context, the one with the most keys first; a pattern
        /// with an empty filter is the fallback. Null when none applies.
        /// </summary>
        public IContextPattern GetClosestPattern(IEnumerable<IContextPattern> patterns) {
            if (patterns == null)
                return null;
            IContextPattern best = null;
            int bestCount = -1;
            foreach (var pattern in patterns) {
                var filter = new ContextPattern(pattern).Keys;
                bool match = true;
                foreach (var key in filter)
                    if (!string.Equals(GetValue(key.Key), key.Value, StringComparison.InvariantCultureIgnoreCase)) {
                        match = false;
                        break;
                    }
                if (match && filter.Count > bestCount) {
                    best = pattern;
                    bestCount = filter.Count;
                }
            }
            return best;
        }
    }
}
