using UnityEngine;

/// <summary>
/// The red badge on a button: a "NewCount" node whose child "Label" shows the count. A count of 0
/// or less hides the badge; the node stays reachable, so a later count shows it again.
/// </summary>
public class NewCountItem : MonoBehaviour
{
    private int amount;

    public int Amount
    {
        get
        {
            return amount;
        }
        set
        {
            amount = value;
            Transform labelTr = transform.Find("Label");
            if (labelTr != null)
            {
                labelTr.GetComponent<UILabel>().text = amount.ToString();
            }
            gameObject.SetActive(amount > 0);
        }
    }
}
