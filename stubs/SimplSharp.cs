// Stand-in for the SIMPL# part of the control processor's SIMPL+ runtime (no registry serves it):
// only the types and members that the two user modules use, over System.Threading.
using System.Net;
using System.Threading;
using Crestron.Logos.SplusObjects;

namespace Crestron.SimplSharp
{
    public class CCriticalSection
    {
    }

    /// <summary>An auto-reset event.</summary>
    public class CEvent
    {
        readonly EventWaitHandle handle = new EventWaitHandle(false, EventResetMode.AutoReset);

        public void Close() { handle.Dispose(); }
        public bool Reset() { return handle.Reset(); }
        public bool Set() { return handle.Set(); }
        public bool Wait(int timeOutInMs) { return handle.WaitOne(timeOutInMs); }
    }

    public class CMutex
    {
        readonly Mutex mutex = new Mutex();

        public void Close() { mutex.Dispose(); }
        public void ReleaseMutex() { mutex.ReleaseMutex(); }
        public bool WaitForMutex() { return mutex.WaitOne(); }
    }

    public delegate string ResolveHostNameHandler(string hostName);

    public static class InitialParametersClass
    {
        public static ResolveHostNameHandler ResolveHostName;
    }

    public class SocketInfo
    {
        public SocketInfo(int socketCount, SplusObject owner) { }

        /// <summary>Gives the first address that the host name resolves to.</summary>
        public string ResolveHostName(string hostName)
        {
            return Dns.GetHostAddresses(hostName)[0].ToString();
        }
    }
}
