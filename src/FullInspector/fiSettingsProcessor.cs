/*
 * Declares a single parameterless Process method for settings processors to implement.
 */
using UnityEngine;

namespace FullInspector {
    public interface fiSettingsProcessor {
        void Process();
    }
}
