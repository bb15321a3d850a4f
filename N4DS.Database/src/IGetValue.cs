/*
 * Generic one-method lookup that returns a T for a given U.
 */
namespace N4DS.Database
{
    public interface IGetValue<T, U>
    {
        T Get(U u);
    }
}
