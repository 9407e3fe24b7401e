/*
 * Models folders that hand out LocalFile objects. The base LocalFolder has an empty path, returns
 * itself as any child and passes file paths through unchanged, while LocalFolderSet prefixes its
 * base path to every child folder and file. LocalFolderProject and LocalFolderLog only choose that
 * base path from Unity's Application paths. GetAllFiles collects the file paths under path by
 * recursion and wraps each one in a LocalFile.
 */
using System.IO;
using System.Collections.Generic;
namespace EasyAssets
{
    public class LocalFolder
    {
        public LocalFolder()
        {
        }

        public virtual LocalFile GetFile(string filePath)
        {
            return new LocalFile(filePath);
        }

        public virtual string path { get { return string.Empty; } }

        public virtual LocalFolder ChildFolder(string folderName)
        {
            return this;
        }

        void TreeSearch(string directoryPath, List<string> result, bool includeChildDirectory)
        {
            // A folder's own files are added before descending, so results list them ahead of the
            // files in its subfolders.
            result.AddRange(Directory.GetFiles(directoryPath));
            if (includeChildDirectory)
            {
                var directoryList = Directory.GetDirectories(directoryPath);
                foreach (var path in directoryList)
                {
                    TreeSearch(path, result, includeChildDirectory);
                }
            }
        }

        public LocalFile[] GetAllFiles(bool includeChildDirectory = false)
        {
            var list = new List<string>();
            TreeSearch(path, list, includeChildDirectory);
            var file = new LocalFile[list.Count];
            for (int i = 0; i < list.Count; i++)
            {
                file[i] = new LocalFile(list[i]);
            }
            return file;
        }
    }

    public class LocalFolderSet : LocalFolder
    {
        string m_basePath;
        public LocalFolderSet(string basePath)
        {
            m_basePath = basePath;
        }
        public override LocalFolder ChildFolder(string folderName)
        {
            // Returns a new set rather than changing this one, so child folders can be chained
            // without affecting the parent.
            return new LocalFolderSet(m_basePath + "/" + folderName);
        }

        public override LocalFile GetFile(string filePath)
        {
            return new LocalFile(m_basePath + "/" + filePath);
        }

        public override string path { get { return m_basePath; } }
    }

    public class LocalFolderProject : LocalFolderSet
    {

        public LocalFolderProject()
            : base(GetProjectPath())
        {
        }

        public LocalFolderProject(string childPath)
            : base(GetProjectPath() + "/" + childPath)
        {
        }
        public static string GetProjectPath()
        {
            // Application.dataPath ends in /Assets, so removing that suffix gives the project
            // root, e.g. /proj/Assets becomes /proj.
            return UnityEngine.Application.dataPath.Substring(0, UnityEngine.Application.dataPath.Length - "/Assets".Length);
        }
    }
    public class LocalFolderLog : LocalFolderSet
    {
        public LocalFolderLog() :
            base(GetBasePath())
        {
        }

        static string GetBasePath()
        {
            // In play mode logs go under the persistent data folder; otherwise they go to the
            // project's Temp/Log.
            if (UnityEngine.Application.isPlaying)
            {
                return UnityEngine.Application.persistentDataPath + "/log";

            }
            else
            {
                return LocalFolderProject.GetProjectPath() + "/Temp/Log";
            }
        }
    }

}
