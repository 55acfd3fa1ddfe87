/*
 * Runs the guide's nickname screen. On enable, it finds the input and two buttons, strips
 * disallowed characters on each edit, and requests a random name at once. The static callbacks
 * then either fill the input with a received name or, after a successful rename, show NextMove and
 * hide this screen. Static fields let those callbacks reach the instance that was last enabled.
 */
using UnityEngine;
using System.Collections.Generic;

namespace NewbieGuide
{
    public class NewbieGuideGetName : MonoBehaviour
    {
        private static NewbieGuideGetName instance = null;
        private static Transform myui;
        private static UIInput input;
        public GameObject NextMove;
        void Awake()
        {
            instance = this;
        }
        // Use this for initialization
        void OnEnable()
        {
            myui = transform;
            input = myui.FindChild("nicknameinput").GetComponent<UIInput>();
            input.onChange.Add(new EventDelegate(this, "OnNameChange"));
            UIEventListener.Get(myui.FindChild("changenamerandon").gameObject).onClick += changenamerandon_callback;
            UIEventListener.Get(myui.FindChild("yes").gameObject).onClick += changenamecertain2_callback;
            changenamerandon_callback(null);
        }

        public static void OnClientGetNickNmae(object json)
        {
            if (myui == null)
            {
                return;
            }
            // Expects a list whose first item is the name string; the cast throws on any other
            // shape.
            List<object> param = (List<object>)json;
            string nickName = (string)param[0];
            input.value = nickName;
        }

        public static void OnChangeNameSuccess(string name)
        {
            if (instance == null)
            {
                return;
            }
            instance.NextMove.SetActive(true);
            myui.gameObject.SetActive(false);
        }

        private void OnNameChange()
        {
            string name = input.value;
            string newName = string.Empty;
            for (int i = 0; i < name.Length; i++)
            {
                // Removes full-width spaces, ASCII spaces, newlines and semicolons, so "a b;c"
                // becomes "abc".
                if (name[i] == '　' || name[i] == ' ' || name[i] == '\n' || name[i] == ';')
                {
                    continue;
                }
                newName += name[i];
            }
            input.value = newName;
        }

        void changenamerandon_callback(GameObject go)
        {
            TcpRpc.Call(1071, null);
        }

        void changenamecertain2_callback(GameObject go)
        {
            if (myui == null)
            {
                return;
            }
            string name = input.value;
            // Only an empty string is rejected with an error dialog; input made only of spaces is
            // already empty after filtering.
            if (name == string.Empty)
            {
                AlertDialog.ShowDialog(null, null, "提示", "昵称不能为空!", new string[] { "确定" }, AlertDialog.Style.Error);
                return;
            }
            List<object> param;
            param = new List<object> { name };
            TcpRpc.Call(1024, param);
        }
    }
}
