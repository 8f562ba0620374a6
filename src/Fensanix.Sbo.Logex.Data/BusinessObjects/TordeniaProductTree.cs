/*
 * Extends the SAP bill-of-materials header from SboProductTree with one add-on column,
 * U_TORDENIA_SNMM, which holds the serial number management method as a one-character code. The
 * property converts between that code and the TordeniaSerialNumberManagementMethod enum.
 * TordeniaProductionOrder declares the same column with the same attribute.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using SAPbobsCOM;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
	/// <summary>
	/// The SAP product tree header.
	/// </summary>
	[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Tree",
		Justification = "Bill of material header.")]
	public class TordeniaProductTree : SboProductTree<TordeniaProductTreeLine>
	{

		[SboColumnDefinition("U_TORDENIA_SNMM", "Serial number management method", SboFieldType.Alpha, 1, SboFieldSubType.None, DefaultValue = "N",
			SboBOColumnConverterType = typeof(TordeniaSerialNumberManagementMethodConvertor), IsMandatory = true)]
		public TordeniaSerialNumberManagementMethod SerialNumberManagementMethod
		{
			// Each get and each set creates its own TordeniaSerialNumberManagementMethodConvertor,
			// and Convert.ToString turns the convertor's result into the stored text.
			get { return (TordeniaSerialNumberManagementMethod)new TordeniaSerialNumberManagementMethodConvertor().ConvertColumnToBOProperty(this["U_TORDENIA_SNMM"]); }
			set
			{
				TordeniaSerialNumberManagementMethodConvertor c = new TordeniaSerialNumberManagementMethodConvertor();
				this["U_TORDENIA_SNMM"] = Convert.ToString(c.ConvertBOPropertyToColumn(value));
			}
		}

		/// <summary>
		/// Only code in this assembly or a subclass can build the wrapper; the SAPbobsCOM product
		/// tree and the new-tree flag go to the base unchanged.
		/// </summary>
		[CLSCompliant(false)]
		protected internal TordeniaProductTree(IProductTrees productTree, bool isNewProductTree)
			: base(productTree, isNewProductTree)
		{
		}

	}
}
