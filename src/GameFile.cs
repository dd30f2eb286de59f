/*
 * Holds a file's relative path, remote hash and size in bytes.
 */
namespace Launcher;

public class GameFile
{
    public string RelativePath { get; set; }
    public string RemoteHash { get; set; }
    public long Size { get; set; }
}
