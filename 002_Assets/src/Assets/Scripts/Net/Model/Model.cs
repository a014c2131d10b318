using System.IO;

namespace model
{
    /// <summary>
    /// 模型: parses a packet in setData, then MyModelManager calls Update on the main thread each frame until it returns false.
    /// </summary>
    public abstract class Model
    {
        /// <summary>Whether the reply closes the busy banner of the request that waits for it.</summary>
        public bool m_bCloseBox = true;

        /// <summary>
        /// The default returns false, so a model that does all its work in setData is dropped after
        /// one call.
        /// </summary>
        public virtual bool Update()
        {
            return false;
        }

        public virtual void setData(MemoryStream stream)
        {
        }
    }
}
