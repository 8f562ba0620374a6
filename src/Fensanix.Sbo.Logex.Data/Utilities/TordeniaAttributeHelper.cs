/*
 * Looks up TordeniaOseAttribute on a type and answers whether that type is flagged as warehouse,
 * zone or storage location. Each question has a Type overload that does the lookup, and an
 * SboBusinessObject overload that validates the object and forwards its runtime type. A type
 * without the attribute gives false for all three questions.
 */
using System;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Attributes;

namespace Fensanix.Sbo.Logex.Data.Utilities
{
    /// <summary>
    /// Reads the TordeniaOseAttribute class marker to tell warehouse, zone and storage-location business
    /// object types apart.
    /// </summary>
    public static class TordeniaAttributeHelper
    {
        public static TordeniaOseAttribute GetTordeniaOseAttribute(Type objectType)
        {
            // Attribute.GetCustomAttribute on a Type also searches base classes, so a subclass of
            // a marked class is reported with its parent's flags. The as cast yields null when no
            // attribute is found.
            return Attribute.GetCustomAttribute(objectType, typeof(TordeniaOseAttribute)) as TordeniaOseAttribute;
        }

        public static bool IsWarehouse(Type boType)
        {
            TordeniaOseAttribute attribute = GetTordeniaOseAttribute(boType);

            if (attribute == null)
            {
                return false;
            }
            else
            {
                return attribute.IsWarehouse;
            }
        }

        public static bool IsWarehouse(SboBusinessObject bo)
        {
            Validate.IsNotNull(bo, "BusinessObject");

            // GetType gives the runtime type, so an object declared as SboBusinessObject is judged
            // by its concrete class.
            return IsWarehouse(bo.GetType());
        }

        public static bool IsZone(Type boType)
        {
            TordeniaOseAttribute attribute = GetTordeniaOseAttribute(boType);

            if (attribute == null)
            {
                return false;
            }
            else
            {
                return attribute.IsZone;
            }
        }

        public static bool IsZone(SboBusinessObject bo)
        {
            Validate.IsNotNull(bo, "BusinessObject");

            return IsZone(bo.GetType());
        }

        public static bool IsStorageLocation(Type boType)
        {
            TordeniaOseAttribute attribute = GetTordeniaOseAttribute(boType);

            if (attribute == null)
            {
                return false;
            }
            else
            {
                return attribute.IsLocation;
            }
        }

        public static bool IsStorageLocation(SboBusinessObject bo)
        {
            Validate.IsNotNull(bo, "BusinessObject");

            return IsStorageLocation(bo.GetType());
        }
    }
}
