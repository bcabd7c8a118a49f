/*
 * Wraps a delegate as a trigger action: Invoke passes the bindable object the trigger fired on to
 * that delegate. A null delegate is rejected at construction.
 */
namespace DRALEZO.FolderTree
{
    public class GenericTriggerAction<T> : TriggerAction<T> where T : BindableObject
    {
        private readonly Action<T> action;

        public GenericTriggerAction(Action<T> action) {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }
            this.action = action;
        }

        protected override void Invoke(T sender) {
            action(sender);
        }
    }
}
