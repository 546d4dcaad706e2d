/*
 * Event data pairing a command string with its parameters, with Result for the handler's reply.
 */
using System;


namespace Allabex.Smeta.Views.UI
{
    public class ProcessBrickEventArgs : EventArgs
    {
        public ProcessBrickEventArgs(string command, params object[] parameters)
        {
            Command = command;
            // Passing no extra arguments yields an empty array, not null.
            Parameters = parameters;
        }

        public string Command { get; set; }

        public object[] Parameters { get; set; }

        public object Result { get; set; }
    }
}
