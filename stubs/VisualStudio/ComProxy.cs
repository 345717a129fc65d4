// Plain stand-in for Visual Studio: serves a COM interface of the interop assemblies from a plain object.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace VisualStudio
{
	// A call on the interface goes to the target's public method (or property accessor, event accessor) of the same name
	// and parameter count; a member that the target lacks throws NotImplementedException: nothing calls it.
	sealed class ComProxy : RealProxy, IRemotingTypeInfo
	{
		readonly Type[] interfaces;

		ComProxy(object target, Type[] interfaces)
			: base(interfaces[0])
		{
			Target = target;
			this.interfaces = interfaces;
		}

		public object Target { get; }

		public string TypeName { get; set; }

		public static T Create<T>(object target, params Type[] more)
		{
			return (T)new ComProxy(target, new[] { typeof(T) }.Concat(more).ToArray()).GetTransparentProxy();
		}

		public bool CanCastTo(Type fromType, object o)
		{
			return interfaces.Any(fromType.IsAssignableFrom);
		}

		public override IMessage Invoke(IMessage msg)
		{
			var call = (IMethodCallMessage)msg;
			object[] args = call.Args;
			MethodInfo method = Target.GetType().GetMethods().FirstOrDefault(m => m.Name == call.MethodName && m.GetParameters().Length == args.Length);
			if (method == null)
			{
				return new ReturnMessage(new NotImplementedException(call.MethodBase.DeclaringType.Name + "." + call.MethodName), call);
			}
			try
			{
				return new ReturnMessage(method.Invoke(Target, args), args, args.Length, call.LogicalCallContext, call);
			}
			catch (TargetInvocationException e)
			{
				return new ReturnMessage(e.InnerException, call);
			}
		}
	}
}
