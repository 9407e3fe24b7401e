/*
 * Writes each message to the console as text; warnings print exactly like ordinary messages.
 */
using System;

namespace EasyNet
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message.ToString());
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine(message.ToString());
        }
    }
}
