/*
 * Describes an automated storage location with an active flag and WMS and ASRS import and export
 * folders. It also holds an items collection and its bin locations. Locations is the list the
 * attributes mark as lines. InputLocations and OutputLocations are working lists split from it by
 * direction. FillInputOutputLocations splits Locations into those two lists, and
 * FillLocationsBeforeSave rebuilds Locations from them. Code that edits the split lists must call
 * FillLocationsBeforeSave before saving, or Locations keeps its old content.
 */
using Fensanix.Foundation.Collections;
using System;
using System.Linq;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using System.Xml.Serialization;

using Fensanix.Sbo.Logex.Data.Providers;
using System.ComponentModel;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
	#region Main


	[SboBusinessObject(typeof(TordeniaOseAutomatedStorageProvider), true)]
	[SboObjectType("TORDENIA_OSAS")]
	[SboTableDefinition("TORDENIA_OSAS")]
	public class TordeniaOseAutomatedStorage : TordeniaOseStorageLocationBase,IXmlSerializable
	{
		#region Private properties

		private CollectionWithDispose<TordeniaOseStorageItem> m_items;
		private CollectionWithDispose<TordeniaOseAutomatedInOutLocation> m_locations;
		private string m_wmsExportFolder;
		private string m_wmsImportFolder;
		private string m_asrsExportFolder;
		private string m_asrsImportFolder;
		private bool m_isActive;
		private CollectionWithDispose<TordeniaOseAutomatedInOutLocation> m_inputLocations;
		private CollectionWithDispose<TordeniaOseAutomatedInOutLocation> m_outputLocations;

		#endregion



		#region Constructor

		public TordeniaOseAutomatedStorage()
		{
			// All four collections are created here, so the getters never return null and need no
			// setters.
			m_items = new CollectionWithDispose<TordeniaOseStorageItem>();
			m_locations = new CollectionWithDispose<TordeniaOseAutomatedInOutLocation>();
			m_inputLocations = new CollectionWithDispose<TordeniaOseAutomatedInOutLocation>();
			m_outputLocations = new CollectionWithDispose<TordeniaOseAutomatedInOutLocation>();
		}
		#endregion

		#region Public properties

		/// <summary>
		/// The property is called Active but maps to the IsActive column, which SboBooleanConvertor
		/// turns into bool.
		/// </summary>
		[SboColumnDefinition("IsActive", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
		public bool Active
		{
			get
			{
				return m_isActive;
			}
			set
			{
				m_isActive = value;
			}
		}

		[Description("Defines the wms export folder")]
		[SboColumnDefinition("WMSExportFolder", CanBeNull = true)]
		public string WMSExportFolder
		{
			get
			{
				return m_wmsExportFolder;
			}
			set
			{
				m_wmsExportFolder = value;
			}
		}

		[Description("Defines the wms export folder")]
		[SboColumnDefinition("WMSImportFolder", CanBeNull = true)]
		public string WMSImportFolder
		{
			get
			{
				return m_wmsImportFolder;
			}
			set
			{
				m_wmsImportFolder = value;
			}
		}

		[Description("Defines the wms export folder")]
		[SboColumnDefinition("ASRSExportFolder", CanBeNull = true)]
		public string ASRSExportFolder
		{
			get
			{
				return m_asrsExportFolder;
			}
			set
			{
				m_asrsExportFolder = value;
			}
		}

		[Description("Defines the wms export folder")]
		[SboColumnDefinition("ASRSImportFolder", CanBeNull = true)]
		public string ASRSImportFolder
		{
			get
			{
				return m_asrsImportFolder;
			}
			set
			{
				m_asrsImportFolder = value;
			}
		}

		[Description("The warehouse automation items collection.")]
		[TordeniaLines]
		public CollectionWithDispose<TordeniaOseStorageItem> Items
		{
			get { return m_items; }
		}

		[Description("The warehouse automation items collection.")]
		[TordeniaLines]
		public CollectionWithDispose<TordeniaOseAutomatedInOutLocation> Locations
		{
			get { return m_locations; }
		}

		/// <summary>
		/// Not marked as lines, so only Locations carries the bins; these two lists exist only
		/// through the Fill methods.
		/// </summary>
		public CollectionWithDispose<TordeniaOseAutomatedInOutLocation> InputLocations
		{
			get { return m_inputLocations; }
		}
		public CollectionWithDispose<TordeniaOseAutomatedInOutLocation> OutputLocations
		{
			get { return m_outputLocations; }
		}
		#endregion

		#region Implemented methods

		protected override void Dispose(bool disposing)
		{			
			// base.Dispose sits in finally so it still runs if disposing an item or location
			// throws.
			try
			{
				m_items.ClearItemsWithDispose();
				m_locations.ClearItemsWithDispose();
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		public void FillInputOutputLocations()
		{
			// Appends to InputLocations and OutputLocations without clearing them, so a second
			// call adds each location to them again.
			foreach (TordeniaOseAutomatedInOutLocation location in m_locations)
			{
				// Only INPUT goes to the input list; every other Direction value, OUTPUT included,
				// ends up in the output list.
				if (location.Direction == TordeniaOseASRSBinDirectionType.INPUT)
					m_inputLocations.Add(location);
				else
					m_outputLocations.Add(location);
			}
		}
		public void FillLocationsBeforeSave()
		{
			// A plain Clear rather than ClearItemsWithDispose: the removed locations are not
			// disposed, which matters because the same objects are added back from the split lists
			// below.
			m_locations.Clear();
			// Inputs are added before outputs, and Contains skips a location already present. For
			// example, inputs [A, B] and outputs [B, C] give Locations [A, B, C].
			foreach (TordeniaOseAutomatedInOutLocation itm in m_inputLocations)
			{
				if (!m_locations.Contains(itm))
					m_locations.Add(itm);
			}
			foreach (TordeniaOseAutomatedInOutLocation itm in m_outputLocations)
			{
				if (!m_locations.Contains(itm))
					m_locations.Add(itm);
			}
		}
		#endregion
	}

	#endregion
}
