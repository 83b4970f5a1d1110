/*
 * Static helpers that parse text into numbers and arrays, pick or shuffle strings with
 * UnityEngine.Random, and insert separators into digit strings; unparseable text becomes 0 rather
 * than throwing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

//字符串, 数组的小工具
public class MyFunc {

	public static float StrToFloat(string str)
	{
		float f;
		if (str != null && float.TryParse(str.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out f))
			return f;
		return 0f;
	}

	public static int StrToInt(string str)
	{
		int n;
		if (str != null && int.TryParse(str.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
			return n;
		// Text like "3.7" fails the integer parse, so the float parse gives 3.7 and the cast
		// truncates it to 3.
		return (int)StrToFloat(str);
	}

	//从数组里随机取 count 个不同的字符串
	public static string[] GetSomeStringFromArray(string[] arr, int count)
	{
		List<string> pool = new List<string>(arr);
		List<string> result = new List<string>();
		while (result.Count < count && pool.Count > 0) {
			int i = UnityEngine.Random.Range(0, pool.Count);
			result.Add(pool[i]);
			// Removing the pick keeps every pick distinct; a count above arr.Length returns all of
			// arr in random order.
			pool.RemoveAt(i);
		}
		return result.ToArray();
	}

	//从右往左每 perIndex 个字符插入 insertStr, 如 1234567 -> 1,234,567
	public static string InsertStrPerIndex(string str, int perIndex, string insertStr)
	{
		if (str == null || perIndex <= 0)
			return str;
		// Working right to left keeps earlier insert positions valid: "1234567" with 3 inserts at
		// 4 then at 1, giving "1,234,567"; i reaching 0 adds no leading separator.
		for (int i = str.Length - perIndex; i > 0; i -= perIndex)
			str = str.Insert(i, insertStr);
		return str;
	}

	public static void FillFloatArrByStrAndSpaceChar(ref float[] arr, char separator, string str)
	{
		if (string.IsNullOrEmpty(str)) {
			arr = null;
			return;
		}
		string[] parts = str.Split(separator);
		arr = new float[parts.Length];
		for (int i = 0; i < parts.Length; i++)
			arr[i] = StrToFloat(parts[i]);
	}

	public static void FillIntArrByStrAndSpaceChar(ref int[] arr, char separator, string str)
	{
		if (string.IsNullOrEmpty(str)) {
			arr = null;
			return;
		}
		string[] parts = str.Split(separator);
		arr = new int[parts.Length];
		for (int i = 0; i < parts.Length; i++)
			arr[i] = StrToInt(parts[i]);
	}

	//打乱数组 arr[start..end] 的顺序
	public static void RoandomSortArr(ref string[] arr, int start, int end)
	{
		for (int i = end; i > start; i--) {
			// Range over ints excludes its maximum, so i + 1 lets an element stay in place.
			int j = UnityEngine.Random.Range(start, i + 1);
			string t = arr[i];
			arr[i] = arr[j];
			arr[j] = t;
		}
	}
}
