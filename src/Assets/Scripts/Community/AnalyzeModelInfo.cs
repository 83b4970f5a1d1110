/*
 * Converts between comma-separated "x,y,z" strings and Vector3 values, parses numbers leniently,
 * splits a message that ends in integer fields, and reorders dictionaries by key. StrToVector uses
 * StrToFloat for each part, and AnalyzeCrashMsg uses StrToVector for its leading text. The three
 * dictionary methods share one shape: copy the entries, bubble-sort a key list, clear the caller's
 * dictionary and re-insert the entries in ascending key order. Every method is static and no state
 * is kept.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class AnalyzeModelInfo {

    #region Analyze Startup Info
    /// <summary>
    /// Splits on the first two commas, and the third part takes the rest of the string. A part that
    /// fails to parse becomes 0, so "1,x,3" gives (1,0,3). With fewer than two commas, IndexOf
    /// returns -1 and Substring throws. The catch then returns Vector3.zero, which is also the
    /// result for a null string.
    /// </summary>
    public static Vector3 StrToVector(string VectorString)
    {
        try
        {
            float[] Float = new float[3];
            int SubIndex = 0;
            int LastIndex = 0;
            for (int index = 0; index < 3; ++index)
            {
                if (index == 2)
                    LastIndex = VectorString.Length;
                else
                    LastIndex = VectorString.IndexOf(',', SubIndex);
                Float[index] = StrToFloat(VectorString.Substring(SubIndex, LastIndex - SubIndex));
                SubIndex = LastIndex + 1;
            }
            return new Vector3(Float[0], Float[1], Float[2]);
        }
        catch
        {
            return Vector3.zero;
        }
    }
    public static string VectorToStr(Vector3 vct)
    {
        // The "f" format writes each part in fixed-point form, in the comma-separated shape that
        // StrToVector reads back.
        return string.Format("{0:f},{1:f},{2:f}", vct.x, vct.y, vct.z);
    }

    public static float StrToFloat(string FloatString)
    {
        // Null, empty and text that float.TryParse rejects under the current culture all return 0,
        // so callers cannot tell bad input from a real zero.
        if (FloatString == string.Empty || FloatString == null) return 0.0f;
        if (FloatString.Length > 0)
        {
            float userResult;
            if(float.TryParse(FloatString, out userResult))
            {
                return userResult;
            }
            else
            {
                return 0.0f;
            }
        }
        else
        {
            return 0.0f;
        }
    }

    public static int StrToInt(string IntString)
    {
        // Unlike StrToFloat, there is no null check, so a null argument throws at .Length. Empty
        // text, non-integer text and values outside the int range return 0.
        if (IntString.Length > 0)
        {
            int userResult;
            if (int.TryParse(IntString, out userResult))
            {
                return userResult;
            }
            else
            {
                return 0;
            }
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Reads the message from the right. The last three fields are type, dot and isMakeGift, and
    /// all text before them is the vector. For "1.5,2,3,0,4,7" (length 13), the commas at 11, 9 and
    /// 7 give type 7, dot 4 and isMakeGift 0, and the first 7 characters give (1.5,2,3).
    /// </summary>
    public static void AnalyzeCrashMsg(string msg, ref int type, ref int dot, ref int isMakeGift, ref Vector3 vct)
    {
        int total = msg.Length;
        int index = 0;
        // dotTmp is one more than the number of characters already used from the right end,
        // counting fields and commas, so msg.Length - total - dotTmp is the width of the field
        // after the comma at total.
        int dotTmp = 0;
        dotTmp += index + 1;
        total = msg.LastIndexOf(",", total - 1);
        index = msg.Length - total - dotTmp;
        // int.Parse throws on a non-integer field and nothing here catches it, so the ref values
        // already assigned stay changed.
        type = int.Parse(msg.Substring(total + 1, index));

        dotTmp += index + 1;
        total = msg.LastIndexOf(",", total - 1);
        index = msg.Length - total - dotTmp;
        dot = int.Parse(msg.Substring(total + 1, index));

        dotTmp += index + 1;
        total = msg.LastIndexOf(",", total - 1);
        index = msg.Length - total - dotTmp;
        isMakeGift = int.Parse(msg.Substring(total + 1, index));

        vct = StrToVector(msg.Substring(0, total));
    }
    
    #endregion

    #region 字典操作

    public static  void DicSortInt(Dictionary<int, object> dictionary)
    {
        try
        {
            List<int> keys = new List<int>();
            Dictionary<int, object> tmpDic = new Dictionary<int, object>();
            foreach (int k in dictionary.Keys)
            {
                keys.Add(k);
                tmpDic.Add(k, dictionary[k]);
            }
            // flag stays 0 after a pass with no swaps, which ends the sort early, so input that is
            // already sorted costs one pass.
            int flag = 1;
            int i, j;
            int len = keys.Count;
            for (i = 1; i < len && flag == 1; i++)
            {
                flag = 0;
                for (j = 0; j < len - i; j++)
                {
                    int temp;
                    int left = keys[j];
                    int right = keys[j + 1];
                    if (left > right)
                    {
                        flag = 1;
                        temp = keys[j];
                        keys[j] = keys[j + 1];
                        keys[j + 1] = temp;
                    }
                }
            }

            // The caller's own dictionary is rebuilt in place from tmpDic. For each sorted key,
            // the copy is scanned for the matching entry.
            dictionary.Clear();
            for (int x = 0; x < len; x++)
            {
                foreach (int k in tmpDic.Keys)
                {
                    int str = keys[x];
                    if (k.Equals(str) && !dictionary.ContainsKey(k))
                    {
                        dictionary.Add(k, tmpDic[k]);
                    }
                }
            }
        }
        catch { }
    }

    /// <summary>
    /// Follows the same steps as DicSortInt with float keys, so keys {2.5, -1, 0} are re-inserted
    /// as -1, 0, 2.5.
    /// </summary>
    public static void DisSortFloat(Dictionary<float, object> dictionary)
    {
        try
        {
            List<float> keys = new List<float>();
            Dictionary<float, object> tmpDic = new Dictionary<float, object>();
            foreach (float k in dictionary.Keys)
            {
                keys.Add(k);
                tmpDic.Add(k, dictionary[k]);
            }
            int flag = 1;
            int i, j;
            int len = keys.Count;
            for (i = 1; i < len && flag == 1; i++)
            {
                flag = 0;
                for (j = 0; j < len - i; j++)
                {
                    float temp;
                    float left = keys[j];
                    float right = keys[j + 1];
                    if (left > right)
                    {
                        flag = 1;
                        temp = keys[j];
                        keys[j] = keys[j + 1];
                        keys[j + 1] = temp;
                    }
                }
            }

            dictionary.Clear();
            for (int x = 0; x < len; x++)
            {
                foreach (float k in tmpDic.Keys)
                {
                    float str = keys[x];
                    if (k.Equals(str) && !dictionary.ContainsKey(k))
                    {
                        dictionary.Add(k, tmpDic[k]);
                    }
                }
            }
        }
        catch { }
    }

    /// <summary>
    /// Orders keys of the form "&lt;integer&gt;+&lt;rest&gt;" by the number before the first '+',
    /// so {"10+a","2+b"} become "2+b","10+a". A key without '+', or with a non-integer prefix,
    /// throws in the first loop. The catch swallows it before Clear runs, so the dictionary is left
    /// unchanged.
    /// </summary>
    public static void DisSortString(Dictionary<string, object> dictionary)
    {
        try
        {
            List<int> keys = new List<int>();
            Dictionary<string, object> tmpDic = new Dictionary<string, object>();
            foreach (string k in dictionary.Keys)
            {
                int key = Convert.ToInt32(k.Substring(0, k.IndexOf("+")));
                keys.Add(key);
                tmpDic.Add(k, dictionary[k]);
            }

            int flag = 1;
            int i, j;
            int len = keys.Count;
            for (i = 1; i < len && flag == 1; i++)
            {
                flag = 0;
                for (j = 0; j < len - i; j++)
                {
                    int temp;
                    int left = keys[j];
                    int right = keys[j + 1];
                    if (left > right)
                    {
                        flag = 1;
                        temp = keys[j];
                        keys[j] = keys[j + 1];
                        keys[j + 1] = temp;
                    }
                }
            }

            dictionary.Clear();
            for (int x = 0; x < len; x++)
            {
                foreach (string k in tmpDic.Keys)
                {
                    string str = keys[x].ToString();
                    // The trailing '+' stops "1+" from matching "10+x". A prefix shared by several
                    // keys appears more than once in keys, and ContainsKey stops those entries
                    // from being added again.
                    if (k.StartsWith(string.Format("{0}+", str)) && !dictionary.ContainsKey(k))
                    {
                        dictionary.Add(k, tmpDic[k]);
                    }
                }
            }
        }
        catch { }
    }
    #endregion

}
