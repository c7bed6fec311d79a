using UnityEngine;

/// <summary>A floor of the tower panel: its number, and whether it is passed, the current one, or locked.</summary>
public class TowerUILayer : MonoBehaviour
{
    public enum State
    {
        Lock,
        Curr,
        Pass,
    }

    public UILabel m_lbl_layer;
    public UISprite m_spt_state;
    public int Layer;
    public State CurState;

    public void SetData(int layer, State state)
    {
        Layer = layer;
        CurState = state;
        m_lbl_layer.text = string.Format("第{0}层", layer);
        m_spt_state.spriteName = state == State.Pass ? "tower_pass" : state == State.Curr ? "tower_curr" : "tower_lock";
    }
}
