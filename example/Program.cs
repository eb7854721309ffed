/*
 * Exercises the library end to end inside a throwaway temp directory that the finally block always
 * removes. It builds a small tree, lists its files with and without subfolders, copies it, and
 * splits a string by a regex. It then writes, reads, lists and deletes INI entries, printing each
 * result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MyClassLib_teltavan;

// A GUID in "N" format is 32 hex digits with no dashes, so each run gets its own folder name.
string dir = Path.Combine(Path.GetTempPath(), "teltavan-example-" + Guid.NewGuid().ToString("N"));
Directory.CreateDirectory(dir);
try
{
    string folder = Path.Combine(dir, "data");
    Directory.CreateDirectory(Path.Combine(folder, "sub"));
    File.WriteAllText(Path.Combine(folder, "a.txt"), "a");
    File.WriteAllText(Path.Combine(folder, "sub", "b.txt"), "b");
    var files = new List<FileInfo>();
    // With false only a.txt is collected; with true, sub/b.txt is added as well.
    ClassLib_TELTAVAN.GetFilesListOfFolder(folder, false, files);
    Console.WriteLine("Files: " + string.Join(", ", files.ConvertAll(f => f.Name)));
    // Clear is needed because the method appends to the list it is given, as the tests expect.
    files.Clear();
    ClassLib_TELTAVAN.GetFilesListOfFolder(folder, true, files);
    Console.WriteLine("Files with subfolders: " + string.Join(", ", files.ConvertAll(f => f.Name)));
    // Per the tests, the source is recreated by name inside the destination, so the next listing
    // shows copy/data/a.txt and copy/data/sub/b.txt.
    ClassLib_TELTAVAN.CopyFolder(folder, Path.Combine(dir, "copy"));
    files.Clear();
    ClassLib_TELTAVAN.GetFilesListOfFolder(Path.Combine(dir, "copy"), true, files);
    Console.WriteLine("Copy: " + string.Join(", ", files.ConvertAll(f => Path.GetRelativePath(dir, f.FullName))));
    // The pattern has no capture group, so each separator and one optional following space are
    // dropped, giving "one | two | three".
    Console.WriteLine("Split: " + string.Join(" | ", ClassLib_TELTAVAN.SplitString("one, two;three", "[,;] ?").ToArray()));

    string ini = Path.Combine(dir, "settings.ini");
    ClassLib_TELTAVAN.WriteValueToINI("Server", "Host", "localhost", ini);
    ClassLib_TELTAVAN.WriteValueToINI("Server", "Port", "8080", ini);
    ClassLib_TELTAVAN.WriteValueToINI("User", "Name", "张三", ini);
    ClassLib_TELTAVAN.WriteValueToINI("User", "Lang", "zh-CN", ini);
    Console.WriteLine("User.Name: " + ClassLib_TELTAVAN.ReadeValueFromINI("User", "Name", ini));
    // Mail was never written, so this prints the library's fixed not-found string.
    Console.WriteLine("User.Mail: " + ClassLib_TELTAVAN.ReadeValueFromINI("User", "Mail", ini));
    Console.WriteLine("Sections: " + string.Join(", ", ClassLib_TELTAVAN.ReadSectionsFromINI(ini).ToArray()));
    Console.WriteLine("Keys of Server: " + string.Join(", ", ClassLib_TELTAVAN.ReadKeysFromINI("Server", ini).ToArray()));
    ClassLib_TELTAVAN.WriteValueToINI("Server", "Port", null, ini);
    // A null key removes the whole User section, and the null value above removed only Port, so
    // Server with key Host is left.
    ClassLib_TELTAVAN.WriteValueToINI("User", null, null, ini);
    Console.WriteLine("After deleting Server.Port and User: sections " + string.Join(", ", ClassLib_TELTAVAN.ReadSectionsFromINI(ini).ToArray())
        + "; keys of Server " + string.Join(", ", ClassLib_TELTAVAN.ReadKeysFromINI("Server", ini).ToArray()));
}
finally
{
    Directory.Delete(dir, true);
}
