/*
 * Declares a dependency container: map TFrom to a derived TTo under an optional id, then resolve
 * or query it.
 */
namespace Gardaro.Framework.DI
{
    public interface IContainer
    {
        void Register<TFrom, TTo>(string id = null) where TTo : TFrom;

        T Resolve<T>(string id = null);

        bool IsRegistered<T>(string id = null);
    }
}
