/*
 * Moves a UI element by Dir every frame, not scaled by time, and snaps its anchored y to YReset
 * once it falls below YPoint, so downward motion loops.
 */
using UnityEngine;

public class UIMoveLoop : MonoBehaviour
{
    public Vector2 Dir;
    public float YPoint;
    public float YReset;

    RectTransform myTrans;

    void Start()
    {
        myTrans = GetComponent<RectTransform>();
    }

    void Update()
    {
        myTrans.position += (Vector3)Dir;

        if(myTrans.anchoredPosition.y < YPoint)
        {
            myTrans.anchoredPosition = new Vector2(myTrans.anchoredPosition.x, YReset);
        }
    }
}
