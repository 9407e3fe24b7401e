// Stand-in for UnityEngine.Debug and UnityEngine.Profiler (Unity 4 API): the log goes to
// Console.Out ("Warning: " / "Error: " prefixes); Profiler answers the managed heap sizes.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Out.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.Out.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.Out.WriteLine("Error: " + message);
        }

        /// <summary>
        /// The context is ignored; Unity links the log entry to it.
        /// </summary>
        public static void LogError(object message, Object context)
        {
            LogError(message);
        }

        public static void LogException(Exception exception)
        {
            Console.Out.WriteLine("Error: " + exception);
        }
    }

    public static class Profiler
    {
        public static uint usedHeapSize
        {
            get { return GetMonoUsedSize(); }
        }

        /// <summary>
        /// Taken from the .NET garbage collector and capped at uint.MaxValue, not from Unity's Mono
        /// runtime.
        /// </summary>
        public static uint GetMonoHeapSize()
        {
            return (uint)Math.Min(uint.MaxValue, GC.GetGCMemoryInfo().HeapSizeBytes);
        }

        public static uint GetMonoUsedSize()
        {
            return (uint)Math.Min(uint.MaxValue, GC.GetTotalMemory(false));
        }

        public static uint GetTotalAllocatedMemory()
        {
            return GetMonoUsedSize();
        }

        public static uint GetTotalReservedMemory()
        {
            return GetMonoHeapSize();
        }

        public static uint GetTotalUnusedReservedMemory()
        {
            return GetMonoHeapSize() > GetMonoUsedSize() ? GetMonoHeapSize() - GetMonoUsedSize() : 0u;
        }
    }
}
