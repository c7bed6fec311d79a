// Stand-in for the NGUI plug-in: UIWidget keeps what is set (colour, alpha, size, depth) and draws nothing.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;
    public int depth;

    public float alpha { get { return color.a; } set { color.a = value; } }
}
