/*
 * Options filled by the AddCYMENEXControls setup callback; integrated client resources default on,
 * and the rest take their type defaults.
 */
using System.ComponentModel;

namespace CYMENEX.AspNetCore {
    public class ApplicationOptions {
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool UseIntegratedClientSideResources { get; set; } = true;
        public bool AccessibilityCompliant { get; set; }
        public ResourcesType Resources { get; set; }
    }
}
