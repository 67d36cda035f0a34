using System.Collections.Generic;

namespace FrozenFramework.ReusableObject
{
    public interface IReusableObject<T>
    {
        T Type { get; }

        /// <summary>True while the object waits to be used again.</summary>
        bool IsFree { get; }
    }

    public interface ICreateReusableObject<T>
    {
        IReusableObject<T> Create(T type);
    }

    /// <summary>A pool of objects by type: a free one is used again, else the creator makes one.</summary>
    public class ReusableObjectsFactory<T>
    {
        private readonly ICreateReusableObject<T> _creator;
        private readonly List<IReusableObject<T>> _objects = new List<IReusableObject<T>>();

        public ReusableObjectsFactory(ICreateReusableObject<T> creator)
        {
            _creator = creator;
        }

        public IReusableObject<T> RiseReusableObject(T type)
        {
            foreach (IReusableObject<T> reusable in _objects)
            {
                if (reusable.IsFree && EqualityComparer<T>.Default.Equals(reusable.Type, type))
                {
                    return reusable;
                }
            }
            IReusableObject<T> created = _creator.Create(type);
            _objects.Add(created);
            return created;
        }
    }
}
