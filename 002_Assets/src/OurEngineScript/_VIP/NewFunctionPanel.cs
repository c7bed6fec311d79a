/*
 * Stacks achievement-success notices under itemTran for characters of level 50 and above. ParseMsg
 * creates one card per message. If the stack is empty, cards go to itemAll, and LateRunAll adds
 * them all at once before ShowAllItem raises the stack. If the stack already holds cards, they go
 * to itemList, and LateRun feeds one every timer2 seconds into RealAddNotice, which slides the
 * card up. Either path waits three seconds and sets isDestroy, and Update then removes one card
 * every timer seconds until ClearAllItem resets everything. The field curNum is kept equal to the
 * length of itemList1 by every add and remove.
 */
using UnityEngine;
using System.Collections;
using ZalvaNo;
using System.Collections.Generic;
using System.IO;
using System;


public class NewFunctionPanel : MonoBehaviour
{

    public GameObject prefab;
    public Transform itemTran;
    private int curNum;
    private bool isDestroy = false;
    private static NewFunctionPanel _newFunPanel;

    private Queue<GameObject> itemAll = new Queue<GameObject>();

    private Queue<GameObject> itemList = new Queue<GameObject>();

    private List<GameObject> itemList1 = new List<GameObject>();

    private float speed = 30;
    private float waitForTime = 1f;
    /// <summary>
    /// The height a new card slides up to before it joins the stack.
    /// </summary>
    private float targetNum = 284;
    /// <summary>
    /// The vertical spacing between stacked cards; the stack is raised by this amount for each card
    /// held.
    /// </summary>
    private float height = 88;
    private float time;
    private float time2;
    private float itemX = -5f;

    /// <summary>
    /// The interval between removals once isDestroy is set.
    /// </summary>
    private float timer = 0.5f;
    /// <summary>
    /// The interval between cards taken from the itemList queue.
    /// </summary>
    private float timer2 = 0.7f;

    public static NewFunctionPanel Instance
    {
        get { return NewFunctionPanel._newFunPanel; }
        private set { }
    }


    void Awake()
    {
        MsgDispatch.AddListener((int)MSG_RECV.MSG_UI_INFO, AddNotice);

        NewFunctionPanel._newFunPanel = this;

    }

    void OnDestroy()
    {
        MsgDispatch.RemoveListener((int)MSG_RECV.MSG_UI_INFO, AddNotice);
    }

    void Update()
    {
        // Queued cards are fed even while removals are running, since ParseMsg clears isDestroy
        // when a new card arrives.
        LateRun();

        if (isDestroy)
        {
            time += Time.deltaTime;
            if (time >= timer)
            {
                DestroyItem();
                time = 0f;
            }
        }
    }

    private void AddNotice(object param)
    {
        // Characters below level 50 get no notice, and their messages are not parsed at all.
        if (Global.mInterClient.mMainCharacter.mLevel < 50)
        {
            return;
        }
        Dictionary<object, object> dict = (Dictionary<object, object>)param;

        int wndID = (int)dict["windowid"];
        int talkID = (int)dict["talkid"];

        if (wndID == (int)Achieve.WND_ID_LIST.WND_ID_ACHIEVE)
        {
            if (talkID == (int)Achieve.ACHIEVE_TALK_LIST.TALK_ACHIEVE_SUCCESS)
            {
                object obj;
                if (dict.TryGetValue("msg", out obj) && obj != null)
                {
                    Stream msg = (Stream)obj;
                    ParseMsg(msg);
                }
            }
        }

    }

    private void ParseMsg(Stream stream)
    {
        Achieve.Msg_S_C_Achieve_Success tembPoint = Global.ProtoDeserialize<Achieve.Msg_S_C_Achieve_Success>(stream);
        // The card is created as a child of the panel and is only moved under itemTran once its
        // placement is done.
        GameObject instance = (GameObject)UnityEngine.Object.Instantiate(prefab, this.transform.position, this.transform.rotation);
        instance.GetComponent<NewFunctionNotice>().SetData(tembPoint.nIcon, tembPoint.strContent);
        instance.transform.parent = this.transform;
        instance.transform.localScale = Vector3.one;
        instance.transform.localPosition = new Vector3(itemX, 0, 0);

        // These coroutines are all started by name, which is what lets these string calls stop
        // them before the card is placed.
        StopCoroutine("LateRunAll");
        StopCoroutine("ShowAllItem");
        StopCoroutine("RealAddNotice");
        
        // A new arrival resets both timers and cancels pending removal, so the three-second
        // display restarts.
        this.isDestroy = false;
        time = 0f;
        time2 = 0f;
        // Children under itemTran mean a stack is showing, so the card waits its turn in the
        // one-at-a-time queue.
        if (itemTran.childCount > 0)
        {
            itemList.Enqueue(instance);
        }
        else
        {
            itemAll.Enqueue(instance);
            StopCoroutine("LateRunAll");
            // StartCoroutine would fail on an inactive object, so in that case the card just stays
            // in itemAll.
            if (this.gameObject.activeInHierarchy)
            {
                StartCoroutine("LateRunAll");
            }
        }

    }

    /// <summary>
    /// After a 0.5 second delay, each pending card is placed at the slide height and counted. The
    /// stack is then set one spacing above the last count before ShowAllItem animates it.
    /// </summary>
    IEnumerator LateRunAll()
    {
        yield return new WaitForSeconds(0.5f);
        while (itemAll.Count > 0)
        {
            itemList1.Add(itemAll.Dequeue());
            curNum++;
            itemList1[itemList1.Count - 1].transform.localPosition = new Vector3(itemX, targetNum, 0);
            itemTran.localPosition = new Vector3(0, height * (curNum + 1), 0);
            // Assigning the parent keeps the card's world position, so it ends up at the spot just
            // set relative to the panel.
            itemList1[itemList1.Count - 1].transform.parent = itemTran;
        }
        StopCoroutine("ShowAllItem");
        StartCoroutine("ShowAllItem");
    }

    IEnumerator ShowAllItem()
    {
        float num = 0;

        // The stack climbs from zero to its full height in steps of one third of that height, so
        // three fixed updates. For one card the target is 176 and each step is about 58.7.
        while (num < height * (curNum + 1))
        {

            num = Mathf.MoveTowards(num, height * (curNum + 1), (height * (curNum + 1)) / speed * 10);
            itemTran.transform.localPosition = new Vector3(0, num, 0);
            yield return new WaitForFixedUpdate();
        }

        yield return new WaitForSeconds(3f);
        // Ending the coroutine this way starts the timed removals in Update.
        this.isDestroy = true;
    }

    /// <summary>
    /// Takes one queued card each time time2 passes 0.7 seconds and restarts RealAddNotice for it.
    /// </summary>
    void LateRun()
    {
        if (itemList.Count > 0)
        {
            time2 += Time.deltaTime;
            if (time2 >= timer2)
            {
                curNum++;
                itemList1.Add(itemList.Dequeue());

                StopCoroutine("RealAddNotice");
                StartCoroutine("RealAddNotice");
                time2 = 0f;
                
            }
        }
    }

    IEnumerator RealAddNotice()
    {
        // The tween raises the stack by one spacing while the new card slides up beside it.
        itemTran.GetComponent<TweenPosition>().from = new Vector3(0, height * (curNum), 0);
        itemTran.GetComponent<TweenPosition>().to = new Vector3(0, height * (curNum + 1), 0);
        itemTran.GetComponent<TweenPosition>().ResetToBeginning();
        itemTran.GetComponent<TweenPosition>().PlayForward();
        float num = 0;
        while (num < targetNum)
        {

            // At 30 units per fixed update the card needs ten steps to reach 284, with the last
            // step covering the remaining 14.
            num = Mathf.MoveTowards(num, targetNum, speed);
            itemList1[itemList1.Count - 1].transform.localPosition = new Vector3(itemX, num, 0);
            yield return new WaitForFixedUpdate();
        }

        // The card joins itemTran only after its slide ends, so it does not move with the tween
        // while sliding.
        itemList1[itemList1.Count - 1].transform.parent = itemTran;
        yield return new WaitForSeconds(3f);
        this.isDestroy = true;
    }

    private void DestroyItem()
    {
        if (itemTran.childCount > 0)
        {
            // Because curNum equals the list length, index curNum - 1 is the most recently added
            // card, so cards leave newest first.
            Destroy(itemList1[curNum - 1]);
            itemTran.GetComponent<TweenPosition>().from = new Vector3(0, height * (curNum + 1), 0);
            itemTran.GetComponent<TweenPosition>().to = new Vector3(0, height * (curNum), 0);
            itemTran.GetComponent<TweenPosition>().ResetToBeginning();
            itemTran.GetComponent<TweenPosition>().PlayForward();
            itemList1.Remove(itemList1[curNum - 1]);

            curNum--;
            // Once the count reaches zero, ClearAllItem also resets the queues and the tween ends,
            // ready for the next arrival.
            if (curNum <= 0)
            {
                curNum = 0;
                this.isDestroy = false;
                time = 0f;
                ClearAllItem();
            }

        }
    }

    /// <summary>
    /// Destroys everything under itemTran and resets the counters, timers and both tween endpoints
    /// to the origin.
    /// </summary>
    public void ClearAllItem()
    {
        NGUITools.DestroyChildren(itemTran);
        itemList.Clear();
        itemList1.Clear();
        curNum = 0;
        isDestroy = false;
        time = 0f;
        time2 = 0f;
        itemTran.GetComponent<TweenPosition>().from = Vector3.zero;
        itemTran.GetComponent<TweenPosition>().to = Vector3.zero;



        
    }

    

}
