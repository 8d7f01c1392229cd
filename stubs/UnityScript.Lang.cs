// Stand-in for UnityScript.Lang, the runtime library of Unity's UnityScript compiler (no registry serves it): the
// Array, built-ins and runtime services that the compiled scripts call.
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;

namespace UnityScript.Lang
{
	/// <summary>UnityScript's dynamic array: a list of objects.</summary>
	public class Array
	{
		private readonly List<object> items;

		public Array(params object[] items)
		{
			this.items = new List<object>(items);
		}

		public int length => items.Count;

		public object this[int index] => items[index];

		public void Unshift(object item)
		{
			items.Insert(0, item);
		}

		public object Shift()
		{
			object first = items[0];
			items.RemoveAt(0);
			return first;
		}

		public void Clear()
		{
			items.Clear();
		}

		public void RemoveAt(int index)
		{
			items.RemoveAt(index);
		}
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value)
		{
			return int.Parse(value);
		}
	}

	public static class UnityRuntimeServices
	{
		public static object Invoke(object target, string name, object[] args, Type scriptBaseType)
		{
			return RuntimeServices.Invoke(target, name, args);
		}

		/// <summary>
		/// Writes each changed value-type copy back into the member it was read from, in order, and stops at the
		/// first value of a reference type: from there on the chain holds references, so nothing is a copy.
		/// </summary>
		public static void PropagateValueTypeChanges(ValueTypeChange[] changes)
		{
			foreach (ValueTypeChange change in changes)
			{
				if (!change.Propagate())
				{
					break;
				}
			}
		}

		public abstract class ValueTypeChange
		{
			public abstract bool Propagate();
		}

		public class MemberValueTypeChange : ValueTypeChange
		{
			private readonly object target;
			private readonly string member;
			private readonly object value;

			public MemberValueTypeChange(object target, string member, object value)
			{
				this.target = target;
				this.member = member;
				this.value = value;
			}

			public override bool Propagate()
			{
				if (value == null || !value.GetType().IsValueType)
				{
					return false;
				}
				RuntimeServices.SetProperty(target, member, value);
				return true;
			}
		}
	}
}
