/*
 * Wraps a delegate as a XAML trigger action, so a trigger runs that code on its BindableObject; a
 * null delegate does nothing.
 */
using System;

namespace DRALEZO.FolderTree
{
    public class GenericTriggerAction<T> : TriggerAction<T> where T : BindableObject
    {
        private readonly Action<T> action;

        public GenericTriggerAction(Action<T> action)
        {
            this.action = action;
        }

        protected override void Invoke(T sender)
        {
            action?.Invoke(sender);
        }
    }
}
