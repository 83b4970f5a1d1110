/*
 * Reads and writes UTF-8 text files in a UserData folder under the app's persistent data path, and
 * loads text assets from Resources, either one by path or all under a folder. A missing file or
 * asset gives null instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

//本地文件: 用户数据 (persistentDataPath/UserData 下的文本文件) 和 Resources 里的文本
public class MyFileManager
{
	private const string userDataDir = "UserData";

	protected static string userDataPath(string filename)
	{
		return Path.Combine(Application.persistentDataPath, userDataDir, filename);
	}

	public static string readContentFromUserDataWithFilename(string filename)
	{
		string path = userDataPath(filename);
		// A missing file returns null, so callers must treat null as no saved data.
		if (!File.Exists(path))
		{
			return null;
		}
		return File.ReadAllText(path, Encoding.UTF8);
	}

	public static void writeContentToUserDataWithFilename(string content, string filename)
	{
		string path = userDataPath(filename);
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		// Null content is written as an empty file, and UTF8Encoding(false) writes no byte-order
		// mark.
		File.WriteAllText(path, content == null ? string.Empty : content, new UTF8Encoding(false));
	}

	//Resources 里的文本, 如 "LevelData/roadData.txt"
	public static string readContentFromAppWithFilename(string filename)
	{
		string path = filename;
		int dot = path.LastIndexOf('.');
		// Resources.Load takes paths without an extension, so the part after the last dot is cut
		// only when that dot comes after the last slash. For example, 'LevelData/roadData.txt'
		// becomes 'LevelData/roadData'.
		if (dot > path.LastIndexOf('/'))
		{
			path = path.Substring(0, dot);
		}
		TextAsset ta = Resources.Load(path, typeof(TextAsset)) as TextAsset;
		return (ta == null) ? null : ta.text;
	}

	//Resources 目录下所有文本的内容
	public static string[] ResourceLoadTxtDir(string dir)
	{
		UnityEngine.Object[] files = Resources.LoadAll(dir, typeof(TextAsset));
		List<string> list = new List<string>();
		foreach (UnityEngine.Object o in files)
		{
			TextAsset ta = o as TextAsset;
			if (ta != null)
			{
				list.Add(ta.text);
			}
		}
		return list.ToArray();
	}
}
