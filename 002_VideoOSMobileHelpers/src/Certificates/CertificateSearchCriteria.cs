using System;
using System.Security.Cryptography.X509Certificates;

namespace VideoOS.Mobile.Helpers.Certificates
{
    /// <summary>
    /// The Find Certificate Criteria used to find and select IIS certificates
    /// </summary>
    public class CertificateSearchCriteria : IComparable<CertificateSearchCriteria>
    {
        /// <summary>
        ///  Specifies the type of search to be used in the certificate store.
        /// </summary>
        public X509FindType FindType { get; }

        /// <summary>
        /// Object to be matched according to the type specified by the FindType property.
        /// </summary>
        public string FindValue { get; }

        /// <summary>
        /// Location of an individual certificate store.
        /// </summary>
        public StoreLocation StoreLocation { get; }

        /// <summary>
        /// Store name of the certificate store.
        /// </summary>
        public StoreName StoreName { get; }

        /// <summary>
        /// Determines if a input object is equal to this instance of the class.
        /// </summary>
        /// <param name="obj">The object to be determined if it is equal.</param>
        /// <returns>A boolean determining if the input object is equal to the current object.</returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // Reference equality short-circuits to true, and a derived type is never equal to this
            // base type even when all four fields match, so Equals stays symmetric.
            return ReferenceEquals(this, obj) ? true : obj.GetType() != GetType() ? false : Compare(this, (CertificateSearchCriteria)obj) == 0;
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>A 32-bit signed integer hash code.</returns>
        public override int GetHashCode()
        {
            // The find value is upper-cased for every find type, so criteria that differ only in
            // case always hash alike. This keeps the hash consistent with the case-insensitive
            // comparison, at the cost of collisions for case-sensitive types such as thumbprints.
            return ((((((int)this.FindType * 397) ^ (FindValue != null ? FindValue.ToUpperInvariant().GetHashCode() : 0)) * 397) ^ (int)this.StoreLocation) * 397) ^ (int)this.StoreName;
        }

        #region IComparable<CertificateSearchCriteria> Members

        /// <summary>
        /// Comparas the object between this CertificateSearchCriteria and the Other CertificateSearchCriteria
        /// </summary>
        /// <param name="other">The other object to be compared to</param>
        /// <returns>The result of the comparison.</returns>
        public int CompareTo(CertificateSearchCriteria other)
        {
            return Compare(this, other);
        }

        #endregion IComparable<CertificateSearchCriteria> Members

        /// <summary>
        /// Determines if the find value is compared case sensitively for the current find type
        /// </summary>
        /// <returns>Determines if the find value comparison is case sensitive</returns>
        private bool IsCaseSensitive
        {
            get
            {
                // Subject and issuer names are compared ignoring case; every other find type,
                // thumbprint and serial number included, is compared ordinally with case.
                switch (this.FindType)
                {
                    case X509FindType.FindBySubjectName:
                    case X509FindType.FindBySubjectDistinguishedName:
                    case X509FindType.FindByIssuerName:
                    case X509FindType.FindByIssuerDistinguishedName:
                        return false;

                    default:
                        return true;
                }
            }
        }

        /// <summary>
        /// Comparas the object between two CertificateSearchCriteria
        /// </summary>
        /// <param name="a">The first CertificateSearchCriteria to be compared</param>
        /// <param name="b">The second CertificateSearchCriteria to be compared</param>
        /// <returns></returns>
        private static int Compare(CertificateSearchCriteria a, CertificateSearchCriteria b)
        {
            // Ordering puts null before any instance, and two nulls are equal, so the operators
            // below can take null on either side without throwing.
            if (ReferenceEquals(a, b))
            {
                return 0;
            }
            if (b is null)
            {
                return 1;
            }
            if (a is null)
            {
                return -1;
            }

            // Fields are compared in a fixed order: find type, find value, store location, store
            // name. The first difference decides, which gives a total order for sorting.
            int intComparison = a.FindType.CompareTo(b.FindType);

            if (intComparison != 0)
            {
                return intComparison;
            }

            // Case sensitivity is taken from a only. Since the find types already matched above, a
            // and b agree on it.
            intComparison = string.Compare(a.FindValue, b.FindValue, a.IsCaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);

            if (intComparison != 0)
            {
                return intComparison;
            }

            intComparison = a.StoreLocation.CompareTo(b.StoreLocation);

            return intComparison != 0 ? intComparison : a.StoreName.CompareTo(b.StoreName);
        }

        /// <summary>
        /// Converts the CertificateSearchCriteria object to a CertificateSelection
        /// </summary>
        /// <param name="enabled">Determines if the CertificateSelection to be created is enabled</param>
        /// <returns>The CertificateSelection made from the CertificateSearchCriteria object</returns>
        public CertificateSelection ToCertificateSelection(bool enabled)
        {
            // The enabled flag is not part of the criteria and is supplied by the caller.
            return new CertificateSelection
            {
                Enabled = enabled,
                FindType = this.FindType,
                FindValue = this.FindValue,
                StoreLocation = this.StoreLocation,
                StoreName = this.StoreName,
            };
        }

        /// <summary>
        /// Compares two CertificatesSearchCriteria using the total equal comparison.
        /// </summary>
        /// <param name="leftHandSideComparisonItem">First CertificateSearchCriteria to be compared</param>
        /// <param name="rightHandSideComparisonItem">Second CertificateSearchCriteria to be compared</param>
        /// <returns>A boolean expressing if two CertificateSearchCriteria are the same using a sign of equal comparison.</returns>
        public static bool operator ==(CertificateSearchCriteria leftHandSideComparisonItem, CertificateSearchCriteria rightHandSideComparisonItem)
        {
            // Equality goes through Compare rather than Equals, so null == null is true and a null
            // operand never throws.
            return Compare(leftHandSideComparisonItem, rightHandSideComparisonItem) == 0;
        }

        /// <summary>
        /// Compares two CertificatesSearchCriteria using the total not equal comparison.
        /// </summary>
        /// <param name="leftHandSideComparisonItem">First CertificateSearchCriteria to be compared</param>
        /// <param name="rightHandSideComparisonItem">Second CertificateSearchCriteria to be compared</param>
        /// <returns>A boolean expressing if two CertificateSearchCriteria are different using a sign of not equal comparison.</returns>
        public static bool operator !=(CertificateSearchCriteria leftHandSideComparisonItem, CertificateSearchCriteria rightHandSideComparisonItem)
        {
            return !(leftHandSideComparisonItem == rightHandSideComparisonItem);
        }

        /// <summary>
        /// Compares if the first CertificateSearchCriteria is less than the second CertificateSearchCriteria.
        /// </summary>
        /// <param name="leftHandSideComparisonItem">First CertificateSearchCriteria to be compared</param>
        /// <param name="rightHandSideComparisonItem">Second CertificateSearchCriteria to be compared</param>
        /// <returns>A boolean expressing if the first CertificateSearchCriteria is less than the second CertificateSearchCriteria.</returns>
        public static bool operator <(CertificateSearchCriteria leftHandSideComparisonItem, CertificateSearchCriteria rightHandSideComparisonItem)
        {
            return Compare(leftHandSideComparisonItem, rightHandSideComparisonItem) < 0;
        }

        /// <summary>
        /// Compares if the first CertificateSearchCriteria is less than or equal to the second CertificateSearchCriteria.
        /// </summary>
        /// <param name="leftHandSideComparisonItem">First CertificateSearchCriteria to be compared</param>
        /// <param name="rightHandSideComparisonItem">Second CertificateSearchCriteria to be compared</param>
        /// <returns>A boolean expressing if the first CertificateSearchCriteria is less than or equal to the second CertificateSearchCriteria.</returns>
        public static bool operator <=(CertificateSearchCriteria leftHandSideComparisonItem, CertificateSearchCriteria rightHandSideComparisonItem)
        {
            return Compare(leftHandSideComparisonItem, rightHandSideComparisonItem) <= 0;
        }

        /// <summary>
        /// Compares if the first CertificateSearchCriteria is greater than the second CertificateSearchCriteria.
        /// </summary>
        /// <param name="leftHandSideComparisonItem">First CertificateSearchCriteria to be compared</param>
        /// <param name="rightHandSideComparisonItem">Second CertificateSearchCriteria to be compared</param>
        /// <returns>A boolean expressing if the first CertificateSearchCriteria is greater than the second CertificateSearchCriteria.</returns>
        public static bool operator >(CertificateSearchCriteria leftHandSideComparisonItem, CertificateSearchCriteria rightHandSideComparisonItem)
        {
            return Compare(leftHandSideComparisonItem, rightHandSideComparisonItem) > 0;
        }

        /// <summary>
        /// Compares if the first CertificateSearchCriteria is greater than or equal to the second CertificateSearchCriteria.
        /// </summary>
        /// <param name="leftHandSideComparisonItem">First CertificateSearchCriteria to be compared</param>
        /// <param name="rightHandSideComparisonItem">Second CertificateSearchCriteria to be compared</param>
        /// <returns>A boolean expressing if the first CertificateSearchCriteria is greater than or equal to the second CertificateSearchCriteria.</returns>
        public static bool operator >=(CertificateSearchCriteria leftHandSideComparisonItem, CertificateSearchCriteria rightHandSideComparisonItem)
        {
            return Compare(leftHandSideComparisonItem, rightHandSideComparisonItem) >= 0;
        }
    }
}
