/*
 * One row of the check-in list. InitComponents must run before ApplyData, which writes a member
 * name into the row's Name label.
 */
using UnityEngine;

public class AllianceCheckinItem : MonoBehaviour
{
    private UILabel nameLabel;

    public void InitComponents()
    {
        nameLabel = transform.Find("Name").GetComponent<UILabel>();
    }

    public void ApplyData(string member)
    {
        nameLabel.text = member;
    }
}
