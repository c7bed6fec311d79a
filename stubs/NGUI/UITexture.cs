// Stand-in for the NGUI plug-in: UITexture keeps the texture it is given and draws nothing.
using UnityEngine;

public class UITexture : UIWidget
{
    public Texture mainTexture { get; set; }
}
