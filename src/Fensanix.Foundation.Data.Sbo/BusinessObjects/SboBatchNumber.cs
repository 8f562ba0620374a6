using System;

using SAPbobsCOM;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
	/// <summary>
	/// Abstract base class for SBO batch numbers.
	/// </summary>
	public abstract class SboBatchNumber : SboBusinessObject
	{
		#region Properties

		/// <summary>
		/// Gets and sets the admission date.
		/// </summary>
		public abstract DateTime AdmisionDate
		{
			get;
			set;
		}

		/// <summary>
		/// Gets and sets the base line number.
		/// </summary>
		public abstract int BaseLineNumber
		{
			get;
			set;
		}

		/// <summary>
		/// Gets and sets the batch number.
		/// </summary>
		public abstract string BatchNumber
		{
			get;
			set;
		}

		/// <summary>
		/// Gets and sets the expiry date.
		/// </summary>
		public abstract DateTime? BestBeforeDate
		{
			// The getter can return null, but the contract does not say whether a setter accepts
			// null.
			get;
			set;
		}

		/// <summary>
		/// Gets and sets the internal serial number.
		/// </summary>
		public abstract string InternalSerialNumber
		{
			get;
			set;
		}

		/// <summary>
		/// Gets and sets the location.
		/// </summary>
		public abstract string Location
		{
			get;
			set;
		}

		/// <summary>
		/// Gets and sets the serial number.
		/// </summary>
		public abstract string ManufacturerSerialNumber
		{
			get;
			set;
		}

		/// <summary>
		/// Gets and sets the manufacturing date.
		/// </summary>
		public abstract DateTime? ManufacturingDate
		{
			get;
			set;
		}

		/// <summary>
		/// Gets and sets the quantity of batches.
		/// </summary>
		public abstract double Quantity
		{
			get;
			set;
		}

		#endregion
	}
}
