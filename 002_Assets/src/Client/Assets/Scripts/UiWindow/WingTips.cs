using UnityEngine;

public class WingTips : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }

    public void SetData(int num, string name)
    {
        // Sets the label to the name, "+", and the number, for example "name+15".
        transform.Find("TipsLabel").GetComponent<UILabel>().text = name + "+" + num.ToString();
    }
}
