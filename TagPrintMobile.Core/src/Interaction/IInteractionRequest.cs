/*
 * Lets a view subscribe to requests that a view model raises for user interaction.
 */
using System;

namespace TagPrintMobile.Core.Interaction
{
    public interface IInteractionRequest
    {
        event EventHandler<InteractionRequestedEventArgs> Raised;
    }
}
