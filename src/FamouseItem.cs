/*
 * Fills one leaderboard row: it points the row's UIDragCamera at the given draggable camera so
 * dragging the row scrolls the list, then sets the row's three labels.
 */
using UnityEngine;

public class FamouseItem : MonoBehaviour
{
    public UILabel label0;
    public UILabel label1;
    public UILabel label2;

    public void UpdateUI(UIDraggableCamera dragCamera, string labelStr0, string labelStr1, string labelStr2)
    {
        GetComponent<UIDragCamera>().draggableCamera = dragCamera;
        label0.text = labelStr0;
        label1.text = labelStr1;
        label2.text = labelStr2;
    }
}
