using System;
using System.Collections.Generic;

namespace Misc.Core.Signals
{
    /// <summary>
    /// Dispatch() with no arguments passes an empty array, not null.
    /// </summary>
    public delegate void SignalHandler(params object[] parameters);

    /// <summary>A list of handlers raised together; a handler may disconnect itself while being raised.</summary>
    public class Signal
    {
        readonly List<SignalHandler> _handlers = new List<SignalHandler>();

        public void Connect(SignalHandler handler)
        {
            // Delegates compare by target and method, so the same method on the same object is
            // never added twice.
            if (!_handlers.Contains(handler))
                _handlers.Add(handler);
        }

        public void Disconnect(SignalHandler handler)
        {
            // Removing a handler that is not connected does nothing.
            _handlers.Remove(handler);
        }

        public void Dispatch(params object[] parameters)
        {
            // Iterates a copy, so handlers may connect or disconnect during dispatch. The change
            // applies from the next Dispatch, and a handler removed now still runs in this pass.
            foreach (SignalHandler handler in _handlers.ToArray())
                handler(parameters);
        }
    }

    /// <summary>The typed form: handlers of shape void(T).</summary>
    public class Signal<T>
    {
        readonly List<Action<T>> _handlers = new List<Action<T>>();

        public void Connect(Action<T> handler)
        {
            if (!_handlers.Contains(handler))
                _handlers.Add(handler);
        }

        public void Disconnect(Action<T> handler)
        {
            _handlers.Remove(handler);
        }

        public void Dispatch(T arg)
        {
            // Same copy rule as the untyped Signal.
            foreach (Action<T> handler in _handlers.ToArray())
                handler(arg);
        }
    }
}

// Namespaces of the Misc framework that are imported but not used.
namespace Misc.Core { public class QTimer<T> { } }
namespace Misc.Core.Utils { }
namespace Misc.Core.View { }
namespace Misc.Core.Generics.Instance { }
namespace Misc.Networking.Rpc.Multiplicators { }
namespace GameEvents { }
namespace GlobalDefine { }
