/*
 * Keeps a static count of deployed units per type. Once the count for deployType reaches
 * needAmount, it toggles two objects and removes itself. AddDeploy is the outside entry point: it
 * adds to the counts and asks the most recently awoken instance to check.
 */
using UnityEngine;
using System.Collections.Generic;

namespace NewbieGuide
{
    public class NGDeployActive : NGBase
    {
        public static Dictionary<string, int> deployTable;

        /// <summary>
        /// Set by the last instance to run Awake; only that instance is checked on each deploy.
        /// </summary>
        private static NGDeployActive mInstance;

        public GameObject toActive;
        public GameObject toUnactive;
        public string deployType = "s401";
        public int needAmount = 3;

        void Awake()
        {
            mInstance = this;
        }

        void OnEnable()
        {
            // Each enable discards earlier counts, so counting restarts from zero.
            deployTable = new Dictionary<string, int>();
        }

        public static void AddDeploy(string type, int amount)
        {
            int num = 0;
            if (deployTable == null)
            {
                deployTable = new Dictionary<string, int>();
            }
            // TryGetValue leaves num at 0 for a type not seen yet, so its first report simply
            // stores amount.
            deployTable.TryGetValue(type, out num);
            num += amount;
            deployTable[type] = num;
            // Unity compares a destroyed component as equal to null, so once this instance removes
            // itself, later deploys only update the counts.
            if (mInstance != null)
            {
                mInstance.CheckDeploy();
            }
        }

        void CheckDeploy()
        {
            if (deployTable == null)
            {
                return;
            }
            if (!deployTable.ContainsKey(deployType))
            {
                return;
            }
            int n = deployTable[deployType];
            // Example: with needAmount 3, reports of 2 and then 1 for s401 reach 3 and trigger the
            // toggle.
            if (n < needAmount)
            {
                return;
            }
            UtilUnity.ActiveObject(toActive, true);
            UtilUnity.ActiveObject(toUnactive, false);
            Destroy(this);
        }
    }
}
