/*
 * Init instantiates a UI prefab from path under the stretch panel with the given name; destroying
 * this component also destroys that UI instance.
 */
using UnityEngine;

namespace NewbieGuide
{
    public class NGShowUI : NGBase
    {
        Transform uiTr;
        string uiPath = string.Empty;
        public void Init(string path, string name)
        {
            uiPath = path;
            uiTr = UIManager.InstantiateToParent(path, "/UIRoot/Camera/Stretch/StretchPanel", name);
        }
        void OnDestroy()
        {
            if (uiTr != null)
            {
                Destroy(uiTr.gameObject);
            }
        }
    }
}
