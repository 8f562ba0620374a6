using System;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.SboGui {
	// Comment: AddOnEvent object. also used at global event not raised by an item event

	public class AppEventArgs : EventArgs {
		private AppEventTypes m_eventType;

		/// <summary>
		/// The event type is fixed at construction and only this assembly can change it later, so
		/// one instance can be reused for several global events.
		/// </summary>
		public AppEventArgs(AppEventTypes eventType) {
			this.m_eventType = eventType;
		}
		
		public AppEventTypes EventType {
			get { return m_eventType; }
			internal set { m_eventType = value; }
		}
	}
}
