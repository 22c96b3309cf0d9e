/*
 * Registers Java package lookups with TypeManager; here both arrays are empty, so no package is
 * added.
 */
using System;
using Android.Runtime;

namespace Java.Interop {

	internal class __TypeRegistrations {

		public static void RegisterPackages ()
		{
			TypeManager.RegisterPackages (
				new string[] {
				},
				new System.Converter <string, global::System.Type> [] {
				}
			);
		}

		private static global::System.Type Lookup (string[] mappings, string javaType)
		{
			string managedType = TypeManager.LookupTypeMapping (mappings, javaType);
			// Unmapped Java types yield null instead of reaching Type.GetType with a null name.
			if (managedType == null)
				return null;
			return global::System.Type.GetType (managedType);
		}
	}
}
