// Stand-in for the host library's protocol classes (CommuIO.dll): each call builds the module's
// command, sends it through IOAPI and parses the reply; 0 is a valid reply.
using System;

namespace CommuIO
{
    public static class Protocol
    {
        public static string assemName = typeof(Protocol).Assembly.GetName().Name;
        public static string assemVer = typeof(Protocol).Assembly.GetName().Version.ToString();

        /// <summary>Splits the low n bits of value into bits[0..n-1].</summary>
        public static void toBinary(uint value, short n, byte[] bits)
        {
            for (int i = 0; i < n; i++) bits[i] = (byte)((value >> i) & 1);
        }
    }

    public static class IOModule
    {
        public static string assemName = typeof(IOModule).Assembly.GetName().Name;
        public static string assemVer = typeof(IOModule).Assembly.GetName().Version.ToString();
    }
}
