/*
 * Decides whether two X.400 addresses are equal by reading every public property of the first
 * address's runtime type from both objects and comparing the values as lower-cased strings;
 * AreEqual reports equality only when that comparison finds no differing property.
 */
using Tellevik.Service.X400.Job.Shared.BO;
using Tellevik.Service.X400.Job.Shared.Comparer;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Tellevik.Service.X400.Job.Impl.Comparer
{
    class X400AddressComparer : IX400AddressComparer
    {
        public bool AreEqual(IX400Address AddressA, IX400Address AddressB)
        {
            if (AddressA == null) throw new ArgumentNullException("AddressA");
            if (AddressB == null) throw new ArgumentNullException("AddressB");

            return GetDifferences(AddressA, AddressB).Count == 0;
        }

        private static List<PropertyInfo> GetDifferences(IX400Address AddressA, IX400Address AddressB)
        {
            var diff = new List<PropertyInfo>();

            // Properties are taken from AddressA's type only and read from both objects, and each
            // must hold a String, because the value is cast to one and then lower-cased.
            foreach (var PropertyInfo in AddressA.GetType().GetProperties())
            {
                var PropA = (String)PropertyInfo.GetValue(AddressA, null);
                var PropB = (String)PropertyInfo.GetValue(AddressB, null);

                var LowerPropA = PropA.ToLower();
                var LowerPropB = PropB.ToLower();

                if (!LowerPropA.Equals(LowerPropB))
                {
                    diff.Add(PropertyInfo);
                }
            }

            return diff;
        }
    }
}
