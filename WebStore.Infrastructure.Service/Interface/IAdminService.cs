/*
 * Contract for admins closing orders and editing or deleting products; a null id passed to
 * EditProduct means create a new product.
 */
using WebStore.Domain.Entities.Enum;

namespace WebStore.Infrastructure.Service.Interface
{
    public interface IAdminService
    {
        bool RealizeOrder(int orderId, int adminId);
        bool RejectOrder(int orderId, int adminId);

        bool EditProduct(int? id, string name, string description, decimal price, int categoryId, byte[] photo,
            out string errorMessage
        );
        bool DeleteProduct(int id);
    }
}
