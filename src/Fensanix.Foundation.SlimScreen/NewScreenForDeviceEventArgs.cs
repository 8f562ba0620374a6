/*
 * Carries the screen request a session driver raises through its NewScreenForDevice event: the
 * screen interface type, the culture, and the initialization parameters. The session handler reads
 * all three and passes them on to the device.
 */
namespace Fensanix.Foundation.SlimScreen
{
    using System;
    using System.Collections.ObjectModel;
    using System.Globalization;
		using global::Fensanix.Foundation.Messages;

    public class NewScreenForDeviceEventArgs : EventArgs
    {
        private Type m_screenInterface;
        private CultureInfo m_screenCultureInfo;
        private ReadOnlyCollection<Parameter> m_initializationParameters;

        public NewScreenForDeviceEventArgs(Type screenInterface, CultureInfo screenCultureInfo, ReadOnlyCollection<Parameter> initializationParameters)
        {
            // Only a non-null interface type is accepted, because screens are addressed by
            // interface.
            Validate.IsNotNull(screenInterface, "screenInterface");
            Validate.IsInterface(screenInterface, "screenInterface");

            // A null parameter list becomes an empty read-only list, so readers never have to
            // check for null. The culture is stored as given and may be null.
            if (initializationParameters == null)
            {
                initializationParameters = new System.Collections.Generic.List<Parameter>().AsReadOnly();
            }

            this.m_screenInterface = screenInterface;
            this.m_initializationParameters = initializationParameters;
            this.m_screenCultureInfo = screenCultureInfo;
        }

        public Type ScreenType
        {
            get
            {
                return this.m_screenInterface;
            }
        }

        public CultureInfo ScreenCultureInfo
        {
            get
            {
                return this.m_screenCultureInfo;
            }
        }

        public ReadOnlyCollection<Parameter> InitializationParameters
        {
            get
            {
                return this.m_initializationParameters;
            }
        }
    }
}
