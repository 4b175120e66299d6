using System.IO;

/// <summary>Static file helpers.</summary>
public static class AppTools
{
    /// <summary>Deletes the file if it exists.</summary>
    public static void DeleteFile(string path)
    {
        if (File.Exists(path))
        {
            File.Delete(path);
        }
    }

    /// <summary>The file's bytes, or null if it does not exist.</summary>
    public static byte[] FileToBytes(string path)
    {
        return File.Exists(path) ? File.ReadAllBytes(path) : null;
    }
}
