/*
 * Compares objects for use as dictionary or set keys. Both objects must be non-null and of the
 * same runtime type. Reference types then match only by identity and value types by Equals, so two
 * nulls count as unequal.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

class ObjectReferenceComparer : IEqualityComparer<object>
{
	[return: MarshalAs(UnmanagedType.U1)]
	public virtual bool Equals(object x, object y)
	{
		if ((x != null ? true : false) && (y != null ? true : false))
		{
			Type typeX;
			Type typeY;

			typeX = x.GetType();
			typeY = y.GetType();
			if ((typeX != typeY ? true : false))
			{
				return false;
			}
			else 
			{
				if (!typeX.IsValueType && !typeX.IsEnum)
				{
					return ReferenceEquals(x, y);
				}
				return object.Equals(x, y);
			}
		}
		
		return false;
	}

	public virtual int GetHashCode(object obj)
	{
		return obj.GetHashCode();
	}
}
