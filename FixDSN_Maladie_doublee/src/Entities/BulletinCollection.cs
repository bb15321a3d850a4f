/*
 * Collection of an employee's pay slips. AllocEntity creates each Bulletin with its owning Salarie
 * when AddDSNMonth finds no match.
 */
using FixDSN_Maladie_doublee.XSchema;

namespace FixDSN_Maladie_doublee.Entities
{
    public class BulletinCollection : ChildEntityCollection<Salarie, Bulletin, XSchema.XBulletin>
    {
        internal BulletinCollection()
        { }

        protected override Bulletin AllocEntity(Salarie s, XSchema.XBulletin xml)
        {
            return new Bulletin(s, xml);
        }
    }
}
