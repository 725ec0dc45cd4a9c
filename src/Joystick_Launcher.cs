/*
 * Same knob behavior as Joystick_Char, except that the pointer's screen position is first
 * converted to world space through Camera.main before it is compared with the knob's start
 * position.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Joystick_Launcher : MonoBehaviour
{
    Transform mpThisJoystick;
    Vector3 mJoystick_FirstPos;
    Vector3 mJoystick_Vec;
    float mJoystick_Radius;
    void Start()
    {
        mpThisJoystick = transform;
        mJoystick_FirstPos = mpThisJoystick.position;
        mJoystick_Radius = (GetComponent<RectTransform>().sizeDelta.y * 0.5f);
        float tScale = transform.parent.GetComponent<RectTransform>().localScale.x;
        // The radius stays in rect units scaled by the parent, yet DoDrag compares it against
        // world-space distances.
        mJoystick_Radius *= tScale;
    }

    public void DoDrag(BaseEventData tData) // 조이스틱 아이콘 움직임
    {
        PointerEventData Cur_Pos = tData as PointerEventData; // 현재 좌표값
        // The screen point has z 0 before conversion, and Vector3.Distance below counts any z gap
        // between the converted point and the start position.
        Vector3 Cur_Pos2 = Camera.main.ScreenToWorldPoint(Cur_Pos.position);

        mJoystick_Vec = (Cur_Pos2 - mJoystick_FirstPos).normalized;
        var tJoystick_Dist = Vector3.Distance(Cur_Pos2, mJoystick_FirstPos);

        if (tJoystick_Dist < mJoystick_Radius)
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
