namespace LanveNor.Manager.FileIOManager
{
    /// <summary>
    /// Tag type
    /// </summary>
    public enum EmTagKind : uint
    {
        /// <summary>
        /// The kind sits in the upper 16 bits and leaves the lower 16 bits free, so a kind can be
        /// OR-ed with a 16-bit value. 0TH is zero, so a value with no kind bits also reads as 0TH.
        /// </summary>
        TAG_KIND_0TH = 0x00000,	// 0    - 1st IFD TIFF tags
	    TAG_KIND_1TH = 0x10000, // 1    - 2nd IFD TIFF tags
        TAG_KIND_0TH_SUB = 0x30000,	// 3    - Sub IFD TIFF tags
        TAG_KIND_EXIF = 0x20000,	// 2    - Exif tags
        TAG_KIND_INTE = 0x40000,	// 4    - Interoperability tags
	    TAG_KIND_NOTE = 0x80000,	// 8    - Dortanex Note tags
	    TAG_KIND_PROP = 0x100000,	// 16   - Foveon Property Tags

	    TAG_KIND_BRIREREL1 = 0x210000,	// 33   - Foveon BRIREREL2 Tags
	    TAG_KIND_BRIREREL2 = 0x220000,	// 34   - Foveon BRIREREL3 Tags
	    TAG_KIND_BRIREREL3 = 0x230000,	// 35   - Foveon BRIREREL4 Tags

	    TAG_KIND_HED = 0x1000000,	// 256  - Image Normal Header Tag
	    TAG_KIND_EXTHED = 0x2000000,// 512  - Image Extention Header Tag
	    TAG_KIND_V4HED = 0x4000000,	// 1024 - Image V4(Version4) Normal Header Tag 
	    TAG_KIND_V4EXTHED = 0x8000000,	// 2048 - 	Image V4(Version4) Extention Header Tag 
	    TAG_KIND_PARAM = 0x10000000,	// 4096 - Image Params Tag

	    /// <summary>
	    /// Keeps the low half. For 0x20000 | 0x0112 this gives 0x0112.
	    /// </summary>
	    TAG_KIND_BRIREREL_MASK = 0xFFFF,
        /// <summary>
        /// Keeps the kind. For 0x20000 | 0x0112 this gives 0x20000 (EXIF).
        /// </summary>
        TAG_KIND_MASK = 0xFFFF0000,
    }

    /// <summary>
    /// Thumbnail
    /// </summary>
    public enum EmThumbnail : int
    {
        /// <summary>
        /// The default size is 4:3 and the maximum is 3:2, so scaling to one does not keep the
        /// shape of the other.
        /// </summary>
        WIDTH = 160,
        HEIGHT = 120,
        WIDTH_MAX = 240,
        HEIGHT_MAX = 160,
    }

    /// <summary>
    /// DMP type
    /// </summary>
    public enum EmTifBitSize : int
    {
        TIFF_8 = 8,
	    TIFF_16 = 16,
    }

    /// <summary>
    /// DMP type
    /// </summary>
    public enum EmTiffThumbnailGetType : int
    {
        FILE = 0,
	    RESOURCE_H = 1,
	    RESOURCE_V = 2,   
    }

    /// <summary>
    /// Size
    /// </summary>
    public enum EmX3fSize : int
    {
        IMAGE_HEADER = 28,
        SPPA_HEADER = 20,
    }
}
