/*
 * Value records mirroring Direct3D 11 and Direct2D descriptions, plus tables of Direct2D effect
 * class ids and WIC pixel-format ids. The structs only carry values; their members are
 * auto-properties or plain fields in declaration order, and structs get sequential layout by
 * default, so that order is kept when they are marshalled. D3D11_BOX adds two constructors that
 * build a single-depth-slice box from a GDI+ rectangle or size. The Guid tables are static classes
 * whose fields are set once by the static initializer on first access of each class.
 */
namespace CYMENEX.Utils.DirectXPaint {
    using System;
    using CYMENEX.Utils.Drawing;

    /// <summary>
    /// CLSCompliant(false) is required because the public members use UInt32, which the Common
    /// Language Specification leaves out.
    /// </summary>
    [CLSCompliant(false)]
    public struct D3D11_TEXTURE_2D_SRV {
        public UInt32 MostDetailedMip { get; set; }
        public UInt32 MipLevels { get; set; }
    }
    [CLSCompliant(false)]
    public struct D3D11_TEXTURE_2D_RTV {
        public UInt32 MipSlice { get; set; }
    }
    [CLSCompliant(false)]
    public struct D3D11_TEXTURE2D_DESC {
        public UInt32 Width { get; set; }
        public UInt32 Height { get; set; }
        public UInt32 MipLevels { get; set; }
        public UInt32 ArraySize { get; set; }
        public DXGI_FORMAT Format { get; set; }
        public DXGI_SAMPLE_DESC SampleDesc { get; set; }
        public D3D11_USAGE Usage { get; set; }
        public D3D11_BIND_FLAG BindFlags { get; set; }
        public D3D11_CPU_ACCESS_FLAG CPUAccessFlags { get; set; }
        public D3D11_RESOURCE_MISC_FLAG MiscFlags { get; set; }
    }
    [CLSCompliant(false)]
    public struct D3D11_SUBRESOURCE_DATA {
        public IntPtr pSysMem { get; set; }
        public UInt32 SysMemPitch { get; set; }
        public UInt32 SysMemSlicePitch { get; set; }
    }
    [CLSCompliant(false)]
    public struct D3D11_MAPPED_SUBRESOURCE {
        public IntPtr pData { get; set; }
        public UInt32 RowPitch { get; set; }
        public UInt32 DepthPitch { get; set; }
    }
    [CLSCompliant(false)]
    public struct D3D11_BUFFER_DESC {
        public UInt32 ByteWidth { get; set; }
        public D3D11_USAGE Usage { get; set; }
        public D3D11_BIND_FLAG BindFlags { get; set; }
        public D3D11_CPU_ACCESS_FLAG CPUAccessFlags { get; set; }
        public D3D11_RESOURCE_MISC_FLAG MiscFlags { get; set; }
        public UInt32 StructureByteStride { get; set; }
    }
    [CLSCompliant(false)]
    public struct D3D11_BOX {
        public UInt32 left;
        public UInt32 top;
        public UInt32 front;
        public UInt32 right;
        public UInt32 bottom;
        public UInt32 back;
        /// <summary>
        /// Copies the rectangle's edges: Rectangle(10, 20, 30, 40) gives left 10, top 20, right 40,
        /// bottom 60, since Right is X plus Width and Bottom is Y plus Height. front 0 and back 1
        /// span one depth slice. A negative coordinate converts to a large unsigned value in the
        /// default unchecked context.
        /// </summary>
        public D3D11_BOX(System.Drawing.Rectangle rectangle) {
            this.left = (uint)rectangle.Left;
            this.right = (uint)rectangle.Right;
            this.bottom = (uint)rectangle.Bottom;
            this.top = (uint)rectangle.Top;
            this.front = 0;
            this.back = 1;
        }
        /// <summary>
        /// Box anchored at the origin; the float size is truncated toward zero, so 100.7 by 50.2
        /// gives right 100 and bottom 50.
        /// </summary>
        public D3D11_BOX(System.Drawing.SizeF size) {
            this.left = 0;
            this.right = (uint)size.Width;
            this.bottom = (uint)size.Height;
            this.top = 0;
            this.front = 0;
            this.back = 1;
        }
    }
    [CLSCompliant(false)]
    public struct D2D1_CREATION_PROPERTIES {
        public D2D1_THREADING_MODE ThreadingMode { get; set; }
        public D2D1_DEBUG_LEVEL DebugLevel { get; set; }
        public D2D1_DEVICE_CONTEXT_OPTIONS Options { get; set; }
    }
    /// <summary>
    /// Direct2D effect class ids, one static Guid per effect name, each built by the Guid
    /// constructor from its numeric parts. The fields are static but not readonly, and because Guid
    /// is a struct every read hands out a copy.
    /// </summary>
    public static class D2DEffectGuid {
        public static Guid CLSID_D2D12DAffineTransform = new Guid(1789490309, 25428, 19708, 144, 140, 228, 167, 79, 98, 201, 108);
        public static Guid CLSID_D2D13DPerspectiveTransform = new Guid(3263450379, 15750, 18151, 133, 186, 82, 108, 146, 64, 243, 251);
        public static Guid CLSID_D2D13DTransform = new Guid(3896933124, 60513, 19338, 181, 222, 212, 215, 61, 235, 234, 90);

        public static Guid CLSID_D2D1ArithmeticComposite = new Guid(4229239863, 1178, 18308, 162, 74, 241, 196, 218, 242, 9, 135);
        public static Guid CLSID_D2D1BitmapSource = new Guid(1605812813, 50909, 16945, 148, 4, 80, 244, 213, 195, 37, 45);
        public static Guid CLSID_D2D1Blend = new Guid(2177218427, 5112, 19677, 173, 32, 200, 144, 84, 122, 198, 93);
        public static Guid CLSID_D2D1Border = new Guid(707611072, 19151, 17351, 140, 106, 124, 74, 39, 135, 77, 39);
        public static Guid CLSID_D2D1Brightness = new Guid(2364181790, 30640, 18822, 179, 185, 47, 12, 14, 174, 120, 135);
        public static Guid CLSID_D2D1ChromaKey = new Guid(1958747995, 10765, 16524, 136, 226, 199, 163, 199, 25, 119, 66);
        public static Guid CLSID_D2D1ColorManagement = new Guid(438850124, 64982, 19108, 174, 143, 131, 126, 184, 38, 123, 55);
        public static Guid CLSID_D2D1ColorMatrix = new Guid(2451506134, 25628, 18399, 133, 45, 180, 187, 97, 83, 174, 17);
        public static Guid CLSID_D2D1Composite = new Guid(1224515409, 63148, 18673, 139, 88, 59, 40, 172, 70, 247, 109);
        public static Guid CLSID_D2D1ConvolveMatrix = new Guid(1082100744, 21811, 17201, 163, 65, 35, 204, 56, 119, 132, 62);
        public static Guid CLSID_D2D1Crop = new Guid(3795808528, 3738, 17188, 175, 71, 106, 44, 12, 70, 243, 91);
        public static Guid CLSID_D2D1CrossFade = new Guid(318076392, 19889, 18527, 154, 132, 3, 160, 125, 211, 130, 159);
        public static Guid CLSID_D2D1DirectionalBlur = new Guid(390273446, 22761, 18866, 187, 99, 202, 242, 200, 17, 163, 219);
        public static Guid CLSID_D2D1DiscreteTransfer = new Guid(2424729549, 18574, 17739, 175, 6, 229, 4, 27, 102, 195, 108);
        public static Guid CLSID_D2D1DisplacementMap = new Guid(3989078884, 1047, 16657, 148, 80, 67, 132, 95, 169, 248, 144);
        public static Guid CLSID_D2D1DistantDiffuse = new Guid(1048509794, 41773, 18132, 168, 60, 82, 120, 136, 154, 201, 84);
        public static Guid CLSID_D2D1DistantSpecular = new Guid(1116479205, 30648, 17488, 138, 181, 114, 33, 156, 33, 171, 218);
        public static Guid CLSID_D2D1DpiCompensation = new Guid(1814480327, 13536, 18172, 156, 253, 229, 130, 55, 6, 226, 40);
        public static Guid CLSID_D2D1EdgeDetection = new Guid(4025844682, 51975, 19113, 172, 93, 44, 196, 76, 118, 70, 15);
        public static Guid CLSID_D2D1Emboss = new Guid(2982538027, 840, 17392, 129, 7, 73, 87, 202, 203, 162, 174);
        public static Guid CLSID_D2D1Exposure = new Guid(3043790074, 63028, 16878, 190, 224, 255, 166, 23, 16, 96, 4);
        public static Guid CLSID_D2D1Flood = new Guid(1640119328, 44649, 19854, 148, 207, 80, 7, 141, 246, 56, 242);
        public static Guid CLSID_D2D1GammaTransfer = new Guid(1083458756, 50201, 16800, 176, 193, 140, 208, 192, 161, 142, 66);
        public static Guid CLSID_D2D1GaussianBlur = new Guid(535522665, 12262, 19145, 140, 88, 29, 127, 147, 231, 166, 165);
        public static Guid CLSID_D2D1Grayscale = new Guid(920510699, 14117, 17120, 131, 109, 82, 251, 32, 174, 230, 68);
        public static Guid CLSID_D2D1HighlightsShadows = new Guid(3403449220, 12863, 19582, 163, 97, 46, 43, 36, 223, 110, 228);
        public static Guid CLSID_D2D1Histogram = new Guid(2283648976, 63470, 19789, 166, 210, 70, 151, 172, 198, 110, 232);
        public static Guid CLSID_D2D1HueRotation = new Guid(256137452, 19250, 18715, 158, 133, 189, 115, 244, 77, 62, 182);
        public static Guid CLSID_D2D1HueToRgb = new Guid(2071504573, 321, 19951, 138, 82, 99, 86, 238, 12, 189, 213);
        public static Guid CLSID_D2D1Invert = new Guid(3770906701, 52025, 20100, 182, 253, 107, 114, 240, 129, 2, 99);
        public static Guid CLSID_D2D1LinearTransfer = new Guid(2907162877, 25583, 19148, 155, 81, 103, 151, 156, 3, 108, 6);
        public static Guid CLSID_D2D1LookupTable3D = new Guid(882773722, 136, 19065, 156, 163, 199, 227, 0, 32, 32, 32);
        public static Guid CLSID_D2D1LuminanceToAlpha = new Guid(1092950711, 3051, 18168, 157, 167, 89, 233, 63, 204, 229, 222);
        public static Guid CLSID_D2D1Morphology = new Guid(3940992013, 25194, 19501, 191, 203, 57, 16, 1, 171, 226, 2);
        public static Guid CLSID_D2D1OpacityMetadata = new Guid(1817378922, 17488, 16793, 170, 91, 173, 22, 86, 254, 206, 94);
        public static Guid CLSID_D2D1Opacity = new Guid(2166192548, 56872, 17492, 128, 148, 198, 70, 133, 248, 189, 76);
        public static Guid CLSID_D2D1Premultiply = new Guid(116044825, 57069, 16408, 128, 210, 62, 29, 71, 26, 222, 178);
        public static Guid CLSID_D2D1PointDiffuse = new Guid(3118662595, 49292, 20369, 139, 123, 56, 101, 107, 196, 140, 32);
        public static Guid CLSID_D2D1PointSpecular = new Guid(163826214, 15074, 20233, 158, 188, 237, 56, 101, 213, 63, 34);
        public static Guid CLSID_D2D1Posterize = new Guid(562599006, 13219, 17254, 183, 188, 8, 107, 208, 45, 8, 132);
        public static Guid CLSID_D2D1RgbToHue = new Guid(603186668, 37352, 19773, 173, 10, 175, 173, 193, 0, 74, 161);
        public static Guid CLSID_D2D1Saturation = new Guid(1555225039, 12925, 17823, 160, 206, 64, 192, 178, 8, 107, 247);
        public static Guid CLSID_D2D1Scale = new Guid(2645529449, 14406, 19726, 164, 78, 12, 96, 121, 52, 165, 215);
        public static Guid CLSID_D2D1Sepia = new Guid(974844944, 24349, 19902, 132, 223, 145, 93, 167, 155, 113, 83);
        public static Guid CLSID_D2D1Shadow = new Guid(3330188129, 6243, 20073, 137, 219, 105, 93, 62, 154, 91, 107);
        public static Guid CLSID_D2D1Sharpen = new Guid(3384313803, 50687, 19909, 151, 121, 39, 61, 207, 65, 124, 125);
        public static Guid CLSID_D2D1Straighten = new Guid(1302625042, 31139, 20400, 130, 55, 187, 195, 178, 164, 222, 8);
        public static Guid CLSID_D2D1TableTransfer = new Guid(1542985923, 24131, 18635, 182, 49, 134, 131, 150, 214, 161, 212);
        public static Guid CLSID_D2D1TemperatureTint = new Guid(2300010631, 35577, 18952, 174, 177, 137, 95, 56, 219, 23, 102);
        public static Guid CLSID_D2D1Tile = new Guid(2960671032, 15222, 19397, 177, 59, 15, 162, 173, 2, 101, 159);
        public static Guid CLSID_D2D1Tint = new Guid(909191959, 63453, 16404, 145, 93, 255, 202, 118, 140, 242, 17);
        public static Guid CLSID_D2D1Turbulence = new Guid(3475748526, 34970, 19159, 186, 41, 162, 253, 115, 44, 159, 201);
        public static Guid CLSID_D2D1UnPremultiply = new Guid(4221224073, 44429, 16877, 153, 153, 187, 99, 71, 209, 16, 247);
        public static Guid CLSID_D2D1Vignette = new Guid(3222028478, 24167, 19619, 149, 180, 244, 176, 44, 17, 81, 53);
        public static Guid CLSID_D2D1YCbCr = new Guid(2572172481, 26311, 17865, 168, 117, 138, 216, 167, 145, 68, 1);
        public static Guid CLSID_D2D1AlphaMask = new Guid(3356413936, 16341, 20229, 131, 40, 197, 209, 114, 75, 79, 10);
        public static Guid CLSID_D2D1SpotDiffuse = new Guid(2173309189, 31026, 17652, 170, 134, 8, 174, 123, 47, 44, 147);
        public static Guid CLSID_D2D1SpotSpecular = new Guid(3987620382, 30292, 18999, 157, 184, 113, 172, 193, 190, 179, 193);
        public static Guid CLSID_D2D1Contrast = new Guid(3058214794, 3797, 20352, 169, 74, 142, 130, 90, 202, 107, 119);
    }
    /// <summary>
    /// WIC pixel-format ids by name, built the same way as the effect ids and likewise static but
    /// not readonly.
    /// </summary>
    public static class WICPixelFormatGUID {
        public static Guid WICPixelFormat32bppBGR = new Guid(1876804388, 19971, 19454, 177, 133, 61, 119, 118, 141, 201, 14);
        public static Guid WICPixelFormat32bppBGRA = new Guid(1876804388, 19971, 19454, 177, 133, 61, 119, 118, 141, 201, 15);
        public static Guid WICPixelFormat32bppPBGRA = new Guid(1876804388, 19971, 19454, 177, 133, 61, 119, 118, 141, 201, 16);
        public static Guid WICPixelFormat32bppRGB = new Guid(3649858453, 16126, 18390, 187, 37, 235, 23, 72, 171, 12, 241);
        public static Guid WICPixelFormat32bppRGBA = new Guid(4123503917, 27277, 17373, 167, 168, 162, 153, 53, 38, 26, 233);
        public static Guid WICPixelFormat32bppPRGBA = new Guid(1019520592, 42279, 19767, 169, 22, 49, 66, 199, 235, 237, 186);
        public static Guid WICPixelFormat48bppRGB = new Guid(1876804388, 19971, 19454, 177, 133, 61, 119, 118, 141, 201, 21);
        public static Guid WICPixelFormat64bppRGBA = new Guid(1876804388, 19971, 19454, 177, 133, 61, 119, 118, 141, 201, 22);
        public static Guid WICPixelFormat64bppPRGBA = new Guid(1876804388, 19971, 19454, 177, 133, 61, 119, 118, 141, 201, 23);
    }
}
