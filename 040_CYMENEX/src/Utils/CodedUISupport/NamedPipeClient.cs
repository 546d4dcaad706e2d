using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Serialization.Formatters;
using System.Security.Claims;
using System.Security.Principal;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Security;

namespace CYMENEX.Utils.CodedUISupport
{
    /// <summary>
    /// Client side of Coded UI test IPC Communication implementation and
    /// encapulated and related handler control class
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class NamedPipeClient
    {
        /// <summary>
        /// Constant string which used as part of external representation of this channel
        /// </summary>
        public const string PipeName = "CYMENEXCodedUISupportPipe";

        /// <summary>
        /// Constant string which used as part of external representation of this channel
        /// </summary>
        public const string ClassUri = "RemoteObject";

        /// <summary>
        /// Represent time in minutes which is used to extended the time the
        /// Remoting service will wait after the last invokation before considering the
        /// client application dead and releasing any registered channels, and invoking
        /// any server object's ISponsor interface method.
        /// </summary>
        public const int LeaseTimeInMinutes = 1000; // 5 is default value in .NET

        /// <summary>
        /// Default lease time in minutes of the .NET Remoting lifetime service.
        /// </summary>
        public const int DefaultLeaseTimeInMinutes = 5;

        /// <summary>
        /// Reference to current client side object which connected with server
        /// side object or has been recently disconnected.
        /// </summary>
        private RemoteObject currentRemoteObject;

        /// <summary>
        /// Flags - true after Application Exception handling begin, false otherwise
        /// don't need to start exceptions handling twice
        /// </summary>
        private bool exceptionHandlingStarted;

        /// <summary>
        /// Channels by server id
        /// </summary>
        private Dictionary<int, IChannel> ipcChannels;

        /// <summary>
        /// Default instance of encapsulated class
        /// </summary>
        private static NamedPipeClient defaultInstance;

        /// <summary>
        /// Gets the one static instance of the Named Pipe client
        /// </summary>
        /// <value>The instance.</value>
        internal static NamedPipeClient Instance
        {
            get
            {
                if (defaultInstance == null)
                {
                    // Created on first access and reused for the life of the process.
                    defaultInstance = new NamedPipeClient();
                }

                return defaultInstance;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NamedPipeClient"/> class
        /// </summary>
        private NamedPipeClient()
        {
            ipcChannels = new Dictionary<int, IChannel>();
        }

        /// <summary>
        /// Method which can be called explicitly to connect to a server process
        /// </summary>
        /// <param name="serverId">Server id which specify server process name</param>
        public void Connect(int serverId)
        {
            if (ipcChannels.ContainsKey(serverId) && ipcChannels[serverId] != null)
            {
                if (IsChannelRegistered(ipcChannels[serverId]))
                {
                    // A registered channel is reused only if the server still answers; otherwise
                    // the channel is dropped and a fresh one is built below.
                    if (AddHelperToRemoteObject(serverId))
                    {
                        return;
                    }
                    else
                    {
                        UnregisterChannel(serverId);
                    }
                }
                else
                {
                    // The channel can vanish from the registry when a connect to another server id
                    // unregisters all pipe channels, so the stale entry is discarded.
                    ipcChannels.Remove(serverId);
                }
            }

            IChannel ipcChannel = null;
            if (!ipcChannels.ContainsKey(serverId))
            {
                // A null entry marks the id as being connected; the block below fills it only when
                // a channel was prepared in this call.
                ipcChannels.Add(serverId, null);
                ipcChannel = PrepareChannel(serverId);
            }

            if (ipcChannels.ContainsKey(serverId) && ipcChannels[serverId] == null && ipcChannel != null)
            {
                RegisterChannel(ipcChannel);
                ipcChannels[serverId] = ipcChannel;
                AddHelperToRemoteObject(serverId);
            }
        }

        /// <summary>
        /// Check if the channel registered
        /// </summary>
        /// <param name="channel">Channel to check</param>
        /// <returns>True if channel registered, otherwise false</returns>
        [SecuritySafeCritical]
        private bool IsChannelRegistered(IChannel channel)
        {
            // Name equality is enough to count as registered.
            foreach (IChannel curChannel in ChannelServices.RegisteredChannels)
            {
                if (curChannel.ChannelName == channel.ChannelName)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Prepary channel to connect
        /// </summary>
        /// <param name="serverId">Server Id which specify server process name</param>
        /// <returns>Prepared channel</returns>
        [SecuritySafeCritical]
        private IChannel PrepareChannel(int serverId)
        {
            // LeaseTime sets the duration before an lease as going out of scope
            // and therefore subject to garbage collection. The default is 5 minutes. If using COM on the remote things
            // are slow so the test may run for a long time. This is an attempt to fix that issue by making the time
            // elapse out of scope longer
            if (LifetimeServices.LeaseTime.TotalMinutes == DefaultLeaseTimeInMinutes)
            {
                // The lease is raised only while it is still at the default, so a value set
                // elsewhere is kept; setting it can raise RemotingException once remoting is in
                // use, and the lease is then left unchanged.
                try
                {
                    LifetimeServices.LeaseTime = TimeSpan.FromMinutes(LeaseTimeInMinutes);
                }
                catch (RemotingException)
                {
                    // ignore any errors
                }
            }

            BinaryClientFormatterSinkProvider clientProvider = new BinaryClientFormatterSinkProvider();
            BinaryServerFormatterSinkProvider serverProvider = new BinaryServerFormatterSinkProvider();

            // This is incredibly important as it affects the types of
            // objects that are just allowed to be transmitted from
            // the remote object. This must be set as Full to get all types
            // being communicated correctly across
            serverProvider.TypeFilterLevel = TypeFilterLevel.Full;

            Hashtable dict = new Hashtable();
            // For serverId 7 the name is "clientCYMENEXCodedUISupportPipe7"; the "client" prefix
            // keeps it apart from the server's pipe "CYMENEXCodedUISupportPipe7".
            dict["name"] = string.Format(
                    CultureInfo.InvariantCulture,
                    "client{0}",
                    PipeName + serverId.ToString());
            dict["portName"] = dict["name"];
            // The pipe only accepts connections from the current Windows user account.
            dict["authorizedGroup"] = WindowsIdentity.GetCurrent().Name;
            // Other processes may also open a pipe of the same name.
            dict["exclusiveAddressUse"] = false;

            return new IpcChannel(dict, clientProvider, serverProvider);
        }

        /// <summary>
        /// Register channel, make channel available for using
        /// </summary>
        /// <param name="chnl">Channel to register</param>
        [SecuritySafeCritical]
        private void RegisterChannel(IChannel chnl)
        {
            foreach (IChannel curChannel in ChannelServices.RegisteredChannels)
            {
                // Every channel whose name contains PipeName is removed first, so only one client
                // channel of this kind stays registered at a time.
                if (curChannel.ChannelName.Contains(NamedPipeClient.PipeName))
                {
                    ChannelServices.UnregisterChannel(curChannel);
                }
            }

            // The false argument registers the channel without requiring channel security.
            ChannelServices.RegisterChannel(chnl, false);
        }

        /// <summary>
        /// Add helper object to remote object
        /// </summary>
        /// <param name="serverId">Server id which specify server process name</param>
        /// <returns>True if helper successfully added, otherwise false</returns>
        [SecuritySafeCritical]
        private bool AddHelperToRemoteObject(int serverId)
        {
            try
            {
                RemoteObject retval = GetRemoteObject(serverId);
                if (retval != null)
                {
                    // The flag makes this run once per client instance, however many servers are
                    // connected.
                    if (!this.exceptionHandlingStarted)
                    {
                        StartExceptionsHandling();
                    }

                    // Activator.GetObject returns a proxy without contacting the server, so a
                    // missing or stopped server usually shows up here, not in GetRemoteObject.
                    retval.AddHelper(new ClientSideHelper(retval), Process.GetCurrentProcess().Id);
                    return true;
                }
            }
            catch
            {
                // ignore any errors
            }

            return false;
        }

        /// <summary>
        /// Unregister channel, make channel unavailable for using
        /// </summary>
        /// <param name="serverId">Server id which specify server process name</param>
        [SecuritySafeCritical]
        private void UnregisterChannel(int serverId)
        {
            if (ipcChannels.ContainsKey(serverId) && ipcChannels[serverId] != null)
            {
                foreach (IChannel curChannel in ChannelServices.RegisteredChannels)
                {
                    // Channels are matched by name, because the registry may hold a different
                    // instance with the same pipe name.
                    if (curChannel.ChannelName == ipcChannels[serverId].ChannelName)
                    {
                        ChannelServices.UnregisterChannel(curChannel);
                        break;
                    }
                }

                // The entry is removed even when no registered channel matched.
                ipcChannels.Remove(serverId);
            }
        }

        /// <summary>
        /// Gets reference to remote object instance in server process context
        /// </summary>
        /// <param name="serverId">Server id which specify server process name</param>
        /// <returns>Reference to remote object instance in server process context</returns>
        [SecuritySafeCritical]
        private RemoteObject GetRemoteObject(int serverId)
        {
            string host = string.Format(
                CultureInfo.InvariantCulture,
                "ipc://{0}/{1}",
                PipeName + serverId.ToString(),
                ClassUri + serverId.ToString());

            // if exception here, perhaps Namedpipe client not connect to current server, server may be stop,or pipe
            // name confliction,
            this.currentRemoteObject = (RemoteObject)Activator.GetObject(typeof(RemoteObject), host);
            return this.currentRemoteObject;
        }

        /// <summary>
        /// Marks exceptions handling as started.
        /// </summary>
        [SecuritySafeCritical]
        private void StartExceptionsHandling()
        {
            this.exceptionHandlingStarted = true;
        }

        private void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            HandleException(e.Exception);

            // Only Abort ends the process, with exit code 0; any other choice lets the application
            // continue.
            bool abort = new ThreadExceptionDialog(e.Exception).ShowDialog() == DialogResult.Abort;
            if (abort)
            {
                Application.Exit();
                Environment.Exit(0);
            }
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject can be a non-Exception object; such objects are not passed on.
            var exception = e.ExceptionObject as Exception;
            if (exception != null)
            {
                HandleException(exception);
            }
        }

        private void HandleException(Exception e)
        {
            // Holds the object from the most recent GetRemoteObject call; before any connect,
            // exceptions are not forwarded.
            if (currentRemoteObject != null)
            {
                currentRemoteObject.ServerSideHelper.PassExceptionToTest(e);
            }
        }
    }
}
