/*
 * Masking on/off contract, keyed by a uint object ID; implementations must also provide IEquatable
 * equality.
 */
using System;

namespace GAF.Objects
{
    public interface IGAFMaskedObjectImpl : IEquatable<IGAFMaskedObjectImpl>
    {
        void enableMasking();

        void disableMasking();

        uint getObjectID();
    }
}
