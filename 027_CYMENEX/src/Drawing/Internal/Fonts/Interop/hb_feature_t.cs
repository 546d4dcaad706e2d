/*
 * Builds native feature records that turn kerning on or off from index 0 to uint.MaxValue.
 */
namespace CYMENEX.Drawing.Internal.Fonts.Interop;

public struct hb_feature_t
{
    private static readonly int KernTag = CreateTag("kern");
    private readonly int tag;
    private readonly int value;
    private readonly uint start;
    private readonly uint end;

    /// <summary>
    /// KernTag must stay declared above these, since static initializers run in textual order.
    /// </summary>
    public static hb_feature_t KerningOff = new hb_feature_t(KernTag, 0, 0, uint.MaxValue);
    public static hb_feature_t KerningOn = new hb_feature_t(KernTag, 1, 0, uint.MaxValue);

    private static int CreateTag(string tag)
    {
        // Packs four characters big-endian into one int, keeping each low byte; "kern" gives
        // 0x6B65726E.
        return ((tag[0] & 0xff) << 24) | ((tag[1] & 0xff) << 16) | ((tag[2] & 0xff) << 8) | (tag[3] & 0xff);
    }

    private hb_feature_t(int tag, int value, uint start, uint end)
	{
		this.tag = tag;
		this.value = value;
		this.start = start;
		this.end = end;
	}
}
