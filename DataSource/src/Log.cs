/*
 * Appends tagged lines to a file under persistentDataPath/log and echoes them to the Unity
 * console. ILogWriter writes to game.log, while each read of build returns a new writer that
 * overrides the file name to build.log. A line looks like "[Error]text", and the log folder is
 * created on first write if it is missing.
 */
using System.IO;
using UnityEngine;

public static class Log
{
    public class ILogWriter
    {
        protected virtual string logPath
        {
            get { return "game.log"; }
        }
        public void Log(string logText)
        {
            WriteLogFile(logText, "Normal");
            UnityEngine.Debug.Log(logText);
        }
        public void LogError(string logText)
        {
            WriteLogFile(logText, "Error");
            UnityEngine.Debug.LogError(logText);
        }
        void WriteLogFile(string logText, string type)
        {
            string logDir = Application.persistentDataPath + "/log";
            if (true != Directory.Exists(logDir))
            {
                Directory.CreateDirectory(logDir);
            }
            File.AppendAllText(logDir + "/" + logPath, "[" + type + "]" + logText + "\n");
        }
    }
    class BuildWriter : ILogWriter
    {
        protected override string logPath { get { return "build.log"; } }
    }
    public static ILogWriter build
    {
        get { return new BuildWriter(); }
    }
}
