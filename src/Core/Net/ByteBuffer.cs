namespace Core.Net
{
    /// <summary>
    /// A message payload: the bytes a socket sends or has received as one frame.
    /// </summary>
    public class ByteBuffer
    {
        private byte[] _data;

        public ByteBuffer(byte[] data)
        {
            this._data = data;
        }

        public byte[] ToBytes()
        {
            return this._data;
        }

        public void Close()
        {
            this._data = null;
        }
    }
}
