// Stand-in for the SIMPL+ runtime's library functions (no registry serves it): only the functions
// that the two user modules call.
using System;
using Crestron.Logos.SplusObjects;

namespace Crestron.Logos.SplusLibrary
{
    public static class Functions
    {
        public static void ClearBuffer(BufferInput buffer) { buffer.Clear(); }

        public static bool TestForTrue(int value) { return value != 0; }

        /// <summary>The 1-based position of the first <paramref name="text"/> in the buffer, 0 when absent.</summary>
        public static int Find(string text, BufferInput buffer)
        {
            return buffer.ToString().IndexOf(text, StringComparison.Ordinal) + 1;
        }
    }
}
