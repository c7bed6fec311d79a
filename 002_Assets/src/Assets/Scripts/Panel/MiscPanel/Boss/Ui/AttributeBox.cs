/*
 * Shows a titled attribute tooltip and places it beside a reference transform within configured
 * bounds. SetAttributes fills the title, the active tag and one line per attribute, and
 * AdjustPosition picks a side for the box.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using ZalvaNo;
public class AttributeBox : MonoBehaviour
{
    public UILabel m_title;
    public UILabel m_content;
    public UILabel m_activeTip;

    public Vector2 m_limitTopLeft;
    public Vector2 m_limitBottomRight;

    public int m_offset_x = 150;
    public int m_offset_y = 60;

    public void SetAttributes(string title, List<Attribute> attrs, bool isActive)
    {
        // A null or empty title falls back to the default heading.
        if (string.IsNullOrEmpty(title))
        {
            title = "属性加成";
        }
        m_title.text = title;
        m_activeTip.text = isActive ? "[00ff00][已激活]" : "[ff0000][未激活]";

        StringBuilder sb = new StringBuilder();
        // Each attribute becomes "name：[00ff00]value[-]" plus a newline, so the content ends with
        // a trailing newline.
        for (int i = 0, imax = attrs.Count; i < imax; i++)
        {
            sb.Append(attrs[i].name);
            sb.Append("：");
            sb.Append("[00ff00]");
            sb.Append(attrs[i].value);
            sb.Append("[-]");
            sb.Append("\n");
        }
        m_content.text = sb.ToString();
    }

    public void AdjustPosition(Transform reference)
    {
        if (reference != null)
        {
            float posX = reference.localPosition.x;
            float posY = reference.localPosition.y;

            // Prefers the right side and falls back to the left. For example, posX 100, offset 150
            // and a right limit of 300 gives 250; if neither side fits, x stays at the reference
            // position.
            if (posX + m_offset_x < m_limitBottomRight.x)
            {
                posX += m_offset_x;
            }
            else if (posX - m_offset_x > m_limitTopLeft.x)
            {
                posX -= m_offset_x;
            }
            // Prefers moving down and falls back to up; if neither fits, y stays at the reference
            // position.
            if (posY - m_offset_y > m_limitBottomRight.y)
            {
                posY -= m_offset_y;
            }
            else if (posY + m_offset_y < m_limitTopLeft.y)
            {
                posY += m_offset_y;
            }
            transform.localPosition = new Vector3(posX, posY);
        }
    }

    public class Attribute
    {
        public string name;
        public string value;
        public Attribute(string name, string value)
        {
            this.name = name;
            this.value = value;
        }
    }
}
