/*
 * Queues tip messages and shows them as pooled TipsLabel objects that rise upward. Each Update
 * first dequeues at most one message per interval, and only while DisplayMap.mGround reports
 * initflag 2. It then moves every shown label. Labels are kept from oldest to newest, and an older
 * label that comes within labelHeight of the next newer one is pushed up to sit labelHeight above
 * it. MoveOut returns a label to the pool named after this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class FloatingTip : MonoBehaviour
{
    public float labelHeight;
    public int maxCount;//计录tips个数

	public float startSpeed;
	public float accelerate;//加速度
	public float minSpeed;//min speed

	public float label_stayTime;//the time to stay
	public float label_fadeOutTime;//the time label to fade out

	public bool changableInterval;
	public float interval;//显示tip的时间间隔
	public bool waitForNext;//后面的tip是否压着前面的tip
	public UIWidget.Pivot pivot;
    public int fontSize;

	protected float _interval;
    protected Queue<MessageTip> m_messages = new Queue<MessageTip>();
    private List<TipsLabel> m_labels = new List<TipsLabel>();

	protected float accTime;
	private string poolName;

	private void Awake()
	{
		 poolName = name;
	}

    public void Show(MessageTip msg)
    {
        m_messages.Enqueue(msg);
    }

    public void Clear()
    {
        m_messages.Clear();
        foreach (TipsLabel label in m_labels)
        {
            PoolManager.Instance().Recycle(poolName, label.transform);
        }
        m_labels.Clear();
    }

    void Update()
    {
        CheckMessage();
        UpdateTipPosition();
    }

    protected virtual void CheckMessage()
    {
		int count = m_messages.Count;
        if (null != DisplayMap.mGround && DisplayMap.mGround.initflag == 2 && m_messages.Count > 0)
        {
			// With more than five messages queued and changableInterval set, the wait shrinks by
			// 0.02 for each extra message, counting at most 20 in total. 10 queued gives interval
			// minus 0.1; 30 queued gives interval minus 0.3.
			if(count > 5 && changableInterval)
			{
				count = Mathf.Clamp(count,6,20);
				_interval = interval - (count - 5)/50.0f;
			}
			else
			{
				_interval = interval;
			}
            accTime += Time.deltaTime * Time.timeScale;
            if (accTime >= _interval)
            {
                DequeueAndShow();
                accTime = 0.0f;
            }
        }
    }

	protected virtual void DequeueAndShow()
	{
		if(m_messages.Count>0)
		{
			// When maxCount labels are already shown, Destroy is called on the oldest before the
			// new label spawns. The new label starts at the origin with this component's speed,
			// timing, pivot and font size.
			if (m_labels.Count >= maxCount)
			{
				m_labels[0].Destroy();
			}
			
			MessageTip msg = m_messages.Dequeue();
			//初始化显示信息
			Transform go = PoolManager.Instance().Spawn(poolName, transform);//创建出一个 TipsLabel
			TipsLabel l = go.GetComponent<TipsLabel>();
			l.text = msg.mMessageWithColor;
			l.speed = startSpeed;
			l.accelerate = accelerate;
			l.stayTime = label_stayTime;
			l.fadeTime = label_fadeOutTime;
			l.m_label.pivot = pivot;
			l.m_label.transform.localPosition = Vector3.zero;
			l.m_label.fontSize = fontSize;
			m_labels.Add(l);
			l.OnCreate(this);
		}
	}

    private void UpdateTipPosition()
    {
        Vector3 newPos = new Vector3();
        for (int i = 0, imax = m_labels.Count; i < imax; i++)
        {
            int offset = 3;
            // With waitForNext, each label rises labelHeight plus 3 per interval and is capped at
            // (count minus i) times labelHeight, so older labels sit higher. Otherwise each label
            // uses its own accelerating speed.
            float speed = waitForNext ? (labelHeight+offset)/_interval : m_labels[i].speed;

            newPos = m_labels[i].transform.localPosition + new Vector3(0, Time.deltaTime * speed, 0);
			if(waitForNext && newPos.y > (imax-i)*labelHeight)
			{
				newPos.y = (imax - i)*labelHeight;//最后面的tip 位置是在 newpos.y处，也是该tip的最低位置
			}

			ChangeSpeed(m_labels[i]);

            if (i > 0)
            {
                CheckCrash(m_labels[i-1], m_labels[i], ref newPos);
            }
            m_labels[i].transform.localPosition = newPos;
        }
    }

	void ChangeSpeed(TipsLabel label)
	{
		// Speed changes by accelerate per second and never drops below minSpeed.
		float speed = label.accelerate * Time.deltaTime + label.speed;
		speed = Mathf.Clamp(speed,minSpeed,float.MaxValue);
		label.speed = speed;
	}

    private bool CheckCrash(TipsLabel ab, TipsLabel bl, ref  Vector3 fixBlPos)
    {
        Vector3 posA = ab.transform.localPosition;
        Vector3 posB = bl.transform.localPosition;
        if (posA.y - posB.y < labelHeight)
        {
            // The older label also takes the newer label's speed, so the two travel together.
            ab.speed = bl.speed;
            ab.transform.localPosition = new Vector3(posA.x, posB.y + labelHeight, posA.z);
            return true;
        }
        return false;
    }
	
	public void MoveOut(TipsLabel label)
	{
        // Removing the label from the active list stops UpdateTipPosition from moving it after it
        // is recycled.
        PoolManager.Instance().Recycle(poolName, label.transform);
        if (m_labels.Contains(label))
        {
            m_labels.Remove(label);
        }
	}
}
