// Stands in for the Unity engine's Behaviour: a component that can be switched on and off
// (OnEnable/OnDisable run when that changes while its object is active).
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                Player.EnabledChanged(this);
            }
        }

        /// <summary>Enabled and on an object that is active in the hierarchy.</summary>
        public bool isActiveAndEnabled
        {
            get { return m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy; }
        }
    }
}
