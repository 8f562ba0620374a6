/*
 * Describes one auto-managed attribute of a form item for XML: the attribute id and, for each form
 * mode, a visual behaviour stored as numeric text. The constructor and Set both take a bit mask of
 * modes and write the same behaviour into each selected mode. Modes outside the mask keep their
 * values. Because Set returns the instance, calls can be chained to give different modes different
 * behaviours.
 */
using System;
using System.Xml.Serialization;

using SAPbouiCOM;

namespace Fensanix.Foundation.SboGui.SboXml {
	public class SboXmlFormItemAutoManagedAttribute {

		/// <summary>
		/// The serialized id; Id converts it to and from the BoAutoManagedAttr enum.
		/// </summary>
		[XmlAttribute("id")]
		public int IdAsInt;

		[XmlIgnore]
		[CLSCompliant(false)]
		public BoAutoManagedAttr Id {
			get { return (BoAutoManagedAttr)IdAsInt; }
			set { this.IdAsInt = (int)value; }
		}

		[XmlAttribute("description")]
		public string Description;

		[XmlAttribute("modeOk")]
		public string ModeOk;

		[XmlAttribute("modeAdd")]
		public string ModeAdd;

		[XmlAttribute("modeFind")]
		public string ModeFind;

		[XmlAttribute("modeView")]
		public string ModeView;

		public SboXmlFormItemAutoManagedAttribute() {
		}

		[CLSCompliant(false)]
		public SboXmlFormItemAutoManagedAttribute(
			BoAutoManagedAttr attr,
			int modes,
			BoModeVisualBehavior behaviour
		) {
			this.Id = attr;
			// Each mode flag is tested on its own; for example, a mask of afm_Add | afm_Find sets
			// ModeAdd and ModeFind to the behaviour's integer text and leaves ModeOk and ModeView
			// null.
			if ((modes & Convert.ToInt32(BoAutoFormMode.afm_Add)) != 0)
				this.ModeAdd = ((int)behaviour).ToString();
			if ((modes & Convert.ToInt32(BoAutoFormMode.afm_Find)) != 0)
				this.ModeFind = ((int)behaviour).ToString();
			if ((modes & Convert.ToInt32(BoAutoFormMode.afm_Ok)) != 0)
				this.ModeOk = ((int)behaviour).ToString();
			if ((modes & Convert.ToInt32(BoAutoFormMode.afm_View)) != 0)
				this.ModeView = ((int)behaviour).ToString();
		}

		/// <summary>
		/// Uses the same mask test as the constructor but returns this for chaining; a later call
		/// overwrites any mode it shares with an earlier one.
		/// </summary>
		[CLSCompliant(false)]
		public SboXmlFormItemAutoManagedAttribute Set(
			int modes,
			BoModeVisualBehavior behaviour
		) {
			if ((modes & Convert.ToInt32(BoAutoFormMode.afm_Add)) != 0)
				this.ModeAdd = ((int)behaviour).ToString();
			if ((modes & Convert.ToInt32(BoAutoFormMode.afm_Find)) != 0)
				this.ModeFind = ((int)behaviour).ToString();
			if ((modes & Convert.ToInt32(BoAutoFormMode.afm_Ok)) != 0)
				this.ModeOk = ((int)behaviour).ToString();
			if ((modes & Convert.ToInt32(BoAutoFormMode.afm_View)) != 0)
				this.ModeView = ((int)behaviour).ToString();

			return this;
		}
	}
}
