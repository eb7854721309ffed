/*
 * Tests INI reading and writing against a per-test temp file, checking value lookup, listing
 * order, and deletion through null arguments.
 */
using System;
using System.IO;
using MyClassLib_teltavan;
using Xunit;

public class IniTests : IDisposable
{
    /// <summary>
    /// GetTempFileName creates an empty file, so each test starts from a blank INI.
    /// </summary>
    readonly string ini = Path.GetTempFileName();

    public void Dispose() => File.Delete(ini);

    [Fact]
    public void WrittenValuesReadBackAndRewriteReplaces()
    {
        ClassLib_TELTAVAN.WriteValueToINI("Server", "Port", "80", ini);
        ClassLib_TELTAVAN.WriteValueToINI("用户", "名字", "张三", ini);
        // Only case differs from the first write, and the read below gets "8080", so section and
        // key names match case-insensitively.
        ClassLib_TELTAVAN.WriteValueToINI("server", "PORT", "8080", ini);
        Assert.Equal("8080", ClassLib_TELTAVAN.ReadeValueFromINI("Server", "Port", ini));
        Assert.Equal("张三", ClassLib_TELTAVAN.ReadeValueFromINI("用户", "名字", ini));
        Assert.Equal("读取不到值", ClassLib_TELTAVAN.ReadeValueFromINI("Server", "Host", ini));
        // A missing key and a missing section both yield the same fixed string.
        Assert.Equal("读取不到值", ClassLib_TELTAVAN.ReadeValueFromINI("Missing", "Port", ini));
    }

    [Fact]
    public void SectionsAndKeysAreListedInFileOrder()
    {
        // "z = 1" is listed as "z", and the "; a=comment" line is skipped.
        File.WriteAllText(ini, "[B]\nz = 1\n; a=comment\na=2\n[A]\ny=3\n");
        Assert.Equal(new object[] { "B", "A" }, ClassLib_TELTAVAN.ReadSectionsFromINI(ini).ToArray());
        Assert.Equal(new object[] { "z", "a" }, ClassLib_TELTAVAN.ReadKeysFromINI("B", ini).ToArray());
    }

    [Fact]
    public void NullValueRemovesKeyAndNullKeyRemovesSection()
    {
        File.WriteAllText(ini, "; top\n[A]\nx=1\ny=2\n\n[B]\nz=3\n[C]\nw=4\n");
        ClassLib_TELTAVAN.WriteValueToINI("A", "x", null, ini);
        ClassLib_TELTAVAN.WriteValueToINI("B", null, null, ini);
        ClassLib_TELTAVAN.WriteValueToINI("A", "v", "5", ini);
        // x and section B disappear, and v is added after A's last key, before the blank line.
        Assert.Equal("; top\n[A]\ny=2\nv=5\n\n[C]\nw=4\n", File.ReadAllText(ini));
    }
}
