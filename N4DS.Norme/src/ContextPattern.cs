/*
 * Turns a context filter such as "A=1;B=2" into a key/value map whose keys are compared without
 * regard to case.
 */
using System;

namespace N4DS.Norme
{
	public class ContextPattern {
		/// <summary>
		/// Default constructor.
		/// </summary>
		/// <param name="pattern"></param>
		public ContextPattern(IContextPattern pattern)  {
			this.Keys = new System.Collections.Generic.Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
			// A null or empty filter leaves Keys empty.
			if (!string.IsNullOrEmpty(pattern.Filter)) {
				string[] tabs = pattern.Filter.Split(';');
				foreach (string element in tabs) {
					string[] element_vs_val = element.Split('=');
					// Each part needs exactly one '=' and a key not seen before, so "A", "A=1=2"
					// or "A=1;a=2" throw.
					if ((element_vs_val.Length == 2) && (!this.Keys.ContainsKey(element_vs_val[0]))) {
						this.Keys.Add(element_vs_val[0], element_vs_val[1]);
					} else throw new NotSupportedException(string.Format("Le filtre {0} est mal formé !", pattern.Filter));
				}
			}
		}

		
		/// <summary>
		/// Collection of valid keys (clé=valeur).
		/// </summary>
		public System.Collections.Generic.IDictionary<string, string> Keys { get; private set; }
	}
}
