/*
 * Maps one row of the TORDENIA_LOIM table to a plain object, with each property a getter and
 * setter over its own private field. The attributes on the class and properties name the table,
 * the provider type TordeniaLocationImageProvider and each column. No property checks or derives
 * anything, and X, Y, Height and Width have no link in the code to OriginalHeight and
 * OriginalWidth. Two columns go through converters: SboBooleanConvertor for IsBackground and
 * TordeniaLocationImageTypeConvertor for LocationImageType.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    ///     Business object wrapper for location images.
    /// </summary>
    [SboObjectType("TORDENIA_LOIM")]
    [SboTableDefinition("TORDENIA_LOIM")]
    [SboBusinessObject(typeof(TordeniaLocationImageProvider),
        true)]
    public class TordeniaLocationImage : TordeniaDataInternalKey
    {
        /// <summary>
        /// Location code.
        /// </summary>
        [SboColumnDefinition("LocationCode", CanBeNull = false)]
        public string LocationCode
        {
            get { return m_locationCode; }
            set { m_locationCode = value; }
        }

        /// <summary>
        /// Holds null until set; the column attribute marks LocationCode as non-null, but the
        /// setter itself does no check and accepts null.
        /// </summary>
        private string m_locationCode;

        /// <summary>
        /// Image path.
        /// </summary>
        [SboColumnDefinition("ImagePath", CanBeNull = false)]
        public string ImagePath
        {
            get { return m_imagePath; }
            set { m_imagePath = value; }
        }

        /// <summary>
        /// Same as m_locationCode: non-null in the column attribute, unchecked in the setter.
        /// </summary>
        private string m_imagePath;

        /// <summary>
        /// Is background.
        /// </summary>
        [SboColumnDefinition("IsBackground", SboBOColumnConverterType = typeof(SboBooleanConvertor), CanBeNull = false)]
        public bool IsBackground
        {
            get { return m_isBackground; }
            set { m_isBackground = value; }
        }

        /// <summary>
        /// Holds a plain bool; the stored column form is left to SboBooleanConvertor on the
        /// attribute, so code in this class never handles it.
        /// </summary>
        private bool m_isBackground;

        /// <summary>
        /// X coordinate.
        /// </summary>
        [SboColumnDefinition("X", CanBeNull = false)]
        public int X
        {
            get { return m_x; }
            set { m_x = value; }
        }

        /// <summary>
        /// X, Y, Height and Width all default to 0 and accept any int, negatives included.
        /// </summary>
        private int m_x;

        /// <summary>
        /// Y coordinate.
        /// </summary>
        [SboColumnDefinition("Y", CanBeNull = false)]
        public int Y
        {
            get { return m_y; }
            set { m_y = value; }
        }

        private int m_y;

        /// <summary>
        /// Height.
        /// </summary>
        [SboColumnDefinition("Height", CanBeNull = false)]
        public int Height
        {
            get { return m_height; }
            set { m_height = value; }
        }

        private int m_height;

        /// <summary>
        /// Width.
        /// </summary>
        [SboColumnDefinition("Width", CanBeNull = false)]
        public int Width
        {
            get { return m_width; }
            set { m_width = value; }
        }

        private int m_width;

        /// <summary>
        /// Original height.
        /// </summary>
        [SboColumnDefinition("OriginalHeight", CanBeNull = false)]
        public int OriginalHeight
        {
            get { return m_originalHeight; }
            set { m_originalHeight = value; }
        }

        /// <summary>
        /// No code here scales or copies this pair into Height and Width or the other way, so the
        /// caller must set both pairs.
        /// </summary>
        private int m_originalHeight;

        /// <summary>
        /// Original width.
        /// </summary>
        [SboColumnDefinition("OriginalWidth", CanBeNull = false)]
        public int OriginalWidth
        {
            get { return m_originalWidth; }
            set { m_originalWidth = value; }
        }

        private int m_originalWidth;
        /// <summary>
        /// Location image type
        /// </summary>
        [SboColumnDefinition("LocationImageType", SboBOColumnConverterType = typeof(TordeniaLocationImageTypeConvertor))]
        public TordeniaLocationImageTypes LocationImageType
        {
            // Read and written through TordeniaLocationImageTypeConvertor, which maps between the enum
            // and the stored value.
            get { return m_locationImageType; }
            set { m_locationImageType = value; }

        }

        /// <summary>
        /// Holds default(TordeniaLocationImageTypes), the enum's zero value, until a value is
        /// assigned.
        /// </summary>
        private TordeniaLocationImageTypes m_locationImageType;
    }
}
