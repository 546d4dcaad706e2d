/*
 * Loads the image assembly and then its image provider once, on first access to either static
 * property, and hands both out from a single shared instance.
 */
using System;
using System.Reflection;
using CYMENEX.Utils.Design;
using CYMENEX.Data.Internal;
using System.Security.Permissions;
namespace CYMENEX.Utils
{
	public class DxImageAssemblyUtil
	{
		Assembly imageAsm;
		IDXImagesProvider imageProvider;
		protected DxImageAssemblyUtil()
		{
			imageAsm = LoadImageAssembly();
			imageProvider = LoadImageProvider(imageAsm);
		}
		protected virtual Assembly LoadImageAssembly()
		{
			return SafeTypeResolver.GetOrLoadAssembly("CYMENEX.Images, Culture=neutral", true);
		}
		protected virtual IDXImagesProvider LoadImageProvider(Assembly imageAsm) {
			IDXImagesProvider provider = AssemblyServiceClassAttribute.CreateDXImagesProvider(imageAsm);
			// A missing provider aborts construction, so the instance field stays null and the
			// next access tries loading again.
			if(provider == null) throw new CannotGetDxImageProviderException();
				return provider;
		}
		static DxImageAssemblyUtil instance;
		static DxImageAssemblyUtil Instance
		{
			get
			{
				if (instance == null)
					instance = new DxImageAssemblyUtil();
				return instance;
			}
		}
		public static Assembly ImageAssembly { get { return Instance.imageAsm; } }
		/// <summary>
		/// Yields null when the loaded provider does not implement IDXImagesProviderEx.
		/// </summary>
		public static IDXImagesProviderEx ImageProvider { get { return Instance.imageProvider as IDXImagesProviderEx; } }
	}
	public class CannotGetDxImageProviderException : Exception
	{
		public CannotGetDxImageProviderException() {}
		public CannotGetDxImageProviderException(string message) : base(message) {}
	}
}
