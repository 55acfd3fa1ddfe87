using UnityEngine;

public class EmailTest : MonoBehaviour 
{

	// Use this for initialization
	void Awake () 
    {
        // Fills an attached UITextList with three sample rows whose colour alternates by index;
        // does nothing if none is attached.
        UITextList list = transform.GetComponent<UITextList>();
        if (list != null)
        {
            for (int i = 0; i < 3; ++i )
            {
                list.Add((i%2==0? "[FFFFFF]" : "[dddddd]")+"这是邮件内容这是邮件内容这是邮件内容这是邮内容这是邮内容这是邮内容这是邮内容这是邮" + i + "[-]");
            }
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
