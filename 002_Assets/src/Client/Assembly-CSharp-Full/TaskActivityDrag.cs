/*
 * Turns swipes on a card into page changes on the owning TaskActivity, and every frame slides the
 * card row and clip region towards the current page. Only the first drag event after a press sets
 * the direction; OnPress then applies it and clears the flags.
 */
using UnityEngine;



public class TaskActivityDrag : MonoBehaviour

{



    public TaskActivity mTaskActivity;



    public bool isTouch = false;

    public bool isOnDrag = false;

    public bool isLeft = false;

    public bool isRight = false;



    void OnDrag(Vector2 delta)
    {

        if (!isTouch)
        {

            // Movements within 0.5 units either way set no direction, but still lock out later
            // events until OnPress.
            if (delta.x > 0.5)
            {

                isRight = true;

                isOnDrag = true;

            }

            else

                if (delta.x < -0.5)
                {

                    isLeft = true;

                    isOnDrag = true;

                }

            isTouch = true;

        }

    }



    void OnPress()
    {

        // A left swipe moves to the next page and a right swipe to the previous one, kept within 0
        // and Page - 1.
        if (mTaskActivity.CurPage < mTaskActivity.Page - 1 && isLeft)
        {

            mTaskActivity.CurPage++;

        }



        if (mTaskActivity.CurPage > 0 && isRight)
        {

            mTaskActivity.CurPage--;

        }



        for (int i = 0; i < mTaskActivity.DownPoints.Count; i++)
        {

            if (mTaskActivity.DownPoints[i].Index == mTaskActivity.CurPage)
            {

                mTaskActivity.DownPoints[i].BG.spriteName = "quan_b";

            }

            else
            {

                mTaskActivity.DownPoints[i].BG.spriteName = "quan_a";

            }

        }

        isTouch = false;

        isLeft = false;

        isRight = false;

    }



    void Update()
    {

        // With the default clip values the row eases towards x = -(CurPage × 1022 + 264), e.g.
        // -1286 on page 1, while the clip offset moves to 1012; the factor deltaTime × 3 closes
        // the gap gradually.
        mTaskActivity.ObjTran.localPosition = Vector3.Lerp(mTaskActivity.ObjTran.localPosition, new Vector3(-(mTaskActivity.CurPage * (mTaskActivity.ObjPanel.baseClipRegion.z + mTaskActivity.ObjPanel.clipSoftness.x * 2f) + 264f), 62f, 0f), Time.deltaTime * 3f);

        mTaskActivity.ObjPanel.clipOffset = Vector2.Lerp(mTaskActivity.ObjPanel.clipOffset, new Vector2(mTaskActivity.CurPage * (mTaskActivity.ObjPanel.baseClipRegion.z + mTaskActivity.ObjPanel.clipSoftness.x * 2f) - 10f, 0f), Time.deltaTime * 3f);

    }



    void OnClick()
    {

        if (isOnDrag)
        {

            isOnDrag = false;

        }

    }



}
