/*
 * Decodes an in-memory JPEG row by row through libjpeg-turbo's 8-bit API. The constructor installs
 * the error manager and creates the decompressor. SetData pins the JPEG bytes, reads the header,
 * starts decompression and allocates a one-row buffer from the library's memory manager. After
 * that, each FillBuffer call copies the next decoded row into a managed array. DisposeCore
 * destroys the decompressor and releases the pin.
 */
using System;
using System.Runtime.InteropServices;

namespace CYMENEX.Drawing.Internal.Interop
{
    public class LibJpegTurboWrapper8 : LibJpegTurboWrapper
    {
        /// <summary>
        /// Ensures jpeg_destroy_decompress runs at most once.
        /// </summary>
        private bool initialized;
        private jpeg_decompress_struct8 cinfo;
        /// <summary>
        /// Keeps the managed JPEG bytes fixed in memory while the native source reads them.
        /// </summary>
        private GCHandle? dataHandle;
        /// <summary>
        /// Bytes per decoded row; for example, a width of 640 with 3 components gives 1920.
        /// </summary>
        private long row_stride;
        /// <summary>
        /// Native pointer to a row-pointer array with one row, allocated from the library's image
        /// pool.
        /// </summary>
        private IntPtr buffer;

        public LibJpegTurboWrapper8()
        {
            cinfo = new jpeg_decompress_struct8();

            // The error manager has to be installed before jpeg_CreateDecompress is called.
            cinfo.Err = LibJpegTurboInterop8.jpeg_std_error(ErrHandle);
            SetUpErrorHandling();

            LibJpegTurboInterop8.jpeg_CreateDecompress(ref cinfo);
            initialized = true;
        }

        [System.Security.SecuritySafeCritical]
        public override void SetData(byte[] jpegData)
        {
            dataHandle = GCHandle.Alloc(jpegData, GCHandleType.Pinned);
            LibJpegTurboInterop8.jpeg_mem_src(ref cinfo, dataHandle.Value.AddrOfPinnedObject(), jpegData.Length);
            LibJpegTurboInterop8.jpeg_read_header(ref cinfo);
            LibJpegTurboInterop8.jpeg_start_decompress(ref cinfo);
            // The output dimensions are only valid after jpeg_start_decompress.
            row_stride = (long)(cinfo.Output_width * cinfo.Output_components);

            // The memory manager is a struct of function pointers; Alloc_sarray is fetched and
            // turned into a callable delegate.
            jpeg_memory_mgr jpegMemGr = (jpeg_memory_mgr)Marshal.PtrToStructure(cinfo.Mem, typeof(jpeg_memory_mgr));
            Alloc_sarrayDelegate Alloc_sarray = (Alloc_sarrayDelegate)Marshal.GetDelegateForFunctionPointer(jpegMemGr.Alloc_sarray, typeof(Alloc_sarrayDelegate));
            // 1 = JPOOL_IMAGE https://libjpeg-turbo.org/pmwiki/uploads/Documentation/Memorymgr.pdf
            buffer = Alloc_sarray(ref cinfo, 1, (uint)row_stride, 1);
        }

        [System.Security.SecuritySafeCritical]
        public override J_COLOR_SPACE GetOutColorSpace(byte[] jpegData)
        {
            dataHandle = GCHandle.Alloc(jpegData, GCHandleType.Pinned);
            LibJpegTurboInterop8.jpeg_mem_src(ref cinfo, dataHandle.Value.AddrOfPinnedObject(), jpegData.Length);
            LibJpegTurboInterop8.jpeg_read_header(ref cinfo);
            return cinfo.Out_color_space;
        }

        [System.Security.SecuritySafeCritical]
        public override void FillBuffer(byte[] dataBuffer)
        {
            // Decodes exactly one scanline and throws if fewer lines come back.
            if (LibJpegTurboInterop8.jpeg_read_scanlines(ref cinfo, buffer, 1) != 1)
                throw new InvalidOperationException();

            // Follows the first row pointer to reach the sample data.
            IntPtr memBuffer = Marshal.ReadIntPtr(buffer);
            Marshal.Copy(memBuffer, dataBuffer, 0, (int)row_stride);
        }

        [System.Security.SecuritySafeCritical]
        protected override void DisposeCore(bool disposing)
        {
            if (initialized)
            {
                LibJpegTurboInterop8.jpeg_destroy_decompress(ref cinfo);
                initialized = false;
            }

            dataHandle?.Free();
        }

        /// <summary>
        /// IntPtr jpeg_mem_alloc_sarray (j_common_ptr cinfo, int pool_id, JDIMENSION samplesperrow, JDIMENSION numrows);
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate IntPtr Alloc_sarrayDelegate(ref jpeg_decompress_struct8 cinfo, int pool_id, uint samplesperrow, uint numrows);
    }
}
