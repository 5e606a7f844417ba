/*
 * Plain mutable data holder pairing a message text with its ClientMessageType.
 */
using WebStore.Web.App.Utility.Enum;

namespace WebStore.Web.App.Utility.Other
{
    public class ClientMessage
    {
        public ClientMessageType ClientMessageType { get; set; }

        public string Message { get; set; }
    }
}
