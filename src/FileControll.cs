using System.IO;

/// <summary>
/// Thin wrappers over System.IO.File. Read and write throw on failure; callers catch.
/// </summary>
public static class FileControll
{
	public static bool FileExist(string path)
	{
		return File.Exists(path);
	}

	public static byte[] ReadFile(string path)
	{
		return File.ReadAllBytes(path);
	}

	/// <summary>
	/// Creates the folder when missing, then writes the bytes over any existing file.
	/// </summary>
	public static void WriteFile(string path, byte[] bytes)
	{
		string folder = Path.GetDirectoryName(path);
		if (!string.IsNullOrEmpty(folder))
		{
			Directory.CreateDirectory(folder);
		}
		File.WriteAllBytes(path, bytes);
	}
}
