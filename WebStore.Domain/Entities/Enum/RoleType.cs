/*
 * Roles a user can hold; RoleAttribute checks users against these.
 */
namespace WebStore.Domain.Entities.Enum
{
    public enum RoleType
    {
        Administrator
    }
}
