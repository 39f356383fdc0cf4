// Stand-in for StrangeIoC's commands (strange.extensions.command.api/impl).
using System;
using System.Collections.Generic;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using strange.extensions.signal.impl;

namespace strange.extensions.command.api
{
    /// <summary>
    /// The binder keeps one binding per signal type, and binding that signal again returns the
    /// first binding. Unbind detaches its listener. Payload bindings are removed before Execute,
    /// even when creation or injection throws.
    /// </summary>
    public interface ICommand
    {
        void Execute();
    }

    public interface ICommandBinder
    {
        ICommandBinding Bind<TSignal>();
        void Unbind<TSignal>();
    }

    public interface ICommandBinding
    {
        ICommandBinding To<TCommand>();
    }
}

namespace strange.extensions.command.impl
{
    public class Command : ICommand
    {
        /// <summary>
        /// StrangeIoC's base Execute throws a CommandException asking for an override, but this one
        /// does nothing.
        /// </summary>
        public virtual void Execute()
        {
        }
    }

    public class CommandBinding : ICommandBinding
    {
        internal readonly List<Type> commands = new List<Type>();
        internal BaseSignal signal;
        internal Action<BaseSignal, object[]> listener;

        public ICommandBinding To<TCommand>()
        {
            commands.Add(typeof(TCommand));
            return this;
        }
    }

    /// <summary>
    /// Binds a signal to commands: each Dispatch creates each command, injects it (the signal's payload bound by
    /// its types for that injection) and calls Execute. The signal is bound as a singleton if it is not bound yet.
    /// </summary>
    public class CommandBinder : ICommandBinder
    {
        private readonly IInjectionBinder injectionBinder;
        private readonly Dictionary<Type, CommandBinding> bindings = new Dictionary<Type, CommandBinding>();

        public CommandBinder(IInjectionBinder injectionBinder)
        {
            this.injectionBinder = injectionBinder;
        }

        public ICommandBinding Bind<TSignal>()
        {
            CommandBinding binding;
            if (bindings.TryGetValue(typeof(TSignal), out binding))
            {
                return binding;
            }
            if (injectionBinder.GetBinding<TSignal>() == null)
            {
                injectionBinder.Bind<TSignal>().ToSingleton();
            }
            binding = new CommandBinding();
            binding.signal = (BaseSignal)(object)injectionBinder.GetInstance<TSignal>();
            binding.listener = (signal, args) => Run(binding, args);
            binding.signal.AddBaseListener(binding.listener);
            bindings[typeof(TSignal)] = binding;
            return binding;
        }

        public void Unbind<TSignal>()
        {
            CommandBinding binding;
            if (bindings.TryGetValue(typeof(TSignal), out binding))
            {
                binding.signal.RemoveBaseListener(binding.listener);
                bindings.Remove(typeof(TSignal));
            }
        }

        private void Run(CommandBinding binding, object[] args)
        {
            Type[] types = binding.signal.GetTypes();
            foreach (Type commandType in binding.commands.ToArray())
            {
                for (int i = 0; i < types.Length; i++)
                {
                    injectionBinder.Bind(types[i]).ToValue(args[i]);
                }
                ICommand command;
                try
                {
                    command = (ICommand)injectionBinder.Inject(Activator.CreateInstance(commandType, true));
                }
                finally
                {
                    foreach (Type type in types)
                    {
                        injectionBinder.Unbind(type);
                    }
                }
                command.Execute();
            }
        }
    }
}
