// Stand-in for the Behavior Designer AI runtime (BehaviorDesigner.Runtime): a behaviour tree
// keeps the variables it is given in a table. It runs no AI.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public abstract class SharedVariable
    {
    }

    [Serializable]
    public class SharedGameObjectList : SharedVariable
    {
        public List<GameObject> Value;
    }

    public class BehaviorTree : Behaviour
    {
        readonly Dictionary<string, object> variables = new Dictionary<string, object>();

        public void SetVariable(string name, SharedVariable item)
        {
            variables[name] = item;
        }

        public void SetVariableValue(string name, object value)
        {
            variables[name] = value;
        }
    }
}
