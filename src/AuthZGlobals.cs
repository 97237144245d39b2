/*
 * Maps names to values for enum-like classes that expose their values as public static fields, and
 * also holds helpers, constants and enums for directory account names and properties. A derived
 * class passes itself as TDerived. The static constructor runs once for each closed generic type,
 * on first access. It fills a sorted list that every lookup method reads. ParseName splits a
 * backslash-qualified account name into a two-slot array indexed by NamePart.
 */
using System;
using System.Reflection;
using System.Collections.Generic;

namespace Microsoft.ElvoTra.CISF.Security.AuthZServices
{
    public abstract class SpecializedEnum<TDerived, TValues>
        where TDerived : SpecializedEnum<TDerived, TValues>
        where TValues : IComparable
    {
        #region Fields

        /// <summary>
        /// Keyed by field name and kept sorted by name, so every result that comes from the list
        /// follows name order, not declaration order. Each TDerived gets its own list, because
        /// static fields are per closed generic type.
        /// </summary>
        private static readonly SortedList<string, TValues> keyValuePairs;

        #endregion

        #region Constructors

        static SpecializedEnum()
        {
            keyValuePairs = new SortedList<string, TValues>();

            foreach (FieldInfo field in typeof(TDerived).GetFields())
            {
                if (field.IsStatic && field.IsPublic && field.FieldType == typeof(TValues))
                {
                    // GetValue(null) reads the field because it is static. Only fields whose
                    // declared type is exactly TValues are taken.
                    keyValuePairs.Add(field.Name, (TValues)field.GetValue(null));
                }
            }
        }

        #endregion

        #region Methods

        public static bool IsDefined(TValues value)
        {
            // ContainsValue searches the values one by one using default equality.
            return keyValuePairs.ContainsValue(value);
        }

        public static TValues Parse(string name)
        {
            if (keyValuePairs.ContainsKey(name))
            {
                return keyValuePairs[name];
            }
            else
            {
                // A missing name returns default(TValues), which is null for string. A miss
                // therefore looks the same as a field that holds the default value.
                return default(TValues);
            }
        }

        public static string GetName(TValues value)
        {
            if (keyValuePairs.ContainsValue(value))
            {
                // IndexOfValue finds the first match in name order, so if two fields share a value
                // the name that sorts first wins. For example, GetName("CN=") on RDNPrefix gives
                // "CommonName".
                return keyValuePairs.Keys[keyValuePairs.IndexOfValue(value)];
            }
            else
            {
                return null;
            }
        }

        public static string[] GetNames()
        {
            string[] names = new string[keyValuePairs.Keys.Count];
            keyValuePairs.Keys.CopyTo(names, 0);
            return names;
        }

        public static TValues GetValue(string name)
        {
            if (keyValuePairs.ContainsKey(name))
            {
                return keyValuePairs[name];
            }
            else
            {
                return default(TValues);
            }
        }

        public static TValues[] GetValues()
        {
            // For RDNPrefix the result is "CN=", "DC=", "O=", "OU=", "UID=", ordered by the names
            // CommonName, DomainComponent, Organization, OrganizationUnitName, UserId.
            TValues[] values = new TValues[keyValuePairs.Values.Count];
            keyValuePairs.Values.CopyTo(values, 0);
            return values;
        }

        #endregion
    }
    
    public static class AuthZGlobals
    {
        public static string UsersAccount = "UsersAccount";
        public static string DistributionList = "DistributionList";

        public static string[] ParseName(string name)
        {
            string[] nameParts = new string[2];
            // The domain starts as "" so that a name without a backslash yields an empty domain
            // rather than null.
            nameParts[(int)NamePart.Domain] = "";

            string[] nameFragments = name.Split('\\');

            if (nameFragments.Length == 1)
            {
                nameParts[(int)NamePart.sAMAccountName] = nameFragments[0];
            }
            else if (nameFragments.Length > 1)
            {
                nameParts[(int)NamePart.Domain] = nameFragments[0];
                nameParts[(int)NamePart.sAMAccountName] = nameFragments[1];
            }
            else
            {
                throw new ArgumentException("Invalid name format.");
            }

            return nameParts;
        }

        public class RDNPrefix : SpecializedEnum<RDNPrefix, string>
        {
            public static readonly string CommonName = "CN=";
            public static readonly string DomainComponent = "DC=";
            public static readonly string OrganizationUnitName = "OU=";
            public static readonly string Organization = "O=";
            public static readonly string UserId = "UID=";
        }

        public enum NamePart { Domain = 0, sAMAccountName = 1 }

        public enum PropertyType
        {
            None = 0,
            cn,
            DisplayName,
            DistinguishedName,
            PersonnelNumber,
            sAMAccountName,
            sAMAccountType,
            MemberOfDL,
            MemberOfSG,
            MemberDL,
            MemberSG,
            MemberUser,
            TopSG,
            Role,
            DescendantSG,
            DescendantDL,
            RelatedSG,
            RelatedDL,
            RelatedUser,
            PersonData
        }

        public enum sAMAccountType
        {
            None = 0,
            SecurityGroup = 0x10000000,
            DistributionList = 0x10000001,
            DomainLocalGroup = 0x20000000,
            User = 0x30000000,
            /// <summary>
            /// ServiceAccount and User share 0x30000000, so the two are interchangeable as values.
            /// </summary>
            ServiceAccount = 0x30000000,
            Workstation = 0x30000001
        }
    }
}
