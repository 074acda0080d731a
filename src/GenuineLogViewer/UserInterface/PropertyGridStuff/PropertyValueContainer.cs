/*
 * Presents a list of PropertyValue entries to a PropertyGrid as though they were the properties of
 * one object. Callers add entries with AddProperty. The first request for descriptors turns each
 * entry into an ItemPropertyDescriptor and caches the result, so entries added after that request
 * do not appear. Both GetProperties overloads return that cache. The other ICustomTypeDescriptor
 * members pass noCustomTypeDesc as true to TypeDescriptor and return the default reflection-based
 * answers.
 */
namespace GenuineLogViewer.UserInterface.PropertyGridStuff
{
	using System;
	using System.Collections;
	using System.ComponentModel;

	public class PropertyValueContainer : ICustomTypeDescriptor
	{
		private ArrayList _propertyValues = new ArrayList();

		private PropertyDescriptorCollection _propertyDescriptorCollection;


		public PropertyValueContainer()
		{
		}




		public void AddProperty(PropertyValue propertyValue)
		{
			_propertyValues.Add(propertyValue);
		}




		public PropertyDescriptorCollection PropertyDescriptorCollection
		{
			get
			{
				// The call skips this class's custom descriptor, so it does not loop back into
				// this getter. The only public property it can find is
				// PropertyDescriptorCollection, and element [0] is given to every item descriptor.
				// The lookup runs on each access, even after the cache is built.
				PropertyDescriptorCollection reflectedProperties = TypeDescriptor.GetProperties(this, true);

				//
				// We create a new propertyDescriptorCollection if required
				//
				if (_propertyDescriptorCollection == null)
				{
					//
					// We clone the propertyDescriptorCollection out of our list
					//
					_propertyDescriptorCollection = new PropertyDescriptorCollection(null);

					// Descriptors keep the order in which entries were added.
					foreach(PropertyValue propertyValue in _propertyValues)
					{
						_propertyDescriptorCollection.Add(new ItemPropertyDescriptor(propertyValue.Category,
																				propertyValue.DisplayName,
																				propertyValue.Description,
																				propertyValue.Val,
																				reflectedProperties[0]));
					}
				}

				//
				// We return the cloned propertyDescriptorCollection
				//
				return _propertyDescriptorCollection;
			}
		}






		#region ICustomTypeDescriptor Members

		public TypeConverter GetConverter()
		{
			return TypeDescriptor.GetConverter(this, true);
		}

		public EventDescriptorCollection GetEvents(Attribute[] attributes)
		{
			return TypeDescriptor.GetEvents(this, attributes, true);
		}

		EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
		{
			return TypeDescriptor.GetEvents(this, true);
		}

		public string GetComponentName()
		{
			return TypeDescriptor.GetComponentName(this, true);
		}

		/// <summary>
		/// Returns this container for every descriptor, so the grid reads each value through the
		/// item descriptors against this object.
		/// </summary>
		public object GetPropertyOwner(PropertyDescriptor pd)
		{
			return this;
		}

		public AttributeCollection GetAttributes()
		{
			return TypeDescriptor.GetAttributes(this, true);
		}

		/// <summary>
		/// The attribute filter is ignored, and every call returns the same cached collection.
		/// </summary>
		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			return PropertyDescriptorCollection;
		}

		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
		{
			return PropertyDescriptorCollection;
		}

		public object GetEditor(Type editorBaseType)
		{
			return TypeDescriptor.GetEditor(this, editorBaseType, true);
		}

		public PropertyDescriptor GetDefaultProperty()
		{
			return TypeDescriptor.GetDefaultProperty(this, true);
		}

		public EventDescriptor GetDefaultEvent()
		{
			return TypeDescriptor.GetDefaultEvent(this, true);
		}

		public String GetClassName()
		{
			return TypeDescriptor.GetClassName(this, true);
		}

		#endregion
	}
}
