/*
 * Generic change callback taking PropertyChangeEventArgs<T>; IAction.EnabledChanged uses it with
 * bool.
 */
namespace Fenvero.RoSyVision.Core.Runtime {
    public delegate void PropertyChanged<T>(PropertyChangeEventArgs<T> eventArgs);
}
