/*
 * Wraps a single file path, stored with forward slashes, and routes every read, write, copy, move
 * and delete through System.IO on that path. The constructors normalize the path once. folderPath
 * is derived from it on each access by cutting at the last slash, so NewName and AccessFolder both
 * rely on that normalization. Writes and writer creation call AccessFolder first, so missing
 * parent directories are created before the file is opened.
 */
using System.IO;

namespace EasyAssets
{
    public class LocalFile
    {
        public LocalFile(string folderPath, string path)
        {
            // Joins the parts with a forward slash; any backslash in either part is converted by
            // NormalizePath right after.
            this.path = folderPath + "/" + path;
            NormalizePath();
        }

        public LocalFile(string path)
        {
            this.path = path;
            NormalizePath();
        }

        public static string ToURL(string path)
        {
            return path.Contains("://") ? path : "file:///" + path;
        }

        public string ComputeMD5()
        {
            return MD5.ComputeFromFile(path);
        }

        public int fileLength
        {
            get
            {
                if (Exists)
                    return (int)new FileInfo(path).Length;
                else
                    return 0;
            }
        }

        public LocalFile NewName(string newFilename, string newExtendFilename)
        {
            var fullFilename = newFilename + "." + newExtendFilename;
            return NewName(fullFilename);
        }

        public LocalFile NewName(string newFullFilename)
        {
            // Keeps the current folder and replaces only the name, e.g. a/b/c.txt with d.png gives
            // a/b/d.png.
            return new LocalFile(folderPath + '/' + newFullFilename);
        }

        public void Delete()
        {
            if (Exists)
                File.Delete(path);
        }

        /// <summary>
        /// \を/に変更
        /// </summary>
        private void NormalizePath()
        {
            // Required because folderPath searches only for '/', so C:\x\y.txt must become
            // C:/x/y.txt to yield the folder C:/x.
            path = path.Replace('\\', '/');
        }

        public override string ToString()
        {
            return path;
        }

        public string ToUrl()
        {
            var path = this.path;
            if (!path.Contains("://"))
                path = "file:///" + path;
            return path;
        }

        public string path { get; private set; }

        public bool Exists
        {
            get
            {
                return File.Exists(path);
            }
        }

        public void CopyTo(LocalFile dest)
        {
            // Copying onto the same path, or from a missing source, does nothing.
            if (path != dest.path && Exists)
            {
                dest.AccessFolder();
                // File.Copy without overwrite throws when the target exists, so an existing
                // destination is removed first.
                if (dest.Exists) dest.Delete();
                File.Copy(path, dest.path);
            }
        }

        public void MoveTo(LocalFile dest)
        {
            if (path != dest.path)
            {
                // File.Move throws if the destination exists, hence the delete; move failures are
                // logged, not rethrown.
                if (dest.Exists) dest.Delete();
                dest.AccessFolder();
                try
                {
                    File.Move(path, dest.path);
                }
                catch (System.Exception e)
                {
                    UnityEngine.Debug.LogError(e.Message + ":" + path + ":" + dest.path);
                }
            }
        }

        /// <summary>
        /// ファイル(フォルダ+ファイル名)からフォルダ名だけを取得
        /// </summary>
        public string folderPath
        {
            get
            {
                var end = path.LastIndexOf('/');
                if (0 <= end)
                {
                    // For a/b/c.txt the cut at index 3 returns a/b; a path with no slash gives an
                    // empty string.
                    return path.Substring(0, end);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// フォルダが無ければ作る
        /// </summary>
        public void AccessFolder()
        {
            if (!Directory.Exists(folderPath))
                Directory.CreateDirectory(folderPath);
        }

        public string ReadAllText()
        {
            try
            {
                // Any read failure is logged and turns into an empty string, unlike ReadAllLines
                // and ReadAllBytes, which let exceptions propagate.
                return File.ReadAllText(path, ProjectSetting.textEncoding);
            }
            catch (System.Exception e)
            {
                UnityEngine.Debug.Log(e.ToString());
                return string.Empty;
            }
        }

        public string[] ReadAllLines()
        {
            return File.ReadAllLines(path, ProjectSetting.textEncoding);
        }


        public byte[] ReadAllBytes()
        {
            return File.ReadAllBytes(path);
        }

        /// <summary>
        /// ファイル書き込み
        /// </summary>
        public void WriteText(string text)
        {
            AccessFolder();
            File.WriteAllText(path, text, ProjectSetting.textEncoding);
        }

        public void WriteAllLines(string[] lines)
        {
            AccessFolder();
            File.WriteAllLines(path, lines, ProjectSetting.textEncoding);
        }

        /// <summary>
        /// ファイル書き込み
        /// </summary>
        public void WriteBytes(byte[] bytes)
        {
            AccessFolder();
            File.WriteAllBytes(path, bytes);
        }

        public TextWriter CreateTextWriter()
        {
            return CreateTextWriter(false);
        }

        public TextWriter CreateTextWriter(bool append)
        {
            AccessFolder();
            // The caller owns the returned writer and must dispose it; with append false an
            // existing file is truncated.
            return new StreamWriter(path, append, ProjectSetting.textEncoding);
        }

        public TextReader CreateTextReader()
        {
            return new StreamReader(path);
        }
        public StreamReader CreateReader()
        {
            return new StreamReader(path);
        }


    }
}
