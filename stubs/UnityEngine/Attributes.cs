// Stand-in for the Unity engine (UnityEngine.AddComponentMenu, RequireComponent, SerializeField,
// SpaceAttribute): attribute holders. RequireComponent is honoured by AddComponent.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type requiredType;

		public RequireComponent(Type t)
		{
			requiredType = t;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
		public SerializeField()
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class SpaceAttribute : Attribute
	{
		/// <summary>
		/// The height is dropped in this stub; Unity keeps it in a public height field.
		/// </summary>
		public SpaceAttribute(float height)
		{
		}
	}
}
