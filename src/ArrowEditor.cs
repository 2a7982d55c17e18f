/*
 * Declares a stateless class whose only member is an empty parameterless constructor.
 */
using System.Windows.Forms;

namespace KeyConfig {
	class ArrowEditor {
		public ArrowEditor() {
		}
	}
}
