/*
 * Adds QueryInterface to the COM-style base for objects that expose five to eight interfaces. Each
 * variant compares the requested IID first with IUnknown and then with I1 onward, in order. On a
 * match it builds a fresh native wrapper through ToIntPtr, which finds the matching _Callback
 * class by interface name. Only a successful lookup raises the inherited _refCount; an unknown IID
 * leaves the out pointer zero and the count unchanged.
 */
using System;

namespace P7ZipSharp
{
    /// <summary>
    /// A derived class must really implement I1 to I5, because ToIntPtr passes this to a wrapper
    /// constructor typed on that interface, and reflection fails if that cast does not hold.
    /// </summary>
    public abstract class CUnknown<I1,I2,I3,I4,I5> : CUnknown where I1 : IUnknown where I2 : IUnknown where I3 : IUnknown where I4 : IUnknown where I5 : IUnknown
    {
        public override HRESULT QueryInterface(ref Guid iid, out IntPtr outObject)
        {
            // Cleared first so that every failure path returns a zero pointer.
            outObject = IntPtr.Zero;

            // IUnknown is checked before the type parameters, so if one of them shared its GUID,
            // the IUnknown_Callback wrapper would still be returned.
            if (iid.Equals(typeof(IUnknown).GUID))
            {
                outObject = ((IUnknown)this).ToIntPtr();
            }
            else if (iid.Equals(typeof(I1).GUID))
            {
                // Each successful query builds a new wrapper, so two queries for I1 give two
                // distinct native pointers. Each one is registered with the owner if this object
                // is an IInterfaceCallbackOwner.
                outObject = this.ToIntPtr<CUnknown<I1, I2, I3, I4, I5>, I1>();
            }
            else if (iid.Equals(typeof(I2).GUID))
            {
                outObject = this.ToIntPtr<CUnknown<I1, I2, I3, I4, I5>, I2>();
            }
            else if (iid.Equals(typeof(I3).GUID))
            {
                outObject = this.ToIntPtr<CUnknown<I1, I2, I3, I4, I5>, I3>();
            }
            else if (iid.Equals(typeof(I4).GUID))
            {
                outObject = this.ToIntPtr<CUnknown<I1, I2, I3, I4, I5>, I4>();
            }
            else if (iid.Equals(typeof(I5).GUID))
            {
                outObject = this.ToIntPtr<CUnknown<I1, I2, I3, I4, I5>, I5>();
            }
            else
            {
                // E_NOINTERFACE returns before the increment below, so a failed query leaves the
                // reference count as it was.
                return HRESULT.E_NOINTERFACE;
            }

            // Counts the pointer just handed out; it must stay after the match chain so that
            // failures never add a reference.
            _refCount++;
            return HRESULT.S_OK;
        }
    }

    /// <summary>
    /// Uses the same lookup order as the five-interface form, with I6 checked last before giving
    /// up.
    /// </summary>
    public abstract class CUnknown<I1,I2,I3,I4,I5,I6> : CUnknown where I1 : IUnknown where I2 : IUnknown where I3 : IUnknown where I4 : IUnknown where I5 : IUnknown where I6 : IUnknown
    {
        public override HRESULT QueryInterface(ref Guid iid, out IntPtr outObject)
        {
            outObject = IntPtr.Zero;

            if (iid.Equals(typeof(IUnknown).GUID))
            {
                outObject = ((IUnknown)this).ToIntPtr();
            }
            else if (iid.Equals(typeof(I1).GUID))
            {
                outObject = this.ToIntPtr<CUnknown<I1, I2, I3, I4, I5, I6>, I1>();
            }
            else if (iid.Equals(typeof(I2).GUID))
            {
                outObject = this.ToIntPtr<CUnknown<I1, I2, I3, I4, I5, I6>, I2>();
            }
            else if (iid.Equals(typeof(I3).GUID))
            {
                outObject = this.ToIntPtr<CUnknown<I1, I2, I3, I4, I5, I6>, I3>();
            }
            else if (iid.Equals(typeof(I4).GUID))
            {
                outObject = this.ToIntPtr<CUnknown<I1, I2, I3, I4, I5, I6>, I4>();
            }
            else if (iid.Equals(typeof(I5).GUID))
            {
                outObject = this.ToIntPtr<CUnknown<I1, I2, I3, I4, I5, I6>, I5>();
            }
            else if (iid.Equals(typeof(I6).GUID))
            {
                // When two type parameters share a GUID, the earlier one in the chain wins, so
                // this branch is reached only when I1 to I5 did not match.
                outObject = this.ToIntPtr<CUnknown<I1, I2, I3, I4, I5, I6>, I6>();
            }
            else
            {
                return HRESULT.E_NOINTERFACE;
            }

            _refCount++;
            return HRESULT.S_OK;
        }
    }

    /// <summary>
    /// Seven-interface form; the derived class must implement I1 through I7 so that each branch's
    /// wrapper constructor accepts this.
    /// </summary>
    public abstract class CUnknown<I1,I2,I3,I4,I5,I6,I7> : CUnknown where I1 : IUnknown where I2 : IUnknown where I3 : IUnknown where I4 : IUnknown where I5 : IUnknown where I6 : IUnknown where I7 : IUnknown
    {
        public override HRESULT QueryInterface(ref Guid iid, out IntPtr outObject)
        {
            outObject = IntPtr.Zero;

            if (iid.Equals(typeof(IUnknown).GUID))
            {
                outObject = ((IUnknown)this).ToIntPtr();
            }
            else if (iid.Equals(typeof(I1).GUID))
            {
                outObject = this.ToIntPtr<CUnknown<I1, I2, I3, I4, I5, I6, I7>, I1>();
            }
            else if (iid.Equals(typeof(I2).GUID))
            {
                outObject = this.ToIntPtr<CUnknown<I1, I2, I3, I4, I5, I6, I7>, I2>();
            }
            else if (iid.Equals(typeof(I3).GUID))
            {
                outObject = this.ToIntPtr<CUnknown<I1, I2, I3, I4, I5, I6, I7>, I3>();
            }
            else if (iid.Equals(typeof(I4).GUID))
            {
                outObject = this.ToIntPtr<CUnknown<I1, I2, I3, I4, I5, I6, I7>, I4>();
            }
            else if (iid.Equals(typeof(I5).GUID))
            {
                outObject = this.ToIntPtr<CUnknown<I1, I2, I3, I4, I5, I6, I7>, I5>();
            }
            else if (iid.Equals(typeof(I6).GUID))
            {
                outObject = this.ToIntPtr<CUnknown<I1, I2, I3, I4, I5, I6, I7>, I6>();
            }
            else if (iid.Equals(typeof(I7).GUID))
            {
                // A query for I7's GUID first fails seven comparisons, against IUnknown and I1 to
                // I6, before this branch builds the wrapper named after I7 plus _Callback.
                outObject = this.ToIntPtr<CUnknown<I1, I2, I3, I4, I5, I6, I7>, I7>();
            }
            else
            {
                return HRESULT.E_NOINTERFACE;
            }

            _refCount++;
            return HRESULT.S_OK;
        }
    }

    /// <summary>
    /// Eight-interface form, the largest here; an object needing more interfaces has no matching
    /// base in this file.
    /// </summary>
    public abstract class CUnknown<I1,I2,I3,I4,I5,I6,I7,I8> : CUnknown where I1 : IUnknown where I2 : IUnknown where I3 : IUnknown where I4 : IUnknown where I5 : IUnknown where I6 : IUnknown where I7 : IUnknown where I8 : IUnknown
    {
        public override HRESULT QueryInterface(ref Guid iid, out IntPtr outObject)
        {
            outObject = IntPtr.Zero;

            if (iid.Equals(typeof(IUnknown).GUID))
            {
                outObject = ((IUnknown)this).ToIntPtr();
            }
            else if (iid.Equals(typeof(I1).GUID))
            {
                outObject = this.ToIntPtr<CUnknown<I1, I2, I3, I4, I5, I6, I7, I8>, I1>();
            }
            else if (iid.Equals(typeof(I2).GUID))
            {
                outObject = this.ToIntPtr<CUnknown<I1, I2, I3, I4, I5, I6, I7, I8>, I2>();
            }
            else if (iid.Equals(typeof(I3).GUID))
            {
                outObject = this.ToIntPtr<CUnknown<I1, I2, I3, I4, I5, I6, I7, I8>, I3>();
            }
            else if (iid.Equals(typeof(I4).GUID))
            {
                outObject = this.ToIntPtr<CUnknown<I1, I2, I3, I4, I5, I6, I7, I8>, I4>();
            }
            else if (iid.Equals(typeof(I5).GUID))
            {
                outObject = this.ToIntPtr<CUnknown<I1, I2, I3, I4, I5, I6, I7, I8>, I5>();
            }
            else if (iid.Equals(typeof(I6).GUID))
            {
                outObject = this.ToIntPtr<CUnknown<I1, I2, I3, I4, I5, I6, I7, I8>, I6>();
            }
            else if (iid.Equals(typeof(I7).GUID))
            {
                outObject = this.ToIntPtr<CUnknown<I1, I2, I3, I4, I5, I6, I7, I8>, I7>();
            }
            else if (iid.Equals(typeof(I8).GUID))
            {
                outObject = this.ToIntPtr<CUnknown<I1, I2, I3, I4, I5, I6, I7, I8>, I8>();
            }
            else
            {
                // Unrecognised IIDs return here without creating a wrapper or touching _refCount.
                return HRESULT.E_NOINTERFACE;
            }

            _refCount++;
            return HRESULT.S_OK;
        }
    }
}
