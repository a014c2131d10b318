using System.Collections.Generic;
using Misc.Core.Signals;
using UnityEngine;

namespace Misc.Networking.Rpc
{
    /// <summary>Called with the AsyncToken of a finished request.</summary>
    public delegate void ResultHandler(object result);

    /// <summary>One request of an HttpConnector: its progress, then its response.</summary>
    public class AsyncToken
    {
        /// <summary>
        /// Set only inside this assembly; Send always sets it before the token is returned.
        /// </summary>
        public WWW Response { get; internal set; }
        internal ResultHandler Handler;
        internal float StartTime;

        public float Progress
        {
            // Reads the live WWW, so it stays valid after the token has finished or been cancelled
            // only as long as the WWW has not been disposed.
            get { return Response.progress; }
        }
    }

    /// <summary>
    /// HTTP downloads checked once a frame: a finished one goes to its handler, a failed one to FaultHandler,
    /// one that takes longer than Timeout seconds raises OnTimeout (which may Cancel it).
    /// </summary>
    public class HttpConnector
    {
        /// <summary>
        /// Seconds of real time, measured with realtimeSinceStartup, so a changed Time.timeScale
        /// does not stretch it.
        /// </summary>
        public const float Timeout = 10f;

        /// <summary>
        /// Every handler gets the AsyncToken itself as its result, hence the cast.
        /// </summary>
        public static readonly ResultHandler DefaultFaultHandler = delegate (object result) {
            Debug.LogError("HTTP " + (result as AsyncToken).Response.url + ": " + (result as AsyncToken).Response.error);
        };

        public readonly Signal OnTimeout = new Signal();
        public ResultHandler FaultHandler = DefaultFaultHandler;

        readonly List<AsyncToken> _tokens = new List<AsyncToken>();

        public AsyncToken Send(string url, ResultHandler handler)
        {
            // StartTime uses the same clock as the timeout check in CheckTokens.
            AsyncToken token = new AsyncToken { Response = new WWW(url), Handler = handler, StartTime = Time.realtimeSinceStartup };
            _tokens.Add(token);
            // Polling starts with every send; CheckTokens disconnects it once no token is left.
            MySystemManager.Instance.UpdateSignal.Connect(CheckTokens);
            return token;
        }

        void CheckTokens(params object[] parameters)
        {
            // Works on a copy because Remove, Cancel and the handlers, which may Send again, all
            // change _tokens inside the loop.
            foreach (AsyncToken token in _tokens.ToArray())
            {
                if (token.Response.isDone)
                {
                    // Removed before its handler runs, so a Cancel from inside the handler finds
                    // nothing to dispose.
                    _tokens.Remove(token);
                    if (token.Response.error == null)
                        token.Handler(token);
                    else
                        FaultHandler(token);
                }
                else if (Time.realtimeSinceStartup - token.StartTime > Timeout)
                {
                    // Listeners get the token while its WWW is still alive; if one of them already
                    // cancelled it, the Cancel below does nothing.
                    OnTimeout.Dispatch(token);
                    Cancel(token);
                }
            }
            // Stops polling once the list is empty; a handler's new Send above keeps it running.
            if (_tokens.Count == 0)
                MySystemManager.Instance.UpdateSignal.Disconnect(CheckTokens);
        }

        public void Cancel(AsyncToken token)
        {
            // Only still-pending tokens are disposed; null or finished tokens are ignored, so
            // their WWW stays with whoever holds them.
            if (token != null && _tokens.Remove(token))
                token.Response.Dispose();
        }

        /// <summary>Cancels every pending request; the connector stays usable.</summary>
        public void Dispose()
        {
            // Copies first because Cancel removes from _tokens.
            foreach (AsyncToken token in _tokens.ToArray())
                Cancel(token);
        }
    }

    /// <summary>Downloads bundles through its Connector and keeps the loaded ones by url.</summary>
    public class BundleLoaderBase
    {
        /// <summary>
        /// Only successful loads are kept, since failures go to the connector's FaultHandler;
        /// loading the same url again replaces the entry.
        /// </summary>
        readonly Dictionary<string, AsyncToken> _loaded = new Dictionary<string, AsyncToken>();

        public HttpConnector Connector { get; set; }

        public AsyncToken Load(string url, ResultHandler handler)
        {
            // The token is recorded before the caller's handler runs, so HasLoaded and Get already
            // work inside that handler.
            return Connector.Send(url, delegate (object result) {
                _loaded[url] = result as AsyncToken;
                handler(result);
            });
        }

        public bool HasLoaded(string url)
        {
            return _loaded.ContainsKey(url);
        }

        public AssetBundle Get(string url)
        {
            // Throws KeyNotFoundException for a url that has not finished loading.
            return _loaded[url].Response.assetBundle;
        }

        public void UnloadAll(bool unloadAllLoadedObjects)
        {
            // Every kept bundle is unloaded before the map is cleared, so Get fails afterwards
            // until the url is loaded again.
            foreach (AsyncToken token in _loaded.Values)
                token.Response.assetBundle.Unload(unloadAllLoadedObjects);
            _loaded.Clear();
        }
    }
}

/// <summary>The shared connectors: NetworkConnector for the gateway, NativeConnector for resource bundles.</summary>
public class MyHttpConnector : mySingleton<MyHttpConnector>
{
    /// <summary>
    /// Two separate connectors keep separate pending lists, so cancelling or disposing one leaves
    /// the other's requests running.
    /// </summary>
    public Misc.Networking.Rpc.HttpConnector NetworkConnector = new Misc.Networking.Rpc.HttpConnector();
    public Misc.Networking.Rpc.HttpConnector NativeConnector = new Misc.Networking.Rpc.HttpConnector();
}
