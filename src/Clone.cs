/*
 * Makes a member-by-member copy of an object using reflection. Value types are returned as they
 * are. Any other type gets a new instance from its parameterless constructor. Each public field
 * and each public property with a public setter is then filled from the source. A member's value
 * is copied with its own `ICloneable.Clone` when it has one, and otherwise by a recursive call to
 * `Copy`.
 */
using UnityEngine;
using System;
using RENNOTIA;


public class Clone
{
	public static object Copy( object obj )
	{
		if (obj == null) {
			return null;
		}

		object objValueType;

		Type type = obj.GetType();


		if (type.IsValueType) {
			objValueType = obj;
		}
		else
		{
			// `Activator.CreateInstance(type)` throws unless the type has a public parameterless
			// constructor.
			objValueType = System.Activator.CreateInstance( type );

			// With no binding flags, `GetMembers` returns only public members, so private state is
			// not copied.
			System.Reflection.MemberInfo[] members = obj.GetType().GetMembers();

			foreach (System.Reflection.MemberInfo member in members)
			{
				if( member.MemberType == System.Reflection.MemberTypes.Field)
				{
					System.Reflection.FieldInfo field = (System.Reflection.FieldInfo)member;
					object fieldValue = field.GetValue( obj );
					try {
						// String values implement `ICloneable`, so they take this branch rather
						// than recursing.
						if (fieldValue is System.ICloneable) {
							field.SetValue (objValueType, (fieldValue as System.ICloneable).Clone ());
						} else {
							field.SetValue (objValueType, Copy (fieldValue));
						}
				
					} catch( Exception e ) {
						// A field that fails to copy is logged and left at its default in the new
						// object; the loop then goes on to the next member.
						LogMgr.UnityError ( e.ToString () );
					}
				}
				else if( member.MemberType == System.Reflection.MemberTypes.Property )
				{
					System.Reflection.PropertyInfo myPropertyInfo = ( System.Reflection.PropertyInfo)member;

					System.Reflection.MethodInfo info = myPropertyInfo.GetSetMethod( false );
					if (info != null) {
						object propertyValue = myPropertyInfo.GetValue(obj, null);
						if ( propertyValue is System.ICloneable)
						{
							myPropertyInfo.SetValue( objValueType, (propertyValue as System.ICloneable).Clone(), null);
						}
						else
						{
							myPropertyInfo.SetValue( objValueType, Copy(propertyValue), null );
						}
					}
				}
			}
		}

		return objValueType;
	}
}
