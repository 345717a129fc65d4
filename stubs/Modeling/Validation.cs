// Stand-in for Microsoft's DSL Tools runtime (Microsoft.VisualStudio.Modeling.Validation): validation methods found by their attributes, categories, messages and observers.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;

namespace Microsoft.VisualStudio.Modeling.Validation
{
	[Flags]
	public enum ValidationCategories
	{
		Open = 1,
		Save = 2,
		Menu = 4,
		Load = 16
	}

	public enum ValidationState
	{
		Enabled
	}

	public enum ViolationType
	{
		Error,
		Warning
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public sealed class ValidationStateAttribute : Attribute
	{
		public ValidationStateAttribute(ValidationState state)
		{
			State = state;
		}

		public ValidationState State { get; }
	}

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class ValidationMethodAttribute : Attribute
	{
		public ValidationMethodAttribute(ValidationCategories categories)
		{
			Categories = categories;
		}

		public ValidationCategories Categories { get; }
	}

	public class ValidationMessage
	{
		public ValidationMessage(ViolationType type, string description, params ModelElement[] referencedModelElements)
		{
			Type = type;
			Description = description;
			ReferencedModelElements = Array.AsReadOnly(referencedModelElements ?? new ModelElement[0]);
		}

		public ViolationType Type { get; }
		public string Description { get; }
		internal IList<ModelElement> ReferencedModelElements { get; }
	}

	public class ValidationContext
	{
		private readonly ValidationController controller;

		internal ValidationContext(ValidationController controller)
		{
			this.controller = controller;
		}

		public void LogError(string description, string code, params ModelElement[] elements) => LogViolation(ViolationType.Error, description, code, elements);

		public void LogWarning(string description, string code, params ModelElement[] elements) => LogViolation(ViolationType.Warning, description, code, elements);

		/// <summary>
		/// The code argument is dropped in this stub, so a message holds only its type, description
		/// and elements, unlike the DSL Tools, where a validation message also keeps its code.
		/// </summary>
		public void LogViolation(ViolationType type, string description, string code, params ModelElement[] elements)
		{
			controller.Add(new ValidationMessage(type, description, elements));
		}
	}

	public class ValidationMessageObserver
	{
		protected internal virtual void OnValidationMessageAdded(ValidationMessage message)
		{
		}

		protected internal virtual void OnValidationMessagesCleared()
		{
		}
	}

	public class ValidationController
	{
		private readonly List<ValidationMessage> messages = new List<ValidationMessage>();
		private readonly List<ValidationMessageObserver> observers = new List<ValidationMessageObserver>();

		public ExtensionEnablement.ValidationExtensionRegistrar ValidationExtensionRegistrar { get; set; }

		public ReadOnlyCollection<ValidationMessage> ErrorMessages => messages.Where(m => m.Type == ViolationType.Error).ToList().AsReadOnly();

		public void AddObserver(ValidationMessageObserver observer)
		{
			if (observer != null && !observers.Contains(observer))
			{
				observers.Add(observer);
			}
		}

		public void RemoveObserver(ValidationMessageObserver observer) => observers.Remove(observer);

		public void ClearMessages()
		{
			messages.Clear();
			observers.ToList().ForEach(o => o.OnValidationMessagesCleared());
		}

		internal void Add(ValidationMessage message)
		{
			messages.Add(message);
			observers.ToList().ForEach(o => o.OnValidationMessageAdded(message));
		}

		public virtual bool Validate(IEnumerable<ModelElement> elements, ValidationCategories categories)
		{
			ClearMessages();
			var context = new ValidationContext(this);
			foreach (ModelElement element in elements.Where(e => e != null && !e.IsDeleted).Distinct().ToList())
			{
				foreach (MethodInfo method in MethodsFor(element.GetType(), categories))
				{
					try
					{
						method.Invoke(element, new object[] { context });
					}
					catch (TargetInvocationException e)
					{
						System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
					}
				}
			}
			return ErrorMessages.Count == 0;
		}

		private static IEnumerable<MethodInfo> MethodsFor(Type type, ValidationCategories categories)
		{
			for (Type t = type; t != null && t != typeof(ModelElement); t = t.BaseType)
			{
				if (!IsEnabled(t))
				{
					continue;
				}
				foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					var attributes = method.GetCustomAttributes(typeof(ValidationMethodAttribute), false).Cast<ValidationMethodAttribute>().ToList();
					if (attributes.Count > 0 && attributes.Any(a => (a.Categories & categories) != 0))
					{
						yield return method;
					}
				}
			}
		}

		private static bool IsEnabled(Type type)
		{
			for (Type t = type; t != null; t = t.BaseType)
			{
				var state = t.GetCustomAttributes(typeof(ValidationStateAttribute), false).Cast<ValidationStateAttribute>().FirstOrDefault();
				if (state != null)
				{
					return state.State == ValidationState.Enabled;
				}
			}
			return false;
		}
	}
}

namespace Microsoft.VisualStudio.Modeling.ExtensionEnablement
{
	public abstract class ValidationExtensionRegistrar
	{
		protected abstract string MetadataFilter { get; }
	}
}
