/*
 * Marks a class with a Type, kept in a read-only public field.
 */
using System;

namespace WelbeVel.IAP
{
	[AttributeUsage(AttributeTargets.Class)]
	public class IAPProductMenuAttribute : Attribute
	{
		public readonly Type Type ;

		public IAPProductMenuAttribute(Type type)
		{
			Type = type ;
		}
	}
}
