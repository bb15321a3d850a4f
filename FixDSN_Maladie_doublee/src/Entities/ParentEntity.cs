/*
 * Adds nothing to Entity beyond a protected constructor that passes on the first XML.
 */
namespace FixDSN_Maladie_doublee.Entities
{
	public abstract class ParentEntity<XEntity> : Entity<XEntity>
	{
		protected ParentEntity(XEntity xml) : base(xml) { }
	}
}
