/*
 * Holds one batch's number, optional best-before date and quantity, and can clone itself through a
 * binary serialization round trip.
 */
using System;

namespace Fensanix.Sbo.Logex.Data.DataObjects.Interfacing
{
    #region 0.1_Members
    [Serializable]
    public class SboBatchData
    {
        #region 0.1_Properties
        public string BatchNum { get; set; }

        public DateTime? BestBeforeDate { get; set; }
        public double Quantity { get; set; }

        /// <summary>
        /// Writes every field into memory and reads it back into a new instance, rewinding in
        /// between. Constructors and setters do not run on the copy.
        /// </summary>
        public SboBatchData DeepCopy()
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

                bf.Serialize(ms, this);
                ms.Seek(0, System.IO.SeekOrigin.Begin);
                return (SboBatchData)bf.Deserialize(ms);
            }
        }
        #endregion
    }
    #endregion
}
