/*
 * Shows the object, writes the level as "Lv " plus the given text, and restarts the attached
 * legacy Animation from its start if one exists.
 */
using UnityEngine;

/// <summary>
/// 结算界面的用户升级提示
/// </summary>
public class MyUIGameResultUserLevelUp : MonoBehaviour
{
    public UILabel levelLabel;

    public void showUserLevelUp(string level)
    {
        gameObject.SetActive(true);
        levelLabel.text = "Lv " + level;
        Animation ani = animation;
        if (ani)
        {
            ani.Stop();
            ani.Play();
        }
    }
}
