/*
 * Base class for entities owned by a parent: it adds a read-only Parent and a matching check that
 * needs the same parent as well as the subclass's key.
 */
using FixDSN_Maladie_doublee.XSchema;
using System;

namespace FixDSN_Maladie_doublee.Entities
{
    public abstract class ChildEntity<P, X> : ParentEntity<X> where P : class, IEquatable<P>
    {
        public P Parent { get; }

        public ChildEntity(P parent, X xml)
            : base(xml)
        {
            Parent = parent;
        }

        public void AddDSNMonth(P parent, X xml)
        {
            AddDSNMonth(xml);
        }

        public bool IsMatching(P parent, X ChildEntity)
        {
            return parent.Equals(Parent) && IsMatching(ChildEntity);
        }
    }
}
