/*
 * Reads bit flags from a Control's private state field through a cached reflection lookup, and
 * keeps two static tables keyed by MdiClient. The first maps each registered MdiClient to its
 * NativeWindow subclasser. Register, Unregister and FromMdiClient all read and write that table
 * under its SyncRoot lock. The second counts nested update sections, and BeginUpdateMdiClient and
 * EndUpdateMdiClient must be called in pairs for IsUpdatingMdiClient to return false again.
 * GetMdiClient finds the MdiClient among a container form's child controls.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CYMENEX.Utils.Mdi
{
    public static class ControlState
    {
        static System.Reflection.FieldInfo f_state = null;

        public const int STATE_CREATINGHANDLE = 0x40000;
        public const int STATE_PAINTEXCEPTION = 0x400000;
        public static bool GetState(Control control, int flag)
        {
            // The FieldInfo is looked up once and cached; if the lookup yields null, it is retried
            // on the next call and GetState returns false.
            f_state = f_state ?? Helpers.NativeField<Control>.Ensure("state");
            return f_state != null && GetState((int)f_state.GetValue(control), flag);
        }
        /// <summary>
        /// True when any bit of flag is set in state, e.g. state 0x40001 with flag 0x40000 gives
        /// true.
        /// </summary>
        private static bool GetState(int state, int flag)
        {
            return (state & flag) != 0;
        }
        public static bool IsCreatingHandle(Control control)
        {
            return control != null && GetState(control, STATE_CREATINGHANDLE);
        }
        public static bool IsPaintError(Control control)
        {
            return control != null &&  GetState(control, STATE_PAINTEXCEPTION);
        }
        public static void CheckPaintError(Control control)
        {
        }
    }


    public static class MdiClientSubclasserService
    {
        private static readonly IDictionary clients = new Hashtable();

        /// <summary>
        /// Hashtable.Add throws ArgumentException if the same MdiClient is registered twice; a null
        /// client is ignored.
        /// </summary>
        public static void Register(MdiClient mdiClient, NativeWindow subclasser)
        {
            lock (clients.SyncRoot)
            {
                if (mdiClient != null)
                    clients.Add(mdiClient, subclasser);
            }
        }
        public static void Unregister(MdiClient mdiClient)
        {
            lock (clients.SyncRoot)
            {
                if (mdiClient != null)
                    clients.Remove(mdiClient);
            }
        }

        public static NativeWindow FromMdiClient(MdiClient client)
        {
            lock (clients.SyncRoot)
            {
                // Hashtable's indexer returns null for a client that was never registered, so
                // callers get null rather than an exception.
                return clients[client] as NativeWindow;
            }
        }

        public static MdiClient GetMdiClient(Form mdiParent)
        {
            if (mdiParent == null)
                return null;
            if (!mdiParent.IsMdiContainer)
                return null;
            // Returns the first MdiClient found in the form's Controls, or null if there is none.
            foreach (Control c in mdiParent.Controls)
            {
                if (c is MdiClient)
                {
                    return c as MdiClient;
                }
            }
            return null;
        }
        private static readonly IDictionary<MdiClient, int> updatingClients =
            new Dictionary<MdiClient, int>();

        public static bool IsUpdatingMdiClient(MdiClient mdiClient)
        {
            int counter;
            return mdiClient != null &&
                updatingClients.TryGetValue(mdiClient, out counter) &&
                counter > 0;
        }
        /// <summary>
        /// Calls nest: two Begin calls store 2, and IsUpdatingMdiClient stays true until two
        /// matching End calls.
        /// </summary>
        public static void BeginUpdateMdiClient(MdiClient mdiClient)
        {
            if (mdiClient != null)
            {
                int counter;
                if (!updatingClients.TryGetValue(mdiClient, out counter))
                {
                    updatingClients.Add(mdiClient, 1);
                }
                else
                {
                    updatingClients[mdiClient] = counter + 1;
                }
            }
        }

        public static void EndUpdateMdiClient(MdiClient mdiClient)
        {
            int counter;
            if (mdiClient != null && updatingClients.TryGetValue(mdiClient, out counter))
            {
                // At zero the entry is removed rather than storing 0, so only clients still
                // updating stay in the table; End without a prior Begin does nothing.
                if ((counter = counter - 1) == 0)
                {
                    updatingClients.Remove(mdiClient);
                }
                else
                {
                    updatingClients[mdiClient] = counter;
                }
            }
        }
    }
}
