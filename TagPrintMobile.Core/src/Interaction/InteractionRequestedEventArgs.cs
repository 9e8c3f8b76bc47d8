/*
 * Carries one interaction to a view handler: the notification, exposed only as object, and a
 * parameterless callback the handler calls to finish it.
 */
using System;

namespace TagPrintMobile.Core.Interaction
{
    public class InteractionRequestedEventArgs : EventArgs
    {
        public InteractionRequestedEventArgs(Notification context, Action callback)            
        {            
            this.Context = context;            
            this.Callback = callback;         
        }            

        public object Context { get; private set; }            

        public Action Callback { get; private set; } 
    }
}
