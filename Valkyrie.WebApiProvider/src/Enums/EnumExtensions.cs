using System;
using System.ComponentModel;
using System.Reflection;

namespace Valkyrie.WebApiProvider.Enums
{
	public static class EnumExtensions
	{
		/// <summary>
		/// The member's Description, else its name; a value with no member gives its number.
		/// </summary>
		public static string GetEnumDescription(this Enum value)
		{
			var field = value.GetType().GetField(value.ToString());
			return field?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? value.ToString();
		}
	}
}
