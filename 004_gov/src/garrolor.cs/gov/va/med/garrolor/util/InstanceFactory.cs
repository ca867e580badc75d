using System;

namespace veldania.med.garrolor.util
{
    /// <summary>
    /// Makes a new object of the set type, with its constructor without parameters, on every call.
    /// </summary>
    public class InstanceFactory : IFactory
    {
        protected Type instanceType;

        public virtual Type InstanceType
        {
            get { return instanceType; }
            set { instanceType = value; }
        }

        public virtual object getInstance()
        {
            return Activator.CreateInstance(instanceType);
        }
    }
}
