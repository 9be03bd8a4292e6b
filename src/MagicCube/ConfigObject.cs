using System;
using System.Globalization;
using System.Reflection;

namespace MagicCube.Common
{
	public class ConfigObject
	{
		// Sets the public field of that name from the text; a missing value keeps the default.
		public void setAttributeValue(string name, string value)
		{
			FieldInfo field = GetType().GetField(name);
			if (field == null || value == null)
			{
				return;
			}
			field.SetValue(this, Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
		}
	}
}
