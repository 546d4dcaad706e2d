/*
 * Wraps one model object so the API can hand it out and later invalidate it. ReleaseModelObject
 * drops the reference and sets IsReleased, after which every read through ModelObject throws an
 * invalid-operation error. Subclasses hook OnModelObjectReleased to release anything that depends
 * on the same model object.
 */
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Utils;

namespace CYMENEX.IxriVik.API.Native.Implementation {
	class ModelObjectWrapper<T> : IModelObjectWrapper {
		T modelObject;
		protected ModelObjectWrapper(T modelObject)
		{
			this.modelObject = modelObject;
		}
		public bool IsReleased { get; private set; }
		protected T ModelObject { get { CheckIsReleased(); return modelObject; } }
		internal void CheckIsReleased() {
			if(IsReleased)
				RichEditExceptions.ThrowInvalidOperationException(IxriVikStringId.Msg_UseDeletedObjectError);
		}
		/// <summary>
		/// A second call returns early, so OnModelObjectReleased runs at most once per wrapper.
		/// </summary>
		public void ReleaseModelObject() {
			if (IsReleased)
				return;
			modelObject = default(T);
			IsReleased = true;
			OnModelObjectReleased();
		}
		protected virtual void OnModelObjectReleased() {
		}
	}
} // namespace CYMENEX.IxriVik.API.Native.Implementation
