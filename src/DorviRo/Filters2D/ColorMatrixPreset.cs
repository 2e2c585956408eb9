/*
 * Holds a serialized list of color matrix adjustments as an asset and copies such lists item by
 * item.
 */
using UnityEngine;

using System.Collections.Generic;

namespace DorviRo.Filters2D {
	[System.Serializable]
	public class ColorMatrixPreset : ScriptableObject {

		[SerializeField]
		private List<ColorMatrixFilterAdjustment> adjustments = new List<ColorMatrixFilterAdjustment>();

		public List<ColorMatrixFilterAdjustment> Adjustments {
			get {
				return adjustments;
			}
		}

		/// <summary>
		/// Empties the target first, then fills it in order with the Clone() result of each source
		/// item.
		/// </summary>
		public static void CloneAdjustmentsList( List<ColorMatrixFilterAdjustment> from, List<ColorMatrixFilterAdjustment> to ) {
			to.Clear();
			foreach ( ColorMatrixFilterAdjustment a in from ) {
				to.Add( a.Clone() );
			}
		}

	}


}
