/*
 * Shows a single fixed entry in a property grid under a chosen category, label and description.
 * The descriptor holds the entry's value itself instead of reading it from a component. Attributes
 * come from a base descriptor. Reset and set requests change nothing.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;

namespace GenuineLogViewer.UserInterface.PropertyGridStuff
{
    public class ItemPropertyDescriptor : PropertyDescriptor
    {
        PropertyDescriptor _propertyDescriptor;
        string _category, _displayName, _description;
        object _value;
        /// <summary>
        /// The base constructor copies the name and attributes of basePropertyDescriptor, and the
        /// overrides below then replace the category, display name, description and name.
        /// </summary>
        public ItemPropertyDescriptor(string category, string displayName, string description, object val, PropertyDescriptor basePropertyDescriptor) : base(basePropertyDescriptor)
        {
			_category = category;
			_displayName = displayName;
			_description = description;
			_value = val;
			_propertyDescriptor = basePropertyDescriptor;
        }

        public override string Category
        {
			get {return _category;}
        }

        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override Type ComponentType
        {
            get {return typeof(string);}
        }

        public override string DisplayName
        {
			get {return _displayName;}
        }

        public override string Description
        {
			get {return _description;}
        }

        /// <summary>
        /// The component argument is ignored, so every component shows the value stored at
        /// construction.
        /// </summary>
        public override object GetValue(object component)
        {
            return _value; 
        }

        public override bool IsReadOnly
        {
            get {return false;}
        }

        public override string Name
        {
            // The grid tells entries apart by name, so each entry's name is its group and label.
            get {return _category + "." + _displayName;}
        }

        public override Type PropertyType
        {
            get {return typeof(string);}
        }

        public override void ResetValue(object component)
        {
        }

        /// <summary>
        /// Returning false tells the grid the value is unchanged from its default, so it is not
        /// shown as modified.
        /// </summary>
        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }

        public override void SetValue(object component, object value)
        {
        }
    }
}
