/*
 * Remunerations of one pay slip, each created with its Bulletin through AddDSNMonth.
 */
using FixDSN_Maladie_doublee.XSchema;

namespace FixDSN_Maladie_doublee.Entities
{
    public class RemunerationCollection : ChildEntityCollection<Bulletin, Remuneration, XSchema.XRemuneration>
    {
        internal RemunerationCollection()
        { }

        public bool TryGetValue(string code, out Remuneration remuneration)
        {
            // Returns the first remuneration whose Type equals the code exactly, with case
            // counting. When none does, remuneration is null and the result is false.
            foreach (var r in this)
            {
                if (r.Type == code)
                {
                    remuneration = r;
                    return true;
                }
            }
            remuneration = null;
            return false;
        }

        protected override Remuneration AllocEntity(Bulletin s, XSchema.XRemuneration xml)
        {
            return new Remuneration(s, xml);
        }
    }
}
