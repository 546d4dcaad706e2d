/*
 * Turns a managed object into a custom Direct2D effect. The constructor builds the effect's XML
 * and property bindings by reflection over the subclass's Consts fields, registers the effect,
 * creates one instance through the device context, and then unregisters it. Direct2D calls back
 * CreateEffect for the implementation and Initialize to load the compiled shader resource and
 * install this object as the only draw-transform node. SetDrawInformation then attaches the
 * shader. Values pushed with SetEffectValue come back through the bindings into Consts, and
 * PrepareForRender copies Consts into the shader's constant buffer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;

namespace CYMENEX.Utils.DirectXPaint
{
	[CLSCompliant(false)]
	public abstract class CustomEffectBase : ID2D1EffectImpl, DrawTransform, IDisposable
	{
		/// <summary>
		/// Native signatures of the property-binding callbacks; Direct2D calls them through the
		/// function pointers built in CreateBindingCore.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		protected delegate int SetDelegate(IntPtr thisPtr, IntPtr dataPtr, int dataSize);
		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		protected delegate int GetDelegate(IntPtr thisPtr, IntPtr dataPtr, int dataSize, out int actualSize);

		/// <summary>
		/// {0} is the class name, used as display name, category and description; {1} takes the
		/// Input elements and {2} the Property elements.
		/// </summary>
		private static readonly string baseXML = @"<?xml version='1.0'?>
            <Effect>
                <Property name='DisplayName' type='string' value='{0}'/>
                <Property name='Author' type='string' value='CYMENEX'/>
                <Property name='Category' type='string' value='{0}'/>
                <Property name='Description' type='string' value='{0}'/>
                <Inputs>{1}</Inputs>{2}
            </Effect>";
		/// <summary>
		/// {0} is a Consts field name and {1} the type name returned by GetPropertyType.
		/// </summary>
		private static readonly string propertyXML = "<Property name = '{0}' type='{1}'><Property name = 'DisplayName' type='string' value='{0}'/></Property>";
		private static readonly string inputXML = "<Input name='{0}'/>";

		ID2D1DrawInfo drawInformation;
		ID2D1Effect effectInstance;

		protected abstract Guid ShaderGuid { get; }

		/// <summary>
		/// Unmanaged copy of Consts for the shader; allocated on the first UpdateConsts that gets
		/// past its guard and freed in Dispose.
		/// </summary>
		System.IntPtr constPtr = System.IntPtr.Zero;
		protected abstract object Consts { get; set; }

		/// <summary>
		/// Registration and creation run here, before the subclass constructor body, so Consts is
		/// read while the subclass has not yet assigned its own field.
		/// </summary>
		public CustomEffectBase(ID2D1DeviceContext context, ID2D1Factory1 factory)
		{
			InitializeCore(context, factory);
		}

		void ID2D1EffectImpl.Initialize(ID2D1EffectContext effectContext, ID2D1TransformGraph transformGraph)
		{
			// The bytes are loaded under ShaderGuid, the same id that SetDrawInformation later
			// selects, so the two must agree.
			Stream stream = GetType().Assembly.GetManifestResourceStream(GetPixelShaderName());
			byte[] bytes;
			using (MemoryStream to = new MemoryStream())
			{
				stream.CopyTo(to);
				bytes = to.ToArray();
			}
			bool success = false;
			try
			{
				Guid shaderGuid = ShaderGuid;
				effectContext.LoadPixelShader(ref shaderGuid, bytes, bytes.Length);
				// Makes this object, through its COM wrapper, the effect's single transform, which
				// is how the Map methods and SetDrawInformation come to be called.
				transformGraph.SetSingleTransformNode(this.Wrapper.Pointer);
				success = true;
			}
			finally
			{
				// A throw from shader loading or graph setup disables custom effects for every
				// factory; the exception itself still propagates.
				if (!success) CustomEffectFactory.NotSupported = true;
			}
		}

		protected virtual string GetPixelShaderName()
		{
			// For LightingEffect this gives
			// "CYMENEX.Utils.DirectXPaint.CustomEffects.LightingEffect.LightingEffect.cso", so
			// renaming a class means renaming its resource.
			return string.Format("{0}.{1}.{1}.cso", typeof(CustomEffectFactory).Namespace + ".CustomEffects", GetType().Name);
		}

		/// <summary>
		/// Example: InputCount 1 and Consts fields size (D2D1_VECTOR_2F) and radius (float) give
		/// one Input named Input0, then properties size of type vector2 and radius of type float,
		/// in field order; subclasses use that position as the property index.
		/// </summary>
		protected string GenerateXML()
		{
			//inputs
			string inputs = string.Empty;
			for (int i = 0; i < InputCount; i++)
			{
				string inputName = string.Format("Input{0}", i);
				inputs += string.Format(inputXML, inputName);
			}
			//properties
			string properties = string.Empty;
			FieldInfo[] fields = Consts.GetType().GetFields();
			for (int i = 0; i < fields.Length; i++)
			{
				string type = GetPropertyType(fields[i].FieldType);
				properties += string.Format(propertyXML, fields[i].Name, type);
			}
			return string.Format(baseXML, GetType().Name, inputs, properties);
		}

		/// <summary>
		/// Any other field type throws, which aborts registration in the constructor.
		/// </summary>
		private string GetPropertyType(Type type)
		{
			if (type == typeof(int))
				return "int32";
			if (type == typeof(D2D1_VECTOR_2F))
				return "vector2";
			if (type == typeof(D2D1_VECTOR_3F))
				return "vector3";
			if (type == typeof(D2D1_VECTOR_4F))
				return "vector4";
			if (type == typeof(float))
				return "float";
			if (type == typeof(bool))
				return "bool";
			if (type == typeof(D2D1_MATRIX_4X4))
				return "matrix4x4";
			throw new NotImplementedException();
		}

		void ID2D1EffectImpl.PrepareForRender(D2D1_CHANGE_TYPE changeType)
		{
			UpdateConsts();
		}

		void ID2D1EffectImpl.SetGraph(ID2D1TransformGraph transformGraph)
		{
		}

		/// <summary>
		/// Returns the HRESULT, where 0 is success. The input description is set only when
		/// selecting the shader succeeded, but drawInfo is stored either way, which enables
		/// UpdateConsts.
		/// </summary>
		public int SetDrawInformation(ID2D1DrawInfo drawInfo)
		{
			Guid shaderGuid = ShaderGuid;
			uint success = drawInfo.SetPixelShader(ref shaderGuid, D2D1_PIXEL_OPTIONS.D2D1_PIXEL_OPTIONS_NONE);
			if (success == 0)
			{
				D2D1_INPUT_DESCRIPTION inputDescription = new D2D1_INPUT_DESCRIPTION()
				{
					filter = D2D1_FILTER.D2D1_FILTER_MIN_MAG_LINEAR_MIP_POINT,
					levelOfDetailCount = 1,
				};
				success = drawInfo.SetInputDescription(0, inputDescription);
			}
			drawInformation = drawInfo;
			return (int)success;
		}

		[SecuritySafeCritical]
		protected internal void UpdateConsts()
		{
			// Before Direct2D supplies draw info there is no buffer to fill.
			if (drawInformation == null) return;
			// Sized once from Consts and reused; the setter fixes the consts type, so later copies
			// fit.
			if (constPtr == IntPtr.Zero)
			{
				constPtr = Marshal.AllocHGlobal(Marshal.SizeOf(Consts));
			}
			Marshal.StructureToPtr(Consts, constPtr, false);
			drawInformation.SetPixelShaderConstantBuffer(constPtr, (uint)Marshal.SizeOf(Consts));
		}

		[SecuritySafeCritical]
		public virtual int MapOutputRectangleToInputRectangles(IntPtr outputRect, IntPtr inputRects, int inputRectsCount)
		{
			// Only single-input effects are handled; the output rect goes back through
			// MapToTextureBounds, which is identity unless overridden.
			if (inputRectsCount != 1)
				return IUnknownComWrapper.E_INVALIDARG;
			RECT output = (RECT)Marshal.PtrToStructure(outputRect, typeof(RECT));
			RECT input = MapToTextureBounds(output);
			Marshal.StructureToPtr(input, inputRects, false);
			return IUnknownComWrapper.S_OK;
		}

		[SecuritySafeCritical]
		public virtual int MapInputRectanglesToOutputRectangle(IntPtr inputRects, IntPtr inputOpaqueSubRects,
			int inputRectsCount, IntPtr outputRect, IntPtr outputOpaqueSubRect)
		{
			if (inputRectsCount != 1)
				return IUnknownComWrapper.E_INVALIDARG;
			// The opaque sub-rect passes through unchanged; only the bounds go through
			// CalcDestBounds.
			RECT inputSub = (RECT)Marshal.PtrToStructure(inputOpaqueSubRects, typeof(RECT));
			RECT input = (RECT)Marshal.PtrToStructure(inputRects, typeof(RECT));
			RECT outputBounds = CalcDestBounds(input);
			Marshal.StructureToPtr(outputBounds, outputRect, false);
			Marshal.StructureToPtr(inputSub, outputOpaqueSubRect, false);
			return IUnknownComWrapper.S_OK;
		}

		protected virtual RECT CalcDestBounds(RECT bounds)
		{
			return bounds;
		}

		protected virtual RECT MapToTextureBounds(RECT bounds)
		{
			return bounds;
		}

		public int MapInvalidRect(int inputIndex, IntPtr invalidInputRect, IntPtr invalidOutputRect)
		{
			throw new NotImplementedException();
		}

		public virtual int InputCount
		{
			get { return 1; }
		}

		ID2D1DrawTransformComWrapper wrapper;
		/// <summary>
		/// Created on first use and AddRef'd once so the wrapper stays alive while Direct2D holds
		/// it; Dispose drops that reference.
		/// </summary>
		ID2D1DrawTransformComWrapper Wrapper
		{
			get
			{
				if (wrapper == null)
				{
					wrapper = new ID2D1DrawTransformComWrapper(this);
					wrapper.AddRefImpl(IntPtr.Zero);
				}
				return wrapper;
			}
		}

		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		delegate int PD2D1_EFFECT_FACTORY(out IntPtr effectImpl);
		/// <summary>
		/// A function pointer from a delegate works only while the delegate lives, so each pair is
		/// kept in delegateList until Dispose.
		/// </summary>
		[SecuritySafeCritical]
		protected D2D1_PROPERTY_BINDING CreateBindingCore(string propertyName, Delegate setDelegate, Delegate getDelegate)
		{
			IntPtr setProc = Marshal.GetFunctionPointerForDelegate(setDelegate);
			IntPtr getProc = Marshal.GetFunctionPointerForDelegate(getDelegate);
			delegateList.Add(setDelegate);
			delegateList.Add(getDelegate);
			return new D2D1_PROPERTY_BINDING()
			{
				PropertyName = propertyName,
				SetFunction = setProc,
				GetFunction = getProc,
			};
		}
		/// <summary>
		/// Keeps the creation-callback delegate alive for the same reason, since its pointer goes
		/// to RegisterEffectFromString.
		/// </summary>
		Delegate CreateDelegate { get; set; }

		protected virtual string GetXml()
		{
			return GenerateXML();
		}

		protected virtual D2D1_PROPERTY_BINDING[] CreatePropertyBindingList()
		{
			FieldInfo[] fields = Consts.GetType().GetFields();
			D2D1_PROPERTY_BINDING[] properties = new D2D1_PROPERTY_BINDING[fields.Length];
			for (int i = 0; i < fields.Length; i++)
			{
				FieldInfo fi = fields[i];
				// Each lambda captures its own fi, so a native set or get on property i touches
				// field i of Consts.
				SetDelegate setProc = (IntPtr thisPtr, IntPtr dataPtr, int dataSize) =>
				{
					return SetPropertyValue(fi, dataPtr);
				};
				GetDelegate getProc = (IntPtr thisPtr, IntPtr dataPtr, int dataSize, out int actualSize) =>
				{
					return GetPropertyValue(fi, dataPtr, out actualSize);
				};
				properties[i] = CreateBindingCore(fi.Name, setProc, getProc); ;
			}
			return properties;
		}

		[SecuritySafeCritical]
		int SetPropertyValue(FieldInfo fi, System.IntPtr dataPtr)
		{
			// The getter may hand out a boxed copy; writing it back through the setter keeps the
			// change when the consts type is a value type.
			object consts = Consts;
			fi.SetValue(consts, Marshal.PtrToStructure(dataPtr, fi.FieldType));
			Consts = consts;
			return 0;
		}

		[SecuritySafeCritical]
		int GetPropertyValue(FieldInfo fi, System.IntPtr dataPtr, out int actualSize)
		{
			// A null buffer is a size query, so only actualSize is reported.
			if (dataPtr != IntPtr.Zero)
			{
				Marshal.StructureToPtr(fi.GetValue(Consts), dataPtr, false);
			}
			actualSize = Marshal.SizeOf(fi.FieldType);
			return 0;
		}

		protected internal ID2D1Effect EffectInstance
		{
			get { return effectInstance; }
		}

		List<Delegate> delegateList = new List<Delegate>();

		[SecuritySafeCritical]
		private void InitializeCore(ID2D1DeviceContext context, ID2D1Factory1 factory)
		{
			// The id comes from the class's Guid attribute. It is unregistered once the instance
			// exists, so every construction registers again with fresh bindings.
			var effectGuid = GetType().GUID;

			RegisterEffect(factory, effectGuid);
			context.CreateEffect(ref effectGuid, out effectInstance);
			factory.UnregisterEffect(ref effectGuid);
		}
		[SecuritySafeCritical]
		private void RegisterEffect(ID2D1Factory1 factory, System.Guid effectGuid)
		{
			CreateDelegate = new PD2D1_EFFECT_FACTORY(CreateEffect);
			IntPtr createProc = Marshal.GetFunctionPointerForDelegate(CreateDelegate);

			D2D1_PROPERTY_BINDING[] bindings = this.CreatePropertyBindingList();
			factory.RegisterEffectFromString(ref effectGuid, this.GetXml(), bindings, (uint)bindings.Length, createProc);
		}

		[SecuritySafeCritical]
		int CreateEffect(out System.IntPtr ppEffectImpl)
		{
			// Direct2D receives this very object as the implementation, tying callbacks to this
			// instance's state.
			ppEffectImpl = Marshal.GetIUnknownForObject(this);
			return IUnknownComWrapper.S_OK;
		}

		[SecuritySafeCritical]
		protected void SetEffectValue(uint property, object value, D2D1_PROPERTY_TYPE valueType)
		{
			int size = Marshal.SizeOf(value);
			// The buffer lives only for the call; Direct2D routes the value to the binding setter
			// for that property index.
			IntPtr pValue = Marshal.AllocHGlobal(size);
			Marshal.StructureToPtr(value, pValue, true);
			EffectInstance.SetValue(property, valueType, pValue, (uint)size);
			Marshal.FreeHGlobal(pValue);
		}

		[SecuritySafeCritical]
		public void Dispose()
		{
			// Drops the delegates behind the native pointers, releases the reference taken in
			// Wrapper, then the draw info and effect instance.
			CreateDelegate = null;
			if (constPtr != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(constPtr);
				constPtr = IntPtr.Zero;
			}
			if (delegateList != null)
			{
				delegateList.Clear();
				delegateList = null;
			}
			if (wrapper != null)
			{
				wrapper.ReleaseImpl(IntPtr.Zero);
				wrapper = null;
			}
			if(drawInformation != null)
			{
				Marshal.ReleaseComObject(drawInformation);
				drawInformation = null;
			}
			if (effectInstance != null)
			{
				Marshal.ReleaseComObject(effectInstance);
				effectInstance = null;
			}
		}
	}
}
