/*
 * Provides debug-only assertions and debug output for the charts code. Assert carries
 * Conditional("DEBUG"), and Fail reaches it only through Assert, so both do nothing where DEBUG is
 * undefined. When a check fails, the code breaks into an attached debugger if
 * BreakAttachedDebuggerWhenAssertionFailed is set. The private stack helpers skip frames whose
 * method carries AssertionFailedNotHere and describe the file and signature of the first frame
 * without it. WriteLine and WriteWarning pass text to Debug.WriteLine.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using CYMENEX.Data.Utils;

namespace CYMENEX.Charts.Native {
    public static class ChartDebug {
        /// <summary>
        /// Both flags start true, so a failed assertion breaks into an attached debugger by
        /// default.
        /// </summary>
        static ChartDebug() {
            BreakAttachedDebuggerWhenAssertionFailed = true;
            WriteInfoToDebugListeners = true;
        }
        // Methods
        [AssertionFailedNotHere]
        private static bool IsMethodWhereAssertionFailed(StackFrame stackFrame) {
            // Only attributes declared on the method itself count, because inherit is false; a
            // frame marked this way is treated as helper code and skipped.
            object[] customAttributes = stackFrame.GetMethod().GetCustomAttributes(typeof(AssertionFailedNotHereAttribute), false);
            if ((customAttributes != null) && (customAttributes.Length != 0)) {
                return false;
            }
            return true;
        }
        [AssertionFailedNotHere]
        private static string GetFileInfo(StackFrame frameWhereAssertionFailed) {
            string fileName = frameWhereAssertionFailed.GetFileName();
            if (!string.IsNullOrEmpty(fileName)) {
                // Returns an empty string when the frame carries no file name.
                return ("In  the  file   : '" + fileName + "'");
            }
            return string.Empty;
        }
        [AssertionFailedNotHere]
        private static string GetMethodInfo(StackFrame frameWhereAssertionFailed) {
            string str = frameWhereAssertionFailed.GetMethod().DeclaringType.Name;
            MethodBase method = frameWhereAssertionFailed.GetMethod();
            string str2 = "(";
            ParameterInfo[] parameters = method.GetParameters();
            for (int i = 0; i < parameters.Length; i++) {
                ParameterInfo info = parameters[i];
                string str3 = string.Empty;
                if (info.IsOut) {
                    str3 = "out ";
                }
                // Each parameter is written as its CLR type name and its name, with an "out "
                // prefix for out parameters. For example, Foo(int count, string name) declared on
                // Bar gives "In  the  method : Bar.Foo(Int32 count, String name)" followed by a
                // newline.
                str2 = str2 + str3 + info.ParameterType.Name + " " + info.Name;
                if (i < (parameters.Length - 1)) {
                    str2 = str2 + ", ";
                }
            }
            str2 = str2 + ")";
            string name = method.Name + str2;
            return ("In  the  method : " + str + "." + name + "\n");
        }
        [AssertionFailedNotHere]
        private static StackFrame FindStackFrameWhereAssertionFailed() {
            int i;
            StackTrace trace = new StackTrace();
            StackFrame[] frames = trace.GetFrames();
            for (i = 0; i < frames.Length; i++) {
                if (IsMethodWhereAssertionFailed(frames[i])) {
                    break;
                }
            }
            // Throws when no unmarked frame exists or when the only unmarked frame is the
            // outermost one. With five frames of which the first three are marked, frames[3] is
            // returned; if only frames[4] is unmarked, the exception is raised.
            if (i >= (frames.Length - 1)) {
                throw new Exception("Assertion must not be used in this method");
            }
            return frames[i];
        }
        [AssertionFailedNotHere, Conditional("DEBUG")]
        public static void Assert(bool condition) {
            Assert(condition, string.Empty);
        }
        [AssertionFailedNotHere, Conditional("DEBUG")]
        public static void Assert(bool condition, string message) {
            // Returns without acting when the condition holds or when
            // FrameworkVersions.IsNetCore3AndAbove() reports true.
            if (condition || FrameworkVersions.IsNetCore3AndAbove()) return;
            AssertCore(message);
        }

        private static void AssertCore(string message) {
            try {
                // Breaks only when a debugger is attached and the flag is set; Debug.Assert with
                // the message runs only if this check or Debugger.Break throws.
                if (Debugger.IsAttached && BreakAttachedDebuggerWhenAssertionFailed) {
                    Debugger.Break();
                }
            } catch {
                Debug.Assert(false, message, string.Empty);
            }
        }
        [AssertionFailedNotHere]
        public static void Fail() {
            Assert(false);
        }
        [AssertionFailedNotHere]
        public static void Fail(string message) {
            Assert(false, message);
        }
        public static void WriteLine(string message) {
            Debug.WriteLine(message);
        }
        public static void WriteWarning(string message) {
            Debug.WriteLine("Charts Warning: " + message);
        }
        // Properties
        public static bool BreakAttachedDebuggerWhenAssertionFailed { get; set; }
        public static bool WriteInfoToDebugListeners { get; set; }
    }
}
