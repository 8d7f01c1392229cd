// Stand-in for Boo.Lang.Runtime, the runtime library of Boo that UnityScript compiles against (no registry serves it):
// the members of RuntimeServices that the compiled scripts call, doing their work by reflection and dynamic.
using System;
using System.Linq;
using System.Reflection;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		private const BindingFlags Members = BindingFlags.Public | BindingFlags.Instance;

		public static object GetProperty(object target, string name)
		{
			PropertyInfo property = target.GetType().GetProperty(name, Members);
			return property != null ? property.GetValue(target) : target.GetType().GetField(name, Members).GetValue(target);
		}

		public static object SetProperty(object target, string name, object value)
		{
			PropertyInfo property = target.GetType().GetProperty(name, Members);
			if (property != null)
			{
				property.SetValue(target, Coerce(value, property.PropertyType));
			}
			else
			{
				FieldInfo field = target.GetType().GetField(name, Members);
				field.SetValue(target, Coerce(value, field.FieldType));
			}
			return value;
		}

		/// <summary>
		/// A Type target calls its static method; any other target its instance method, chosen by name, argument
		/// count and argument types (a null argument fits any reference type).
		/// </summary>
		public static object Invoke(object target, string name, object[] args)
		{
			Type type = target as Type ?? target.GetType();
			MethodInfo method = type.GetMethods(BindingFlags.Public | (target is Type ? BindingFlags.Static : BindingFlags.Instance)).First(m => m.Name == name && Fits(m.GetParameters(), args));
			return method.Invoke(target is Type ? null : target, args);
		}

		private static bool Fits(ParameterInfo[] parameters, object[] args)
		{
			return parameters.Length == args.Length && parameters.Zip(args, (p, a) => a == null ? !p.ParameterType.IsValueType : p.ParameterType.IsInstanceOfType(a)).All(fits => fits);
		}

		public static object InvokeBinaryOperator(string operatorName, object lhs, object rhs)
		{
			dynamic a = lhs, b = rhs;
			switch (operatorName)
			{
				case "op_Addition": return a + b;
				case "op_Subtraction": return a - b;
				case "op_Multiply": return a * b;
				case "op_GreaterThan": return a > b;
				default: throw new MissingMethodException(operatorName);
			}
		}

		public static string op_Addition(string lhs, string rhs)
		{
			return lhs + rhs;
		}

		public static object Coerce(object value, Type toType)
		{
			return value == null || toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType);
		}

		public static int UnboxInt32(object value)
		{
			return Convert.ToInt32(value);
		}

		public static float UnboxSingle(object value)
		{
			return Convert.ToSingle(value);
		}

		public static bool ToBool(object value)
		{
			return value is UnityEngine.Object o ? (bool)o : value is bool b ? b : value != null;
		}

		public static bool EqualityOperator(object lhs, object rhs)
		{
			return Equals(lhs, rhs);
		}
	}
}
