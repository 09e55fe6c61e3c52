/*
 * Lists the public fields and properties of an instance's runtime type as name and type pairs,
 * caching each list after the first call. It also reads or writes a public property by name
 * through reflection.
 */
using System;
using System.Reflection;

public class PropertyReader
{
	public struct Variable
	{
		public string name;

		public Type type;
	}

	private Variable[] _fields_cache;

	private Variable[] _props_cache;

	public PropertyReader()
	{
	}

	public Variable[] getFields()
	{
		if (_fields_cache == null)
		{
			// GetType returns the derived type, so a subclass lists its own members. The cache is
			// kept per instance.
			_fields_cache = getFields(GetType());
		}
		return _fields_cache;
	}

	public Variable[] getProperties()
	{
		if (_props_cache == null)
		{
			_props_cache = getProperties(GetType());
		}
		return _props_cache;
	}

	public object getValue(string name)
	{
		// If no public property has this name, GetProperty returns null and this line throws
		// NullReferenceException. setValue behaves the same way.
		return GetType().GetProperty(name).GetValue(this, null);
	}

	public void setValue(string name, object value)
	{
		GetType().GetProperty(name).SetValue(this, value, null);
	}

	public static Variable[] getFields(Type type)
	{
		FieldInfo[] fields = type.GetFields();
		Variable[] vars = new Variable[fields.Length];
		for (int i = 0; i < fields.Length; i++)
		{
			vars[i].name = fields[i].Name;
			vars[i].type = fields[i].FieldType;
		}
		return vars;
	}

	public static Variable[] getProperties(Type type)
	{
		PropertyInfo[] properties = type.GetProperties();
		Variable[] vars = new Variable[properties.Length];
		for (int i = 0; i < properties.Length; i++)
		{
			vars[i].name = properties[i].Name;
			vars[i].type = properties[i].PropertyType;
		}
		return vars;
	}
}
