// Stand-in for StrangeIoC's contexts and views (strange.extensions.context, mediation, dispatcher, implicitBind).
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.extensions.mediation.api;
using UnityEngine;

namespace strange.extensions.context.api
{
    public interface IContext
    {
        IContext Start();
        void Launch();
        IContext AddView(object view);
        object GetContextView();
    }
}

namespace strange.extensions.context.impl
{
    /// <summary>
    /// A context with an injection binder and a signal command binder. The first context made (while no earlier one
    /// has a live context view) is Context.firstContext, which views inject themselves from.
    /// </summary>
    public class Context : IContext
    {
        public static IContext firstContext;

        public GameObject contextView;
        public IInjectionBinder injectionBinder = new InjectionBinder();
        public ICommandBinder commandBinder;

        static Context()
        {
            EngineLoop.Resetting += () => firstContext = null;
        }

        /// <summary>Registers the context and starts it: core bindings, mapBindings, postBindings, Launch.</summary>
        public Context(MonoBehaviour view)
        {
            if (firstContext == null || firstContext.GetContextView() == null)
            {
                firstContext = this;
            }
            contextView = view == null ? null : view.gameObject;
            commandBinder = new CommandBinder(injectionBinder);
            injectionBinder.Bind<IContext>().ToValue(this);
            injectionBinder.Bind<IInjectionBinder>().ToValue(injectionBinder);
            injectionBinder.Bind<ICommandBinder>().ToValue(commandBinder);
            Start();
        }

        public virtual IContext Start()
        {
            mapBindings();
            postBindings();
            Launch();
            return this;
        }

        protected virtual void mapBindings()
        {
        }

        protected virtual void postBindings()
        {
        }

        public virtual void Launch()
        {
        }

        public virtual IContext AddView(object view)
        {
            // This only injects: no mediator is made, unlike StrangeIoC's MVCSContext, which
            // passes the view to its mediation binder.
            injectionBinder.Inject(view);
            return this;
        }

        public object GetContextView() => contextView == null ? null : contextView;
    }

    public class MVCSContext : Context
    {
        public MVCSContext(MonoBehaviour view) : base(view)
        {
        }
    }

    public class ContextView : MonoBehaviour
    {
        public IContext context { get; set; }
    }
}

namespace strange.extensions.mediation.api
{
    public interface IView
    {
        bool registeredWithContext { get; set; }
    }
}

namespace strange.extensions.mediation.impl
{
    /// <summary>A MonoBehaviour that injects itself from Context.firstContext in Awake (or Start, if Awake could not).</summary>
    public class View : MonoBehaviour, IView
    {
        public bool registeredWithContext { get; set; }

        protected virtual void Awake()
        {
            Register();
        }

        protected virtual void Start()
        {
            Register();
        }

        /// <summary>
        /// This is empty here, so the context is never told the view is gone, unlike StrangeIoC's
        /// View.
        /// </summary>
        protected virtual void OnDestroy()
        {
        }

        private void Register()
        {
            if (!registeredWithContext && Context.firstContext != null)
            {
                registeredWithContext = true;
                // This always uses the first context, where StrangeIoC first looks up the view's
                // parents for a ContextView.
                Context.firstContext.AddView(this);
            }
        }
    }
}

namespace strange.extensions.dispatcher.api
{
    public interface IDispatcher
    {
    }
}

namespace strange.extensions.implicitBind.api
{
    public interface IImplicitBinder
    {
    }
}
