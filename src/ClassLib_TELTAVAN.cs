/*
 * Wraps the kernel32 private-profile functions and a few file-system helpers as static methods for
 * reading and writing INI files, listing or copying folders, and splitting strings by regex. The
 * INI methods keep no state, since each call hands the path straight to Windows. The section and
 * key readers share one loop that splits a byte buffer of zero-separated names, while the folder
 * methods recurse through subdirectories.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace MyClassLib_teltavan
{
    public class ClassLib_TELTAVAN
    {
        // API函数声明，读写ini文件

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, int nSize, string lpFileName);
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFileName);
        [DllImport("Kernel32")]     //返回取得字符串缓冲区的长度
        private static extern int GetPrivateProfileSectionNamesA(byte[] buffer, int iLen, string fileName);
        [DllImport("Kernel32")]     //返回取得字符串缓冲区的长度
        private static extern int GetPrivateProfileStringA(string strSection, string strKeyName, string sDefault, byte[] buffer, int nSize, string strFileName);

        // INI文件读写方法
        /// <summary>
        /// 从ini文件读取相应的值
        /// </summary>
        /// <param name="SectionName">ini文件中的段落名称(如 [TypeName] )</param>
        /// <param name="KeyName">ini文件中的关键字(就是等号左边的名称)</param>
        /// <param name="filePath">INI文件的完整的路径和名称。</param>
        /// <returns>返回ini文件中指定的Value值，如果值不存在，将返回"读取不到值"。</returns>
        public static string ReadeValueFromINI(string SectionName, string KeyName, string filePath)
        {
            // The 65535-character capacity caps the value returned. A missing section or key
            // yields the default text passed next, so callers cannot tell it apart from a stored
            // value equal to that text.
            StringBuilder temp = new StringBuilder(65535);
            GetPrivateProfileString(SectionName, KeyName, "读取不到值", temp, temp.Capacity, filePath);
            return temp.ToString();
        }
        /// <summary>
        ///  向ini文件写入相应的值
        /// </summary>
        /// <param name="SectionName">ini文件中的段落名称(如 [TypeName] )</param>
        /// <param name="KeyName">ini文件中的关键字(就是等号左边的名称)</param>
        /// <param name="str_Value"> 这次设置的指定的Value的值 </param>
        /// <param name="filePath">INI文件的完整的路径和名称。</param>
        public static void WriteValueToINI(string SectionName, string KeyName, string str_Value, string filePath)    //将值表达到Ini文件中
        {
            // Windows creates the file, section or key as needed; a null value deletes the key and
            // a null key deletes the section.
            WritePrivateProfileString(SectionName, KeyName, str_Value, filePath);
        }

        /// INI文件读操作方法 
        /// 返回一个数组，里面装的是 INI 文件中所有的 Section 名
        public static ArrayList ReadSectionsFromINI(string filePath)
        {
            byte[] buffer = new byte[65535];
            // GetUpperBound(0) is 65534, one less than the array length. Names come back each
            // ended by a zero byte, and bufLen counts the bytes before the final terminator.
            int bufLen = GetPrivateProfileSectionNamesA(buffer, buffer.GetUpperBound(0), filePath);
            int i = 0, j;
            ArrayList result = new ArrayList();
            if (bufLen > 0)
            {
                i = 0; j = 0;
                // j marks where the current name starts, and each zero byte at i closes the slice
                // j..i-1, so "A\0BC\0" gives "A" then "BC"; blank slices are dropped.
                while (i < bufLen)
                {
                    if (buffer[i] == 0)
                    {
                        string s1 = Encoding.Default.GetString(buffer, j, i - j).Trim();
                        j = i + 1;
                        if (s1 != "") result.Add(s1);
                    }
                    i++;
                }
            }
            return result;
        }
        /// INI文件读操作方法 
        /// 返回一个数组，里面装的是 INI 文件中[strSectionName]Section 的所有的 key 名
        public static ArrayList ReadKeysFromINI(string sectionName, string fPath)
        {
            byte[] buffer = new byte[5120];
            // A null key name makes Windows list every key of the section in the same
            // zero-separated layout, which the loop below splits; a missing section gives bufLen 0
            // and an empty list.
            int bufLen = GetPrivateProfileStringA(sectionName, null, "", buffer, buffer.GetUpperBound(0), fPath);
            int i = 0, j;
            ArrayList result = new ArrayList();
            if (bufLen > 0)
            {
                i = 0; j = 0;
                while (i < bufLen)
                {
                    if (buffer[i] == 0)
                    {
                        string s1 = Encoding.Default.GetString(buffer, j, i - j).Trim();
                        j = i + 1;
                        if (s1 != "") result.Add(s1);
                    }
                    i++;
                }
            }
            return result;
        }

        // 文件操作方法
        /// <summary>
        /// 获取文件夹下面所有文件列表（可选是否包含子文件夹）
        /// </summary>
        public static void GetFilesListOfFolder(string str_path, bool b_Sub, List<FileInfo> l_files)
        {
            // Files are appended to the caller's list, so repeated calls accumulate, with each
            // folder's files listed before its subfolders'.
            DirectoryInfo di = new DirectoryInfo(str_path);
            foreach (FileInfo file in di.GetFiles())
            {
                l_files.Add(file);
            }
            if (b_Sub)
            {
                foreach (DirectoryInfo d in di.GetDirectories())
                {
                    GetFilesListOfFolder(d.FullName, true, l_files);
                }
            }
        }

        /// <summary>
        /// Recreates sourceFolder by name inside targetPath, so copying C:\a\src into D:\out fills
        /// D:\out\src.
        /// </summary>
        public static void CopyFolder(string sourceFolder, string targetPath)
        {
            string str_targetPath = "";
            DirectoryInfo di = new DirectoryInfo(sourceFolder);
            str_targetPath = Path.Combine(targetPath, di.Name);
            //目标目录不存在则创建
            if (!Directory.Exists(str_targetPath))
                Directory.CreateDirectory(str_targetPath);
            foreach (FileInfo file in di.GetFiles())
            {
                string fileDest = Path.Combine(str_targetPath, file.Name);
                // File.Copy without overwrite throws on an existing destination, so that file is
                // deleted first.
                if (File.Exists(fileDest))
                    File.Delete(fileDest);
                File.Copy(file.FullName, fileDest);
            }
            foreach (DirectoryInfo d in di.GetDirectories())
            {
                // Each subfolder goes into the folder just made, rebuilding the tree level by
                // level.
                CopyFolder(d.FullName, str_targetPath);
            }
        }

        /// 这个函数将一个字符串拆分成字符串数列
        public static ArrayList SplitString(string str_source, string str_patternRegx)
        {
            ArrayList strings = new ArrayList();
            // Regex.Split keeps empty strings at the ends and between adjacent matches, and they
            // are copied over unchanged.
            string[] tempArray = Regex.Split(str_source, str_patternRegx);
            foreach (string s in tempArray)
            {
                strings.Add(s);
            }
            return strings;
        }
    }
}
