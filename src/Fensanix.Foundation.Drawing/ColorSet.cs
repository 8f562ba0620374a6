/*
 * Holds a group of four colors: a light and a dark fill color, and a light and a dark border
 * color, as used by the presets in ColorSetProvider.
 */
using System.Drawing;

namespace Fensanix.Foundation.Drawing
{
    public class ColorSet
    {
        #region Construction and Destruction

            /// <summary>
            /// Values are stored as given, with no checks; they are set only here and exposed
            /// through getter-only properties, so they stay fixed after construction.
            /// </summary>
            public ColorSet(Color fillColorLight, Color fillColorDark, Color borderColorLight, Color borderColorDark)
            {
                m_fillColorLight = fillColorLight;
                m_fillColorDark = fillColorDark;
                m_borderColorLight = borderColorLight;
                m_borderColorDark = borderColorDark;
            }

        #endregion

        #region Exposed Properties

        public Color FillColorLight { get { return m_fillColorLight; } }

        public Color FillColorDark { get { return m_fillColorDark; } }

        public Color BorderColorLight { get { return m_borderColorLight; } }

        public Color BorderColorDark { get { return m_borderColorDark; } }
            
        #endregion

        #region Private Members

            private Color m_fillColorLight;

            private Color m_fillColorDark;

            private Color m_borderColorLight;

            private Color m_borderColorDark;

        #endregion
    }
}
