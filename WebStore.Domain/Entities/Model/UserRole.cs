/*
 * A link row joining one User to one Role; a user has one per role.
 */
namespace WebStore.Domain.Entities.Model
{
    public class UserRole
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public virtual User User { get; set; }
        public int RoleId { get; set; }
        public virtual Role Role { get; set; }
    }
}
