/*
 * Groups price, weight and volume calculation results for one container identified by Code and an
 * optional DocEntry.
 */
using System;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    public class ContainerAllCalculationInfos
    {
        public String Code { get; set; }
        public int? DocEntry { get; set; }

        public ContainerCalculationInfo PriceInfo { get; set; }
        public ContainerCalculationInfo WeightInfo { get; set; }
        public ContainerCalculationInfo VolumeInfo { get; set; }
    }
}
