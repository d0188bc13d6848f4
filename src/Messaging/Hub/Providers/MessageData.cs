namespace Messaging.Hub.Providers
{
    /// <summary>
    /// One message: a command and its body.
    /// </summary>
    public class MessageData<TMessage, TCommand>
    {
        public TCommand Command { get; set; }

        public TMessage Message { get; set; }
    }
}
