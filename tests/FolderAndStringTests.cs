/*
 * Tests folder listing, folder copying and regex splitting against files built in a fresh temp
 * subdirectory per test instance. Dispose deletes that directory recursively.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MyClassLib_teltavan;
using Xunit;

public class FolderAndStringTests : IDisposable
{
    readonly string dir = Directory.CreateTempSubdirectory("teltavan-").FullName;

    public void Dispose() => Directory.Delete(dir, true);

    string Write(string relative, string text)
    {
        string path = Path.Combine(dir, relative);
        // Creates any missing parent folders so nested relative paths such as "src/sub/deep/b.txt"
        // can be written in one call.
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, text);
        return path;
    }

    [Fact]
    public void GetFilesListOfFolder_ListsTopFilesOrAllAndAppends()
    {
        Write("src/a.txt", "a");
        Write("src/sub/b.txt", "b");
        var files = new List<FileInfo>();
        ClassLib_TELTAVAN.GetFilesListOfFolder(Path.Combine(dir, "src"), false, files);
        Assert.Equal(new[] { "a.txt" }, files.ConvertAll(f => f.Name));
        // The same list is reused, so the result proves appending: the earlier a.txt stays, then
        // a.txt and b.txt are added.
        ClassLib_TELTAVAN.GetFilesListOfFolder(Path.Combine(dir, "src"), true, files);
        Assert.Equal(new[] { "a.txt", "a.txt", "b.txt" }, files.ConvertAll(f => f.Name));
    }

    [Fact]
    public void CopyFolder_RecreatesSourceByNameWithEmptyFoldersAndReplacesExistingFiles()
    {
        Write("src/a.txt", "new");
        Write("src/sub/deep/b.txt", "b");
        Directory.CreateDirectory(Path.Combine(dir, "src/empty"));
        // This stale file sits where the copy of src lands, so reading "new" from it shows
        // existing files are overwritten.
        string old = Write("out/src/a.txt", "old");
        ClassLib_TELTAVAN.CopyFolder(Path.Combine(dir, "src"), Path.Combine(dir, "out"));
        Assert.Equal("new", File.ReadAllText(old));
        Assert.Equal("b", File.ReadAllText(Path.Combine(dir, "out/src/sub/deep/b.txt")));
        // An empty source folder is still recreated even though it holds no files.
        Assert.True(Directory.Exists(Path.Combine(dir, "out/src/empty")));
    }

    [Fact]
    public void SplitString_KeepsCapturedText()
    {
        // With a capture group the separators are kept in the result, alternating with the pieces.
        Assert.Equal(new object[] { "a", ",", "b", ";", "c" }, ClassLib_TELTAVAN.SplitString("a,b;c", "([,;])").ToArray());
    }
}
