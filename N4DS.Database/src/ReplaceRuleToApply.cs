using System;

namespace N4DS.Database
{
    /// <summary>
    /// Enum encapsulating what change must be done after replacing avalue (when applying change rules)
    /// </summary>
    public enum ReplaceRuleToApply
    {
        /// <summary>
        /// Nothing special needs to be done
        /// </summary>
        None,

        /// <summary>
        /// Put the new value in the res1 rubric, and ignore further change rules
        /// </summary>
        ReplaceCancel,

        /// <summary>
        /// Ignore further change rules
        /// </summary>
        Cancel
    }
}
