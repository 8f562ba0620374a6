namespace Fensanix.Foundation.SboGui.SboXml {
	/// <summary>
	/// Values of SboXmlFormItem.Visible.
	/// </summary>
	public enum SboXmlVisible {
		SboInvisible = 0,
		SboVisible = 1
	}

	/// <summary>
	/// Values of the form XML's 0/1 attributes, such as SboXmlFormItemSpecific.AffectsFormMode.
	/// </summary>
	public enum SboXmlTrueFalse {
		SboFalse = 0,
		SboTrue = 1
	}
}
