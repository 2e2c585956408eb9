/*
 * Shows an editable multi-line text note on an object in the Inspector.
 */
using UnityEngine;

namespace UI.Dialogs.Examples {
	public class ExampleNote : MonoBehaviour {

		[TextArea]
		public string Note;
	}
}
