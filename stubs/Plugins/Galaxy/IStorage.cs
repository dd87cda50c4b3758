// Stand-in for the Galaxy SDK: the cloud-storage interface, kept as files in a local folder
// (GalaxyHost.StorageFolder).
using System;
using System.IO;

namespace Galaxy.Api
{
	/// <summary>
	/// The user's stored files, in the host's storage folder. Missing files and bad names raise the
	/// SDK's Error; using it before Init raises InvalidStateError.
	/// </summary>
	public class IStorage
	{
		internal IStorage()
		{
		}

		/// <summary>Writes the first <paramref name="dataSize"/> bytes of <paramref name="data"/> to the file.</summary>
		public void FileWrite(string fileName, byte[] data, uint dataSize)
		{
			GalaxyState.RequireInitialized();
			if (data == null || dataSize > data.Length)
			{
				throw new GalaxyInstance.Error("Invalid data for file " + fileName);
			}

			string path = PathOf(fileName);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write))
			{
				stream.Write(data, 0, (int)dataSize);
			}
		}

		/// <summary>Reads up to <paramref name="dataSize"/> bytes of the file into <paramref name="data"/>; answers how many.</summary>
		public uint FileRead(string fileName, byte[] data, uint dataSize)
		{
			GalaxyState.RequireInitialized();
			string path = ExistingPathOf(fileName);
			int count = (int)Math.Min(dataSize, (uint)(data == null ? 0 : data.Length));
			using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
			{
				int total = 0;
				while (total < count)
				{
					int read = stream.Read(data, total, count - total);
					if (read <= 0)
					{
						break;
					}

					total += read;
				}

				return (uint)total;
			}
		}

		public bool FileExists(string fileName)
		{
			GalaxyState.RequireInitialized();
			return File.Exists(PathOf(fileName));
		}

		private static string ExistingPathOf(string fileName)
		{
			string path = PathOf(fileName);
			if (!File.Exists(path))
			{
				throw new GalaxyInstance.Error("File " + fileName + " does not exist");
			}

			return path;
		}

		/// <summary>The file's path in the storage folder; a name reaching outside it is an error.</summary>
		private static string PathOf(string fileName)
		{
			if (string.IsNullOrEmpty(fileName))
			{
				throw new GalaxyInstance.Error("Invalid file name");
			}

			string folder = Path.GetFullPath(GalaxyHost.StorageFolder);
			string path = Path.GetFullPath(Path.Combine(folder, fileName));
			if (!path.StartsWith(folder.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.Ordinal))
			{
				throw new GalaxyInstance.Error("Invalid file name " + fileName);
			}

			return path;
		}
	}
}
