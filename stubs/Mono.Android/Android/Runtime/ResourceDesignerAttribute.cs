// Stand-in for Mono.Android's ResourceDesignerAttribute: names the app's Resource class, where the
// stand-in finds the ids of layouts, views, strings and the rest.
using System;

namespace Android.Runtime
{
	[AttributeUsage(AttributeTargets.Assembly)]
	public sealed class ResourceDesignerAttribute : Attribute
	{
		public ResourceDesignerAttribute(string fullName)
		{
			FullName = fullName;
		}

		public string FullName { get; private set; }

		public bool IsApplication { get; set; }
	}
}
