/*
 * Delegate signatures for getting a value, setting a value and creating an instance, all typed as
 * object.
 */
namespace DynamicCompilationSpike
{
    public delegate object GetHandler(object source);

    public delegate object InstantiateObjectHandler();

    public delegate void SetHandler(object source, object value);
}
