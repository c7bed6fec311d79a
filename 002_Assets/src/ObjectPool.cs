/*
 * Reuses instances of one prefab, tracking them in one queue of cached instances and one of
 * instances in use. New hands out a cached inactive instance or instantiates a fresh one. Recycle
 * takes an instance back and keeps it inactive under the pool while the cache holds fewer than
 * mLimitCacheCount; otherwise it destroys it. Start preloads the cache and registers the pool with
 * PoolManager under PoolName, or under the GameObject's name if PoolName is empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class ObjectPool : MonoBehaviour {
	public string PoolName;//对象池名称
	public Transform mPrefab;
	private Transform mThisTf;
	public int mLimitCacheCount = 1;//最大缓存数量
	public int mPreLoadCount;

    private Queue<Transform> m_objectStack = new Queue<Transform>();
	private Queue<Transform> m_objectStackUsing = new Queue<Transform>();

	void Awake() {
		mThisTf = this.transform;
	}

	// Use this for initialization
	void Start() {
		//通过mPreLoadCount限制预加载数量，mLimitCacheCount限制缓存数量(使用中的不缓存)
		for (int i = 0; i < mPreLoadCount; i++) {
			// Example: mPreLoadCount 5 and mLimitCacheCount 1 preload two instances (i = 0 and 1).
			if (i > mLimitCacheCount) {
				break;
			}
			Transform go = (Transform)GameObject.Instantiate(this.mPrefab);
			go.parent = mThisTf;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;
			go.gameObject.SetActive(false);
			m_objectStack.Enqueue(go);
		}

		if (string.IsNullOrEmpty(PoolName)) {
			PoolName = this.gameObject.name;
		}
		PoolManager.Instance().AddPool(PoolName, this);
	}

	/// <summary>
	/// A null parent places the instance under the pool itself; local scale and position are reset
	/// either way.
	/// </summary>
	public Transform New(Transform parentTf = null) {
		if (m_objectStack.Count > 0) {
			return Pop(parentTf);
		} else {
			return Create(parentTf);
		}
	}

	private Transform Create(Transform parentTf) {
		Transform go = (Transform)GameObject.Instantiate(this.mPrefab);
		if (parentTf == null) {
			go.parent = mThisTf;
		} else {
			go.parent = parentTf;
		}
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = Vector3.zero;
		go.gameObject.SetActive(true);
		m_objectStackUsing.Enqueue(go);
		return go;
	}

	private Transform Pop(Transform parentTf) {
		Transform go = m_objectStack.Dequeue();
		if (parentTf == null) {
			go.parent = mThisTf;
		} else {
			go.parent = parentTf;
		}
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = Vector3.zero;
		go.gameObject.SetActive(true);
		m_objectStackUsing.Enqueue(go);
		return go;
	}

	/// <summary>
	/// Rotates the in-use queue once, dropping each entry that is this object, then caches the
	/// object or destroys it.
	/// </summary>
	public void Recycle(Transform obj) {
		int usingCount = m_objectStackUsing.Count;
		for (int i = 0; i < usingCount; i++) {
			Transform t = m_objectStackUsing.Dequeue();
			if (!ReferenceEquals(t, obj)) m_objectStackUsing.Enqueue(t);
		}
		if (m_objectStack.Count < mLimitCacheCount) {
			m_objectStack.Enqueue(obj);
			obj.gameObject.SetActive(false);
			obj.parent = mThisTf;
		} else {
			GameObject.Destroy(obj.gameObject);
		}
	}

	/// <summary>
	/// Each instance is dequeued before Recycle runs, so Recycle's scan does not find it; instances
	/// beyond the cache limit are destroyed.
	/// </summary>
	public void RecycleAll() {
		while (m_objectStackUsing.Count > 0) {
			Transform go = m_objectStackUsing.Dequeue();
			Recycle(go);
		}
	}

	/// <summary>
	/// The null checks skip instances Unity has already destroyed.
	/// </summary>
	public void ReleaseAll() {
		Transform go;
		while (m_objectStackUsing.Count > 0) {
			go = m_objectStackUsing.Dequeue();
			if (go != null) GameObject.Destroy(go.gameObject);
		}
		while (m_objectStack.Count > 0) {
			go = m_objectStack.Dequeue();
			if (go != null) GameObject.Destroy(go.gameObject);
		}
	}

	public int CacheCount {
		get { return m_objectStack.Count; }
	}

	public int UsingCount {
		get { return m_objectStackUsing.Count; }
	}

	void OnDestroy() {
		Transform go;
		while (m_objectStackUsing.Count > 0) {
			go = m_objectStackUsing.Dequeue();
			if (go != null) GameObject.Destroy(go.gameObject);
		}
		while (m_objectStack.Count > 0) {
			go = m_objectStack.Dequeue();
			if (go != null) GameObject.Destroy(go.gameObject);
		}
	}
}
