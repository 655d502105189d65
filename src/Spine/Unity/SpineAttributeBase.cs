using UnityEngine;

namespace Spine.Unity {
	/// <summary>
	/// Base for Spine inspector attributes. Both fields default to empty strings, not null.
	/// </summary>
	public abstract class SpineAttributeBase : PropertyAttribute {
		/// <summary>Either the property name of a field on the same component or an asset path.
		/// If the type of the target field is SkeletonDataAsset, the dataField value is treated as an asset path.
		/// Otherwise, the dataField value is treated as a property name.</summary>
		public string dataField = string.Empty;

		/// <summary>An optional prefix to prepend to each entry in a SkeletonDataAsset-returning dropdown.
		/// startsWith is only applicable when targetField is not a SkeletonDataAsset.</summary>
		public string startsWith = string.Empty;
	}
}
