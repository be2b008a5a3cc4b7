/*
 * Defines the names of named custom fields as constants, all prefixed with "#", and groups them
 * into a batch list and a serial list. LOCATION appears in both lists. PACKAGEID is defined but
 * belongs to neither list.
 */
using System;
using System.Collections.Generic;

namespace MelneTor
{
    public static class NamedCustomFields
    {
        #region Batch Fields
        public const String BATCH_EXPIRATION_DATE = "#ExpirationDate";
        public const String BATCH_MANUFACTURING_DATE = "#ManufacturingDate";
        public const String BATCH_ATTRIBUTE1 = "#Attribute1";
        public const String BATCH_ATTRIBUTE2 = "#Attribute2";
        public const String BATCH_DETAILS = "#Details";
        #endregion

        #region Serial Fields
        public const String SERIAL_EXPIRATION_DATE = "#SerialExpirationDate";
        public const String SERIAL_MANUFACTURING_DATE = "#SerialManufacturingDate";
        public const String SERIAL_ATTRIBUTE1 = "#SerialAttribute1";
        public const String SERIAL_ATTRIBUTE2 = "#SerialAttribute2";
        public const String SERIAL_DETAILS = "#SerialDetails";
        #endregion

        #region Common
        public const string LOCATION = "#Location";
        public const string PACKAGEID = "#PackageId";
        #endregion

        /// <summary>
        /// Builds a new list on every access, so a caller can change the returned list without
        /// affecting later callers. The list holds the five batch names followed by LOCATION.
        /// </summary>
        public static List<string> BatchFields
        {
            get
            {
                List<string> lstFields = new List<string>();
                lstFields.Add(BATCH_EXPIRATION_DATE);
                lstFields.Add(BATCH_MANUFACTURING_DATE);
                lstFields.Add(BATCH_ATTRIBUTE1);
                lstFields.Add(BATCH_ATTRIBUTE2);
                lstFields.Add(BATCH_DETAILS);
                lstFields.Add(LOCATION);
                return lstFields;
            }
        }

        /// <summary>
        /// Works the same way as BatchFields: a fresh list of the five serial names, with LOCATION
        /// last.
        /// </summary>
        public static List<string> SerialFields
        {
            get
            {
                List<string> lstFields = new List<string>();
                lstFields.Add(SERIAL_EXPIRATION_DATE);
                lstFields.Add(SERIAL_MANUFACTURING_DATE);
                lstFields.Add(SERIAL_ATTRIBUTE1);
                lstFields.Add(SERIAL_ATTRIBUTE2);
                lstFields.Add(SERIAL_DETAILS);
                lstFields.Add(LOCATION);
                return lstFields;
            }
        }
    }
}
