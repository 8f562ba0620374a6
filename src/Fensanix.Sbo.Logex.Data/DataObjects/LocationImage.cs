/*
 * Places an image for a location: the location code, the image file path, a Rectangle for the area
 * it covers, an integer key, a type from TordeniaLocationImageTypes, and flags for background and
 * active. Each property simply wraps a private field with no checks. Unlike most neighbouring data
 * objects it isn't marked Serializable.
 */
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using System;
using System.Drawing;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    public class LocationImage
    {
        private bool m_isBackGround;

        public bool IsBackGround
        {
            get { return m_isBackGround; }
            set { m_isBackGround = value; }
        }

        private string m_locationCode;

        public string LocationCode
        {
            get { return m_locationCode; }
            set { m_locationCode = value; }
        }

        private string m_imagePath;

        public string ImagePath
        {
            get { return m_imagePath; }
            set { m_imagePath = value; }
        }

        private bool m_isActive;

        public bool IsActive
        {
            get { return m_isActive; }
            set { m_isActive = value; }
        }

        private int m_key;

        public int Key
        {
            get { return m_key; }
            set { m_key = value; }
        }

        /// <summary>
        /// Rectangle is a struct, so Range hands back a copy; to change the area assign a whole new
        /// Rectangle, because changing a member of the returned copy doesn't change this field.
        /// </summary>
        private Rectangle m_range;

        public Rectangle Range
        {
            get { return m_range; }
            set { m_range = value; }
        }

        private TordeniaLocationImageTypes m_locationImageType;

        public TordeniaLocationImageTypes LocationImageType
        {
            get { return m_locationImageType; }
            set { m_locationImageType = value; }
        }
    }
}
