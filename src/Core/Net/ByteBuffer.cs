namespace Core.Net
{
    using System.IO;

    /// <summary>
    /// A message payload: the bytes a socket sends or has received as one frame.
    /// </summary>
    public class ByteBuffer
    {
        private MemoryStream _stream;

        public ByteBuffer(byte[] data)
        {
            this._stream = new MemoryStream();
            this._stream.Write(data, 0, data.Length);
        }

        public byte[] ToBytes()
        {
            return this._stream.ToArray();
        }

        public void Close()
        {
            this._stream.Close();
        }
    }
}
