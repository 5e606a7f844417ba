/*
 * Kinds of message shown to the client: information or error.
 */
namespace WebStore.Web.App.Utility.Enum
{
    public enum ClientMessageType
    {
        Information,
        Error
    }
}
