// Stand-in for Windows Workflow Foundation's System.Activities, which no registry serves for .NET here:
// the activity types that the plug-in's activities use, and WorkflowInvoker doing the runtime's part.
using System.Linq;
using System.Reflection;

namespace System.Activities
{
    public abstract class Activity
    {
        /// <summary>
        /// Stays null unless set, unlike Workflow Foundation, which defaults it to the type name.
        /// </summary>
        public string DisplayName { get; set; }
    }

    public abstract class Activity<TResult> : Activity
    {
        internal abstract TResult Run(CodeActivityContext context);
    }

    public abstract class CodeActivity<TResult> : Activity<TResult>
    {
        protected abstract TResult Execute(CodeActivityContext context);

        internal override TResult Run(CodeActivityContext context)
        {
            return Execute(context);
        }
    }

    public sealed class CodeActivityContext
    {
        internal CodeActivityContext()
        {
        }
    }

    public sealed class InArgument<T>
    {
        private readonly T _value;

        public InArgument()
        {
        }

        public InArgument(T value)
        {
            _value = value;
        }

        public static implicit operator InArgument<T>(T value)
        {
            return new InArgument<T>(value);
        }

        /// <summary>
        /// Ignores the context and returns the stored value, unlike Workflow Foundation, which
        /// resolves it through the context.
        /// </summary>
        public T Get(CodeActivityContext context)
        {
            return _value;
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class RequiredArgumentAttribute : Attribute
    {
    }

    public static class WorkflowInvoker
    {
        /// <summary>Refuses an unset required argument, gives unset optional ones their default value, and runs the activity.</summary>
        public static TResult Invoke<TResult>(Activity<TResult> workflow)
        {
            foreach (PropertyInfo property in workflow.GetType().GetProperties().Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(InArgument<>)))
            {
                if (property.GetValue(workflow) != null)
                    continue;
                if (property.IsDefined(typeof(RequiredArgumentAttribute)))
                    throw new ArgumentException("The required argument '" + property.Name + "' of " + workflow.DisplayName + " was not supplied.", property.Name);
                property.SetValue(workflow, Activator.CreateInstance(property.PropertyType));
            }
            return workflow.Run(new CodeActivityContext());
        }
    }
}
