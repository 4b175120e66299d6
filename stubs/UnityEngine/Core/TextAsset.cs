// Stand-in for Unity's TextAsset: the bytes of a text or binary file, and its text.
using System.Text;

namespace UnityEngine
{
    /// <summary>A file's contents as an asset.</summary>
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;

        public TextAsset() : this("")
        {
        }

        public TextAsset(string text)
        {
            m_Bytes = Encoding.UTF8.GetBytes(text);
        }

        internal TextAsset(byte[] bytes)
        {
            m_Bytes = bytes;
        }

        /// <summary>The bytes as UTF-8 text (a byte-order mark is skipped).</summary>
        public string text { get { return Encoding.UTF8.GetString(m_Bytes).TrimStart('\uFEFF'); } }

        public byte[] bytes { get { return m_Bytes; } }
    }
}
