/*
 * Contract for storing, looking up and clearing messages keyed by object ids.
 */
namespace Messaging.Hub.Contracts
{
    public interface IMessageHub
    {
        void AddToHub(object messageId, object message);
        object GetFromHub(object messageId);
        void ClearHub();
    }
}
