// Stand-in for the Parse SDK (Parse.ParseClassNameAttribute, Parse.ParseFieldNameAttribute): the
// class name names the stored class of a ParseObject subclass; the field name is not used (a
// property is stored under the name its getter and setter pass).
using System;

namespace Parse
{
	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public sealed class ParseClassNameAttribute : Attribute
	{
		public ParseClassNameAttribute(string className)
		{
			ClassName = className;
		}

		public string ClassName { get; private set; }
	}

	[AttributeUsage(AttributeTargets.Property)]
	public sealed class ParseFieldNameAttribute : Attribute
	{
		public ParseFieldNameAttribute(string fieldName)
		{
		}
	}
}
