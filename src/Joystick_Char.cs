/*
 * Keeps a joystick knob within a circle around its start position during a drag, using the
 * pointer's screen position directly, and returns it to the start on DragEnd.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Joystick_Char : MonoBehaviour
{
    Transform mpThisJoystick;
    Vector3 mJoystick_FirstPos;
    Vector3 mJoystick_Vec;
    float mJoystick_Radius;
    void Start()
    {
        mpThisJoystick = transform;
        mJoystick_FirstPos = mpThisJoystick.position;
        // Radius is half the rect height times the parent's x scale; for example, height 200 at
        // scale 0.5 gives 50.
        mJoystick_Radius = (GetComponent<RectTransform>().sizeDelta.y * 0.5f);
        float tScale = transform.parent.GetComponent<RectTransform>().localScale.x;

        mJoystick_Radius *= tScale;

    }

    public void DoDrag(BaseEventData tData) // 조이스틱 아이콘 움직임
    {
        PointerEventData Cur_Pos = tData as PointerEventData; // 현재 좌표값
        Vector3 Cur_Pos2 = Cur_Pos.position;

        mJoystick_Vec = (Cur_Pos2 - mJoystick_FirstPos).normalized;
        var tJoystick_Dist = Vector3.Distance(Cur_Pos2, mJoystick_FirstPos);

        // Inside the radius the knob follows the pointer; beyond it, say at distance 80 with
        // radius 50, it stops at 50 along the same direction.
        if(tJoystick_Dist < mJoystick_Radius)
        {
            mpThisJoystick.position = mJoystick_FirstPos + mJoystick_Vec * tJoystick_Dist;
        }
        else
        {
            mpThisJoystick.position = mJoystick_FirstPos + mJoystick_Vec * mJoystick_Radius;
        }
    }
    public void DragEnd()
    {
        mpThisJoystick.position = mJoystick_FirstPos;
        mJoystick_Vec = Vector3.zero;

    }
}
