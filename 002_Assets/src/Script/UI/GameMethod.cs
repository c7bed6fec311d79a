/*
 * Stores a target GameObject and a message name so the message can be fired later through
 * SendMessage, optionally storing an argument first. Equals compares only the target and the name,
 * never the stored param.
 */
using UnityEngine;

public class GameMethod{

    public GameObject obj;
    public string method;
    public object param;

    public GameMethod(GameObject obj, string method)
    {
        this.method = method;
        this.obj = obj;
    }

    void SetResult(object result)
    {
        this.param = result;
    }

    public void Invoke(object param)
    {
        SetResult(param);
        Invoke();
    }

    public void Invoke()
    {
        if (this.obj == null)
            return;
        this.obj.SendMessage(method, param);
    }

    public bool Equals(GameMethod method)
    {
        if (this.obj != method.obj)
            return false;

        if (method.method != this.method)
            return false;

        return true;
    }
}
