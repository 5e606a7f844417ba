/*
 * A role row; users reach their roles through UserRole link rows.
 */
using WebStore.Domain.Entities.Enum;

namespace WebStore.Domain.Entities.Model
{
    public class Role
    {
        public int Id { get; set; }
        public RoleType RoleType { get; set; }
    }
}
