using System;

namespace MagicCube.Common
{
	// Marks a config field that ConfigManager fills from the table.
	[AttributeUsage(AttributeTargets.Field)]
	public class ConfigDataAttribute : Attribute
	{
	}
}
