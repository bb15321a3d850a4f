/*
 * Collection of child entities that merges XML from successive DSN months. Each XML either joins
 * the first entity matching its parent and key, or becomes a new entity through AllocEntity.
 */
using FixDSN_Maladie_doublee.XSchema;
using System;

namespace FixDSN_Maladie_doublee.Entities
{
    public abstract class ChildEntityCollection<P, E, X> : EntityCollection<E, X> where P : class, IEquatable<P> where E : ChildEntity<P, X>
    {
        protected abstract E AllocEntity(P parent, X xml);

        internal ChildEntityCollection()
        { }

        public E AddDSNMonth(P parent, X xml)
        {
            // This is a linear scan, so loading n XML items costs up to n squared comparisons.
            foreach (var entity in this)
            {
                if (entity.IsMatching(parent, xml))
                {
                    entity.AddDSNMonth(xml);
                    return entity;
                }
            }

            var newEntity = AllocEntity(parent, xml);
            AddEntity(newEntity);
            return newEntity;
        }

        public void AddDSNMonth(P parent, X[] xmls)
        {
            foreach (var xml in xmls)
                AddDSNMonth(parent, xml);
        }

        protected override E AddDSNMonth(X xml)
        {
            // The parentless overloads throw, so every addition has to go through the parent-aware
            // path.
            throw new NotSupportedException("Mauvaise version de AddDSNMonth appelée");
        }

        protected override E AllocEntity(X xml)
        {
            throw new NotSupportedException("Mauvaise version de AllocEntity appelée");
        }
    }
}
