/*
 * Fills four labels with the hp, sta, atk and def values that TitleMgr.GetAttributes gives for a
 * title, each after a localized caption.
 */
using System.Text;
using UnityEngine;


public class TitleAttribute : MonoBehaviour
{
    public UILabel hpLabel;
    public UILabel staLabel;
    public UILabel atkLabel;
    public UILabel defLabel;
    private void Awake()
    {
        if (hpLabel == null || staLabel == null || atkLabel == null || defLabel == null)
        {
            if (Global.DEBUG)
                Debug.LogError("titleAttribute bind error");
            return;
        }
    }


    public void Init(int titleId)
    {
        TitleMgr titleMgr = GameManager.Instance.TitleMgr;
        CharacterAttributesMin attributes = titleMgr.GetAttributes(titleId);
        // Without attributes, the labels keep their previous text.
        if (attributes == null)
        {
            return;
        }
        // The shared builder is cleared before each label. Values are rounded up, e.g. 12.1
        // becomes 13.
        StringBuilder sb = Global.defaultStringBuilder;

        sb.Clear();
        hpLabel.text = sb.Append(LanUtil.GetLanStr(10)).AppendNumber(Mathf.CeilToInt(attributes.hp)).ToString();
        sb.Clear();
        staLabel.text = sb.Append(LanUtil.GetLanStr(15)).AppendNumber(Mathf.CeilToInt(attributes.sta)).ToString();
        sb.Clear();
        atkLabel.text = sb.Append(LanUtil.GetLanStr(12)).AppendNumber(Mathf.CeilToInt(attributes.atk)).ToString();
        sb.Clear();
        defLabel.text = sb.Append(LanUtil.GetLanStr(14)).AppendNumber(Mathf.CeilToInt(attributes.def)).ToString();
    }
}
