/*
 * Gets and sets a member's value on a target object, both untyped as object.
 */
namespace FastDynamicMemberAccessor
{
    public interface IMemberAccessor
    {
        object Get(object target);

        void Set(object target, object value);
    }
}
