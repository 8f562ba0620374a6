using System.Reflection;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.ViewObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Provider class for <see cref="TordeniaOseScale"/> BOs
    /// </summary>
    public class TordeniaOseScaleProvider : TordeniaOseBaseProvider<TordeniaOseScale>
    {
        #region Private members

        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Implemented abstract methods

        public override TordeniaOseScale GetNewBO()
        {
            TordeniaOseScale scale = base.GetNewBO();
            // A new scale starts out active, with unit entry -1 instead of 0.
            scale.Active = true;
            scale.UomEntry = -1;
            return scale;
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Instantiates a new instance of the <see cref="TordeniaOseScaleProvider"/> class.
        /// </summary>
        public TordeniaOseScaleProvider() { }

        /// <summary>
        /// Instantiates a new instance of the <see cref="TordeniaOseScaleProvider"/> class.
        /// </summary>
        /// <param name="conn">The <see cref="TordeniaDbConnection"/> instance to work with.</param>
        public TordeniaOseScaleProvider(TordeniaDbConnection conn) { this.Connection = conn; }

        /// <summary>
        /// Returns a new <see cref="TordeniaOseScaleCommand"/> line bound to the <paramref name="scale"/>
        /// </summary>
        public TordeniaOseScaleCommand GetNewScaleCommandLine(TordeniaOseScale scale)
        {
            // The line is bound to the scale but not added to its command list; the method below
            // also adds it.
            return base.GetNewMasterDataLine<TordeniaOseScaleCommand>(scale);
        }

        /// <summary>
        /// Returns a new <see cref="TordeniaOseScaleCommand"/> line bound to the <paramref name="scale"/>
        /// and adds it to the scale commands of the <paramref name="scale"/>
        /// </summary>
        public TordeniaOseScaleCommand GetNewAddedScaleCommandLine(TordeniaOseScale scale)
        {
            TordeniaOseScaleCommand newScaleCommand = base.GetNewMasterDataLine<TordeniaOseScaleCommand>(scale);
            scale.ScaleCommands.Add(newScaleCommand);

            return newScaleCommand;
        }

        ///<summary>
        ///Copies the contents of a business object instance into another business object instance.
        ///</summary>
        ///<param name="source">The business object instance to copy its contents.</param> 
        ///<param name="destination">Business object to load contents to.</param>
        public override void Copy(TordeniaOseScale source, TordeniaOseScale destination)
        {
            base.Copy(source, destination);
            destination.Accuracy = source.Accuracy;
            destination.Active = source.Active;
            destination.MaxWeight = source.MaxWeight;
            destination.MinWeight = source.MinWeight;
            destination.ScaleDefinition = source.ScaleDefinition;
            destination.UomEntry = source.UomEntry;
        }

        /// <summary>
        /// Retrieves the active scales of the weighing room specified with <paramref name="oseTordeniaWeighingRoomCode"/>
        /// </summary>
        /// <param name="oseTordeniaWeighingRoomCode">The weighing room code.</param>
        /// <returns>The view over the active scales of the weighing room.</returns>
        public TordeniaOseStorageLocationView GetAllActiveScalesOfWeighingRoom(string oseTordeniaWeighingRoomCode)
        {
            s_log.DebugFormat("Getting all active scales of the wweiging room '{0}'", oseTordeniaWeighingRoomCode);
            string query = SboCommands.GetQueryGetAllScalesOfWeighingRooms(oseTordeniaWeighingRoomCode, true, Connection.DbCultureInfo);
            return SboRecordsetHelper.RunQuery<TordeniaOseStorageLocationView>(s_log, query, this.Connection);
        }


        /// <summary>
        /// With a scale code, that scale is returned and location, quantity and units are not
        /// checked. Otherwise the active scales of the weighing room are compared two at a time and
        /// the best fit so far is kept; null if the room has no active scale.
        /// </summary>
        public TordeniaOseScale GetScaleForLocationWithUomAndQuantity(string scaleCode, string location, TordeniaDictionary<int, double> uomCoefficients, int uomEntry, double quantity, double uomInMilligramms = 0)
        {
            TordeniaOseScale result = null;
            SboUomProvider uomProvider = new SboUomProvider((SboConnection)Connection);
            if (string.IsNullOrWhiteSpace(scaleCode))
            {
                using (var scales = GetAllActiveScalesOfWeighingRoom(location))
                {
                    while (!scales.EoF)
                    {
                        // The first scale becomes the candidate without any check, so with a
                        // single scale, or when no scale fits, it is returned even if the quantity
                        // is out of its range.
                        if (result == null)
                        {
                            result = GetBO(scales.Code);
                            scales.MoveNext();
                            continue;
                        }
                        var currentScale = GetBO(scales.Code);

                        // When a weight in milligrams is given, the conversion is taken from it
                        // instead of from the quantity's unit entry.
                        var uomCoefficientForCurrentScale = uomInMilligramms > 0 ?
                            uomProvider.GetCoefficientForUom(currentScale.UomEntry, uomInMilligramms, uomCoefficients) :
                            uomProvider.GetCoefficientForUom(currentScale.UomEntry, uomEntry, uomCoefficients);

                        var uomCoefficientForResult = uomInMilligramms > 0 ?
                            uomProvider.GetCoefficientForUom(result.UomEntry, uomInMilligramms, uomCoefficients) :
                            uomProvider.GetCoefficientForUom(result.UomEntry, uomEntry, uomCoefficients);



                        // A scale whose unit cannot be converted to the quantity's unit is never
                        // chosen, except as the first candidate.
                        if (uomCoefficientForCurrentScale == null)
                        {
                            scales.MoveNext();
                            continue;
                        }
                        // A candidate whose unit cannot be converted is replaced by any scale that
                        // can be.
                        if (uomCoefficientForResult == null)
                        {
                            result = currentScale;
                            scales.MoveNext();
                            continue;
                        }

                        // Scale with the closest min-max weight is the one that fits the quantity (weighed) in scale's units most 
                        if (currentScale.MaxWeight < (quantity * uomCoefficientForCurrentScale) || currentScale.MinWeight > (quantity * uomCoefficientForCurrentScale))
                        {
                            scales.MoveNext();
                            continue;
                        }
                        // A scale whose range holds the quantity replaces a candidate whose range
                        // does not.
                        if (result.MaxWeight < (quantity * uomCoefficientForResult) || result.MinWeight > (quantity * uomCoefficientForResult))
                        {
                            result = currentScale;
                            scales.MoveNext();
                            continue;
                        }

                        // When both ranges fit, the scales' accuracies are compared after
                        // converting between the two scales' units; without such a conversion the
                        // current candidate is kept.
                        var uomCoefficientCurScaleResult = uomProvider.GetCoefficientForUom(result.UomEntry, currentScale.UomEntry, uomCoefficients);
                        // Scale with better accuracy is preffered
                        if (uomCoefficientCurScaleResult == null)
                        {
                            scales.MoveNext();
                            continue;
                        }

                        // The current scale's accuracy is converted into the candidate's unit, for
                        // example 0.5 times 10 gives 5, and the smaller value wins. An accuracy of
                        // 0 is treated as unknown: any positive accuracy beats it, and a scale
                        // with 0 never replaces one that has a value. On a tie the earlier scale
                        // is kept.
                        if ((currentScale.Accuracy > 0 && result.Accuracy > 0 && (currentScale.Accuracy * uomCoefficientCurScaleResult) < result.Accuracy) ||
                            (result.Accuracy == 0 && currentScale.Accuracy > 0))
                        {
                            result = currentScale;
                            scales.MoveNext();
                            continue;
                        }
                        scales.MoveNext();
                    }
                }
                return result;
            }

            result = GetBO(scaleCode);
            return result;
        }

        #endregion

    }
}
