/*
 * Sets up the attached scroll bar's size and foreground scale at start, and lets callers set its
 * value back to zero.
 */
using UnityEngine;

public class RankingScroll : MonoBehaviour
{
	private UIScrollBar Scroll;

	private void Start()
	{
		Scroll = GetComponent<UIScrollBar>();
		Scroll.barSize = 0.13133f;
		Scroll.Velvovan_IsChange = true;
		Scroll.foregroundWidget.transform.localScale = Vector3.one;
	}

	public void ReSetBarValue()
	{
		Scroll.value = 0f;
	}
}
