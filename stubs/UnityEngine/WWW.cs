// Stands in for Unity's WWW: reads file:// urls synchronously; can be yielded like Unity's.
using System;
using System.IO;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly string m_Url;
        byte[] m_Bytes;
        string m_Error;

        public WWW(string url)
        {
            m_Url = url;
            string path = url.StartsWith("file://") ? Uri.UnescapeDataString(url.Substring(7)) : null;
            if (path == null) m_Error = "Cannot connect to destination host";
            else if (!File.Exists(path)) m_Error = "Couldn't open file " + path;
            else m_Bytes = File.ReadAllBytes(path);
        }

        public override bool keepWaiting { get { return false; } }
        public bool isDone { get { return true; } }
        public string error { get { return m_Error; } }
        public byte[] bytes { get { return m_Bytes ?? new byte[0]; } }

        // A new texture on each call, sized from the PNG header and named after the file under StreamingAssets.
        public Texture2D texture
        {
            get
            {
                string name = m_Url;
                string root = "file://" + Application.streamingAssetsPath.Replace('\\', '/') + "/";
                if (name.StartsWith(root)) name = name.Substring(root.Length);
                return Texture2D.FromImage(bytes, name);
            }
        }
        public Texture2D textureNonReadable { get { return texture; } }

        public void Dispose() { }
    }
}
