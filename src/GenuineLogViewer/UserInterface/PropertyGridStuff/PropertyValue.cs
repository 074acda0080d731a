/*
 * Holds one entry's category, label, description and value, set once in the constructor and
 * exposed only through getters, matching the first four ItemPropertyDescriptor constructor
 * arguments.
 */
namespace GenuineLogViewer.UserInterface.PropertyGridStuff
{
	public class PropertyValue
	{
		string _category, _displayName, _description;
		object _val;
		public PropertyValue(string category, string displayName, string description, object val) { 
			_category = category;
			_displayName = displayName;
			_description = description;
			_val = val;
		}

		public string Category
		{
			get {return _category;}
		}

		public string DisplayName
		{
			get {return _displayName;}
		}

		public string Description
		{
			get {return _description;}
		}

		public object Val
		{
			get {return _val;}
		}
	}
}
