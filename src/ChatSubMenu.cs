/*
 * When End runs, sends the chat singleton a "SubMenuClose" message.
 */
using UnityEngine;

public class ChatSubMenu : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }

    private void End()
    {
        Chat.Instance().SendMessage("SubMenuClose");
    }
}
