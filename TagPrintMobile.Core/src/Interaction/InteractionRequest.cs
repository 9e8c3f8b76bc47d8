/*
 * Lets a view model ask the view for an interaction: Raise hands the notification and a callback
 * bound to it to the Raised handlers, which call Callback when done; with no handlers the callback
 * never runs.
 */
using System;

namespace TagPrintMobile.Core.Interaction
{
    public class InteractionRequest<T> : IInteractionRequest where T : Notification
    {
        public InteractionRequest()
        {
        }

        public event EventHandler<InteractionRequestedEventArgs> Raised;

        public void Raise(T context, Action<T> callback) 
        {
            // Copying the event to a local keeps the null check and the call on the same handler
            // list.
            EventHandler<InteractionRequestedEventArgs> raised = this.Raised;
            if (raised == null)
            {
                return;
            }
            raised(this, new InteractionRequestedEventArgs(context, () => callback(context)));
        }
    }
}
