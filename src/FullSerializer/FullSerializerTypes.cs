/*
 * Declares an ahead-of-time converter contract and the opt-in, opt-out and default member
 * serialization modes.
 */
using System;

namespace FullSerializer {
    public interface fsIAotConverter {
        Type ModelType { get; }
        fsAotVersionInfo VersionInfo { get; }
    }

    public enum fsMemberSerialization {
        OptIn,
        OptOut,
        Default,
    }
}
