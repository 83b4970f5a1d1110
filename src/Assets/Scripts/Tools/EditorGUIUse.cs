/*
 * Immediate-mode GUI helpers that draw a label and an input control in one GUILayout group and
 * write the edited value back through a ref parameter. Because they use GUILayout, they must run
 * during an OnGUI pass, and each Begin call is matched by its End call. The numeric variants turn
 * the value into text, show it in a TextArea and parse it back on every call. The limit variants
 * clamp after parsing, the slider pairs with a clamped field, and the vector variant edits an
 * "x,y,z" string through AnalyzeModelInfo.
 */
using UnityEngine;
public class EditorGUIUse : MonoBehaviour {


    /// <summary>
    /// This row is read-only: the text is shown as a label and nothing is written back.
    /// </summary>
    public static void DrawText(string lab, float widthText, string text)
    {
        GUILayout.BeginHorizontal();
        GUILayout.Label(lab, GUILayout.Width(widthText));
        GUILayout.Label(text);
        GUILayout.EndHorizontal();
    }

    public static void DrawText(string lab, float widthLab, ref string text, float widthText = 200)
    {
        GUILayout.BeginHorizontal();
        GUILayout.Label(lab, GUILayout.Width(widthLab));
        text = GUILayout.TextArea(text, GUILayout.Width(widthText));
        GUILayout.EndHorizontal();
    }

    public static void DrawText(string lab, float widthLab, ref int text, float widthText = 100)
    {
        GUILayout.BeginHorizontal();
        GUILayout.Label(lab, GUILayout.Width(widthLab));
        string stmp = text.ToString();
        stmp = GUILayout.TextArea(stmp, GUILayout.Width(widthText));
        // TryParse sets text to 0 when parsing fails, so clearing the field or typing "12a" makes
        // the value 0 straight away.
        int.TryParse(stmp, out text);
        GUILayout.EndHorizontal();
    }

    /// <summary>
    /// The same isHorizontal flag is checked again at the end, so the matching End call runs.
    /// </summary>
    public static void DrawText(string lab, float widthLab, ref float text, bool isHorizontal = true, float widthText = 100)
    {
        if (isHorizontal)
        {
            GUILayout.BeginHorizontal();
        }
        else
        {
            GUILayout.BeginVertical();
        }
        GUILayout.Label(lab, GUILayout.Width(widthLab));
        string stmp = text.ToString();
        stmp = GUILayout.TextArea(stmp, GUILayout.Width(widthText));
        float.TryParse(stmp, out text);
        if (isHorizontal)
        {
            GUILayout.EndHorizontal();
        }
        else
        {
            GUILayout.EndVertical();
        }
    }


    public static void DrawText(string lab, float widthLab, ref byte text, float widthText = 100)
    {
        GUILayout.BeginHorizontal();
        GUILayout.Label(lab, GUILayout.Width(widthLab));
        string stmp = text.ToString();
        stmp = GUILayout.TextArea(stmp, GUILayout.Width(widthText));
        // byte.TryParse also fails outside 0 to 255, so "300" or "-1" gives 0.
        byte.TryParse(stmp, out text);
        GUILayout.EndHorizontal();
    }

    public static void DrawText(string lab, float widthLab, ref bool text)
    {
        GUILayout.BeginHorizontal();
        GUILayout.Label(lab, GUILayout.Width(widthLab));
        text = GUILayout.Toggle(text,string.Empty);
        GUILayout.EndHorizontal();
    }

    public static void DrawTextLimitValue(string lab, float widthLab,ref int text,int minValue,int maxValue,float widthText = 100)
    {
        GUILayout.BeginHorizontal();
        GUILayout.Label(lab, GUILayout.Width(widthLab));
        string stmp = text.ToString();
        stmp = GUILayout.TextArea(stmp, GUILayout.Width(widthText));
        // The clamp runs after parsing, so with a range of 1 to 10, "abc" parses to 0 and ends as
        // 1, and "15" ends as 10.
        int.TryParse(stmp, out text);
        GUILayout.EndHorizontal();
        if (text < minValue)
        {
            text = minValue;
        }
        else if (text > maxValue)
        {
            text = maxValue;
        }
    }

    public static void DrawTextLimitValue(string lab, float widthLab, ref float text,float minValue,float maxValue, float widthText = 100)
    {
        GUILayout.BeginHorizontal();
        GUILayout.Label(lab, GUILayout.Width(widthLab));
        string stmp = text.ToString();
        stmp = GUILayout.TextArea(stmp, GUILayout.Width(widthText));
        float.TryParse(stmp, out text);
        GUILayout.EndHorizontal();
        if (text < minValue)
        {
            text = minValue;
        }
        else if (text > maxValue)
        {
            text = maxValue;
        }
    }

    public static void DrawHorizontalSlider(string lab, float widthLab, ref float text, float minValue, float maxValue, float widthText = 100)
    {
        GUILayout.BeginHorizontal();
        GUILayout.Label(lab, GUILayout.Width(widthLab));
        text = GUILayout.HorizontalSlider(text, minValue, maxValue, GUILayout.Width(100));
        // The text field gets the value the slider set in this same call, and the empty,
        // zero-width label leaves only the two controls in the row.
        DrawTextLimitValue(string.Empty, 0, ref text, minValue, maxValue, 100);
        GUILayout.EndHorizontal();
    }

    public static void DrawVectorStringText(string lab, float widthLab, ref string text, float widthText = 50)
    {
        // Malformed text shows as zeros through StrToVector's fallback. Because text is rebuilt
        // with VectorToStr on every call, it is rewritten in fixed-point form even when nothing is
        // edited.
        Vector3 result = AnalyzeModelInfo.StrToVector(text);
        GUILayout.BeginHorizontal();
        GUILayout.Label(lab, GUILayout.Width(widthLab));
        string tmp = result.x.ToString();
        tmp = GUILayout.TextArea(tmp, GUILayout.Width(widthText));
        result.x = AnalyzeModelInfo.StrToFloat(tmp);
        string tmp2 = result.y.ToString();
        tmp2 = GUILayout.TextArea(tmp2, GUILayout.Width(widthText));
        result.y = AnalyzeModelInfo.StrToFloat(tmp2);
        string tmp3 = result.z.ToString();
        tmp3 = GUILayout.TextArea(tmp3, GUILayout.Width(widthText));
        result.z = AnalyzeModelInfo.StrToFloat(tmp3);
        text = AnalyzeModelInfo.VectorToStr(result);
        GUILayout.EndHorizontal();
    }
}
