/*
 * Factory contract that returns a new instance, typed only as object.
 */
namespace Rendazo.ApplicationModel.ObjectFactory
{
    public interface IObjectFactory
    {
        object CreateNewInstance();
    }
}
