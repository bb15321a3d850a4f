/*
 * Wraps a SousGroupe to give it a readable location label and a sort order. ToString climbs the
 * Parent chain and collects the display strings of ancestors whose Structure is a virtual group or
 * flagged as a location. CompareTo hands ordering to the wrapped SousGroupe.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using N4DS.Database;

namespace N4DS.Database
{
    public class Location:IComparable
    {
        public Location(SousGroupe grp)
        {
            _ssgrp =grp;
        }

        private SousGroupe _ssgrp;

        public SousGroupe SousGroupe
        {
            get { return _ssgrp; }
        }

        public override string ToString()
        {
             IList<string> locs = new List<string>();

             // The walk starts at this group itself and ends past the root, so the innermost
             // qualifying label comes first.
             for (SousGroupe sg = this.SousGroupe; sg != null; sg = sg.Parent)
             {
                 if (sg.Structure.VirtualGroup != null || sg.Structure.Location)
                 {
                     string val = sg.DisplayString;
                     if (!String.IsNullOrEmpty(val))
                         locs.Add(val);
                 }
             }

             // If no group qualifies, fall back to this group's own display string.
             if (locs.Count == 0)
                 return this.SousGroupe.DisplayString;

             if (locs.Count == 1)
                return locs[0];

            // The innermost label leads and the outer ones go in brackets, e.g. ["A","B","C"]
            // gives "A (B / C)".
            string valueLoc = locs[0];
            locs.RemoveAt(0);

            string[] locations = new string[locs.Count];
            locs.CopyTo(locations, 0);

            return string.Format("{0} ({1})", valueLoc, String.Join(" / ", locations));
        }

        #region IComparable Members

        public int CompareTo(object obj)
        {
            // obj must be a non-null Location, otherwise the cast or member access throws.
            return SousGroupe.CompareTo(((Location)obj).SousGroupe);
        }

        #endregion
    }
}
