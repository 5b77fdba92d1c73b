/*
 * Raises events and invokes delegates only when the delegate is not null, so callers need no null
 * check of their own. The delegate arrives as a parameter, so the check and the call use the same
 * reference even if the source field changes in between.
 */
using System;

namespace A
{
    public static class EM
    {

        /// <summary>
        /// Forwards to the overload below with EventArgs.Empty.
        /// </summary>
        public static void C(this EventHandler handler, object sender)
        {
            C(handler, sender, EventArgs.Empty);
        }

        public static void C(this EventHandler handler, object sender, EventArgs args)
        {
            if (handler != null)
            {
                handler(sender, args);
            }
        }

        public static void C<TEventArgs>(this EventHandler<TEventArgs> handler, object sender, TEventArgs args)
            where TEventArgs : EventArgs
        {
            if (handler != null)
            {
                handler(sender, args);
            }
        }

        public static void C(this Action action)
        {
            if (action != null)
            {
                action();
            }
        }

        public static void C<T>(this Action<T> action, T arg)
        {
            if (action != null)
            {
                action(arg);
            }
        }

        public static void C<T1, T2>(this Action<T1, T2> action, T1 arg1, T2 arg2)
        {
            if (action != null)
            {
                action(arg1, arg2);
            }
        }
    }
}
