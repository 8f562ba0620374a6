/*
 * Serializable wrapper around a TordeniaDictionary keyed by string with PackagingTypeInfo values;
 * the getter creates an empty dictionary when none is set, so reading it never yields null, even
 * after null is assigned.
 */
using System;
using Fensanix.Foundation.Collections;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Definitions.DataObjects
{
	[Serializable()]
	public class PackagingTypeInfos
	{
	    private TordeniaDictionary<string, PackagingTypeInfo> m_packagingTypeInfoList;

		public Fensanix.Foundation.Collections.TordeniaDictionary<string, PackagingTypeInfo> PackagingTypeInfoList
		{
			get
			{
                if (m_packagingTypeInfoList == null)
                {
                    m_packagingTypeInfoList = new Fensanix.Foundation.Collections.TordeniaDictionary<string, PackagingTypeInfo>();
                }
				return m_packagingTypeInfoList;
			}
			set { m_packagingTypeInfoList = value; }
		}
	}
}
