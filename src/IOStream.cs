using System.IO;
using System;
using System.Text;
using UnityEngine;
using Core;

public class IOStream
{
	private readonly string path;

	private FileStream fileStream;

	public IOStream(string path, FileStream fs) {
		this.path = path;
		this.fileStream = fs;
	}

	public string GetPath() {
		return path;
	}
	public void Flush() {
		fileStream.Flush();
	}

	public void Close()	{
		fileStream.Close();
	}

	public void Dispose() {
		fileStream.Dispose();
	}

	public bool ReadBool() {
		bool value = false;
		byte[] bytes = BitConverter.GetBytes(value);

		if (fileStream.Length - fileStream.Position >= bytes.Length) {
			fileStream.Read(bytes, 0, bytes.Length);
			value = BitConverter.ToBoolean(bytes, 0);
		}
		
		return value;
	}

	public int ReadInt() {
		int value = 0;
		byte[] bytes = BitConverter.GetBytes(value);

		if (fileStream.Length - fileStream.Position >= bytes.Length) {
			fileStream.Read(bytes, 0, bytes.Length);
			value = BitConverter.ToInt32(bytes, 0);
	   }
		
		return value;
	}

	public float ReadFloat() {
		float value = 0;
		byte[] bytes = BitConverter.GetBytes(value);

		if (fileStream.Length - fileStream.Position >= bytes.Length) {
			fileStream.Read(bytes, 0, bytes.Length);
			value = BitConverter.ToSingle(bytes, 0);
		}
		
		return value;
	}

	public string ReadString() {
		int len = ReadInt();
		byte[] bytes = new byte[len];

		fileStream.Read(bytes, 0, len);

		string value = Encoding.UTF8.GetString(bytes);

		return value;
	}

	public byte[] ReadAll()
	{
		byte[] bytes = new byte[fileStream.Length];
		
		fileStream.Read(bytes, 0, (int)fileStream.Length);
		
		return bytes;
	}

    // 开始异步读取到内存，原先的IOStream保持打开状态
	public IAsyncResult BeginReadAll(out byte[] data)
	{
		data = new byte[fileStream.Length];
		return fileStream.BeginRead(data, 0, (int)fileStream.Length, null, null);
	}

	public void WriteBool(bool b) {
		byte[] bytes = BitConverter.GetBytes(b);
		fileStream.Write(bytes, 0, bytes.Length);
	}

	public void WriteInt(int n) {
		byte[] bytes = BitConverter.GetBytes(n);
		fileStream.Write(bytes, 0, bytes.Length);
	}

	public void WriteFloat(float f) {
		byte[] bytes = BitConverter.GetBytes(f);
		fileStream.Write(bytes, 0, bytes.Length);
	}

	public void WriteString(string str, bool withLen = true) {
		byte[] bytes = Encoding.UTF8.GetBytes(str);

		if (withLen) {
			this.WriteInt(bytes.Length);
		}

		fileStream.Write(bytes, 0, bytes.Length);
	}

	public static IOStream OpenStream(string relativePath, FileMode mode) {
		try {
#if DEBUG
			if (relativePath.Length == 0) {
				throw new Exception("File name no empty");
			}
#endif
            string path = string.Empty;
            if (string.IsNullOrEmpty(Application.persistentDataPath))
            {
                path = AndriodSDKParent.persistentDataPath + relativePath;
            }
            else
            {
                path = Application.persistentDataPath + relativePath;
            }


			
			DirectoryInfo info = new DirectoryInfo(Path.GetDirectoryName(path));

			if (!info.Exists) {
				Directory.CreateDirectory(Path.GetDirectoryName(path));
				Logger.Log ("CreateDirectory:" + Path.GetDirectoryName(path));
			}

			FileStream fileStream = new FileStream(path, mode);
			return new IOStream(path, fileStream);
		}
		catch (Exception e) {
			Logger.Log ("openStream:" + (relativePath) + " failed! for " + e.ToString());
			return null;
		}
	}
}
