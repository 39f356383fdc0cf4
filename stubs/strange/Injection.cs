// Stand-in for StrangeIoC's injection: the global [Inject] attribute and strange.extensions.injector.api/impl.
using System;
using System.Collections.Generic;
using System.Reflection;
using strange.extensions.injector.api;

/// <summary>Marks a property or field (public or not, inherited too) to be filled by the injection binder.</summary>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = true)]
public class InjectAttribute : Attribute
{
}

namespace strange.extensions.injector.api
{
    /// <summary>
    /// Bindings are looked up in the binder's own table first, then in the static cross-context
    /// table that EngineLoop's reset clears. GetInstance returns a bound value, or it creates and
    /// injects an instance. For a singleton binding, that instance is stored as the value.
    /// </summary>
    public interface IInjector
    {
        /// <summary>Fills the target's [Inject] members and returns it.</summary>
        object Inject(object target);
    }

    public interface IInjectionBinder : IInjector
    {
        IInjector injector { get; }
        IInjectionBinding Bind<T>();
        IInjectionBinding Bind(Type key);
        IInjectionBinding GetBinding<T>();
        IInjectionBinding GetBinding(Type key);
        void Unbind<T>();
        void Unbind(Type key);
        T GetInstance<T>();
        object GetInstance(Type key);
    }

    public interface IInjectionBinding
    {
        IInjectionBinding To<T>();
        IInjectionBinding To(object typeOrValue);
        IInjectionBinding ToSingleton();
        IInjectionBinding ToValue(object value);
        IInjectionBinding CrossContext();
    }
}

namespace strange.extensions.injector.impl
{
    public class InjectionBinding : IInjectionBinding
    {
        internal readonly Type key;
        internal Type implementation;
        internal object value;
        internal bool hasValue;
        internal bool singleton;

        internal InjectionBinding(Type key)
        {
            this.key = key;
        }

        public IInjectionBinding To<T>() => To(typeof(T));

        /// <summary>A Type is the class to create; anything else is the value.</summary>
        public IInjectionBinding To(object typeOrValue)
        {
            Type type = typeOrValue as Type;
            if (type == null)
            {
                return ToValue(typeOrValue);
            }
            implementation = type;
            return this;
        }

        public IInjectionBinding ToSingleton()
        {
            singleton = true;
            return this;
        }

        /// <summary>The value is given as is: it is not injected.</summary>
        public IInjectionBinding ToValue(object value)
        {
            this.value = value;
            hasValue = true;
            return this;
        }

        /// <summary>Shares the binding with every context's binder.</summary>
        public IInjectionBinding CrossContext()
        {
            InjectionBinder.crossBindings[key] = this;
            return this;
        }
    }

    /// <summary>
    /// Binds types to classes, singletons or values. Instances it creates (parameterless constructor) are injected.
    /// </summary>
    public class InjectionBinder : IInjectionBinder
    {
        internal static readonly Dictionary<Type, InjectionBinding> crossBindings = new Dictionary<Type, InjectionBinding>();
        private readonly Dictionary<Type, InjectionBinding> bindings = new Dictionary<Type, InjectionBinding>();

        static InjectionBinder()
        {
            UnityEngine.EngineLoop.Resetting += () => crossBindings.Clear();
        }

        public IInjector injector => this;

        public IInjectionBinding Bind<T>() => Bind(typeof(T));

        public IInjectionBinding Bind(Type key)
        {
            Unbind(key);
            InjectionBinding binding = new InjectionBinding(key);
            bindings[key] = binding;
            return binding;
        }

        public IInjectionBinding GetBinding<T>() => GetBinding(typeof(T));

        public IInjectionBinding GetBinding(Type key)
        {
            InjectionBinding binding;
            if (bindings.TryGetValue(key, out binding) || crossBindings.TryGetValue(key, out binding))
            {
                return binding;
            }
            return null;
        }

        public void Unbind<T>() => Unbind(typeof(T));

        public void Unbind(Type key)
        {
            InjectionBinding binding;
            if (bindings.TryGetValue(key, out binding))
            {
                bindings.Remove(key);
            }
            InjectionBinding cross;
            if (crossBindings.TryGetValue(key, out cross) && (binding == null || cross == binding))
            {
                crossBindings.Remove(key);
            }
        }

        public T GetInstance<T>() => (T)GetInstance(typeof(T));

        public object GetInstance(Type key)
        {
            InjectionBinding binding = (InjectionBinding)GetBinding(key);
            if (binding == null)
            {
                // StrangeIoC throws its InjectionException here, whereas this stub throws
                // InvalidOperationException.
                throw new InvalidOperationException("InjectionBinder has no binding for " + key.FullName);
            }
            if (binding.hasValue)
            {
                return binding.value;
            }
            // Only the parameterless constructor is used, while StrangeIoC can also inject
            // constructor parameters.
            object instance = Activator.CreateInstance(binding.implementation ?? key, true);
            if (binding.singleton)
            {
                binding.ToValue(instance);
            }
            return Inject(instance);
        }

        public object Inject(object target)
        {
            for (Type t = target.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                // Fields and non-public properties are filled as well, whereas StrangeIoC injects
                // only public properties.
                foreach (PropertyInfo p in t.GetProperties(flags))
                {
                    if (p.IsDefined(typeof(InjectAttribute), true) && p.CanWrite)
                    {
                        p.SetValue(target, GetInstance(p.PropertyType));
                    }
                }
                foreach (FieldInfo f in t.GetFields(flags))
                {
                    if (f.IsDefined(typeof(InjectAttribute), true))
                    {
                        f.SetValue(target, GetInstance(f.FieldType));
                    }
                }
            }
            return target;
        }
    }
}
