/*
 * Keeps at most one help panel visible, chosen by help mode from the children of this object.
 * Start fills the mode-to-panel table by child name, so it must run before Mode is set to anything
 * but None. Setting Mode hides the panel that is shown and shows the new one. NextTopic moves Mode
 * along fixed chains of topics.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts;

public class Help : MonoBehaviour {
    GameObject current;
    HelpMode mode;
    readonly Dictionary<HelpMode, GameObject> entries = new Dictionary<HelpMode, GameObject>();
    public HelpMode Mode
    {
        get { return mode; }
        set
        {
            // Returning on an unchanged value keeps the shown panel from being hidden, and it also
            // covers None set again on None.
            if (mode == value) return;
            mode = value;

            if(current!=null) current.SetActive(false);

            // Any mode other than None must be one of the nine keys added in Start, because the
            // dictionary lookup has no fallback.
            if (mode != HelpMode.None)
            {
                current = entries[mode];
                current.SetActive(true);
            }
            else current = null;
        }
    }

    // Use this for initialization
    public void Start() {
        entries[HelpMode.System] = transform.Find("system").gameObject;
        entries[HelpMode.Controls] = transform.Find("controls").gameObject;
        entries[HelpMode.Exit] = transform.Find("exit").gameObject;
        entries[HelpMode.Coins] = transform.Find("collect").gameObject;
        entries[HelpMode.Food] = transform.Find("eat").gameObject;
        entries[HelpMode.Zoom] = transform.Find("zoom").gameObject;
        entries[HelpMode.Touch_Rotation] = transform.Find("touch_rotation").gameObject;
        entries[HelpMode.Touch_Look] = transform.Find("touch_look").gameObject;
        entries[HelpMode.Touch_Center] = transform.Find("touch_center").gameObject;
    }


    /// <summary>
    /// Chains run System, Touch_Rotation, Touch_Look, Touch_Center, Coins, Food, None, and
    /// Controls, Coins, Food, None; Food, Exit, Zoom and None fall to the default and close help.
    /// </summary>
    public void NextTopic()
    {
        switch(Mode)
        {
            case HelpMode.System: Mode = HelpMode.Touch_Rotation;break;
            case HelpMode.Controls: Mode = HelpMode.Coins;break;
            case HelpMode.Coins: Mode = HelpMode.Food;break;
            case HelpMode.Touch_Rotation: Mode = HelpMode.Touch_Look;break;
            case HelpMode.Touch_Look: Mode = HelpMode.Touch_Center;break;
            case HelpMode.Touch_Center: Mode = HelpMode.Coins;break;
            default: Mode = HelpMode.None;break;
        }
    }
}
