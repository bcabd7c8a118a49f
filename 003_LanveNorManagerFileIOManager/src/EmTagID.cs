/*
 * Gives every metadata item the program handles one 32-bit number, so that items from different
 * directories or file sections that reuse the same raw tag number still get distinct values. The
 * low 16 bits hold the item's number within its group; for TIFF, EXIF and thumbnail entries that
 * number is the tag number itself. The high 16 bits select the group: 0 for the main TIFF
 * directory, 1 thumbnail, 2 EXIF, 3 sub IFD, 4 interoperability, 8 MakerNote, 0x10 Print IM, 0x100
 * and 0x200 the X3F header, 0x800 the version 4 header, 0x1000 PRM and 0x2000 the last block. NON
 * is 0, so it is also the default value of any EmTagID field. The groups are whole numbers in the
 * high half, not bit flags, so sorting a value into its group means comparing the full high half.
 */
using System;

namespace LanveNor.Manager.FileIOManager
{
    /// <summary>
    /// タグ識別ID
    /// </summary>
    public enum EmTagID : uint
    {
        /// <summary>
        /// タグがない状態
        /// </summary>
        NON                            = 0x00000000, // 0

        /* TIFFタグセット 自動編集 */
        TAG_IMAGEWIDTH                 = 0x00000100, // 256
        /// <summary>
        /// The main directory block has a zero high half, so each value here is the TIFF tag number
        /// unchanged: TAG_IMAGEWIDTH is 0x0100 = 256 and TAG_IMAGEHEIGHT is 0x0101 = 257. A tag
        /// number read from the main directory can be cast straight to EmTagID. A number from any
        /// other directory needs its group added first, or it lands on the main-directory name with
        /// the same number.
        /// </summary>
        TAG_IMAGEHEIGHT                = 0x00000101, // 257
        TAG_BITSPERSAMPLE              = 0x00000102, // 258
        TAG_COMPRESSION                = 0x00000103, // 259
        TAG_PHOTOMETRICINTERPRETATION  = 0x00000106, // 262
        TAG_IMAGEDESCRIPTION           = 0x0000010E, // 270
        TAG_MAKE                       = 0x0000010F, // 271
        TAG_MODEL                      = 0x00000110, // 272
        TAG_STRIPOFFSETS               = 0x00000111, // 273
        TAG_ORIENTATION                = 0x00000112, // 274
        TAG_SAMPLESPERPIXEL            = 0x00000115, // 277
        TAG_ROWSPERSTRIP               = 0x00000116, // 278
        TAG_STRIPBYTECOUNTS            = 0x00000117, // 279
        TAG_XRESOLUTION                = 0x0000011A, // 282
        TAG_YRESOLUTION                = 0x0000011B, // 283
        TAG_PLANARCONFIGURATION        = 0x0000011C, // 284
        TAG_RESOLUTIONUNIT             = 0x00000128, // 296
        TAG_SOFTWARE                   = 0x00000131, // 305
        TAG_DATETIME                   = 0x00000132, // 306
        TAG_WHITEPOINT                 = 0x0000013E, // 318
        TAG_PRIMARYCHROMATICITIES      = 0x0000013F, // 319
        /// <summary>
        /// 0x0211 = 529 and 0x0213 = 531 are still far below 0x10000, so they stay in group 0 like
        /// the rest. A value's group comes only from its high half, never from where it is
        /// declared.
        /// </summary>
        TAG_YCBCRCOEFFICIENTS          = 0x00000211, // 529
        TAG_YCBCRPOSITIONING           = 0x00000213, // 531

        /* TIFFタグセット 手編集 */
        TAG_COPYRIGHT                  = 0x00008298, // 33432 コピーライト
        /// <summary>
        /// These numbers run from 0x8298 = 33432 up to 0xC4A5 = 50341 and still fit in 16 bits,
        /// which every raw tag number must. A number of 0x10000 or more would spill into the high
        /// half, so 0x10100 would become TAG_1TH_IMAGEWIDTH instead of a main-directory entry.
        /// </summary>
        TAG_PHOTOSHOPSETTINGS          = 0x00008649, // 34377 Photoshopの設定
        /// <summary>
        /// The pointer entry sits in group 0 as 0x8769 = 34665, while the EXIF block carries prefix
        /// 2, as in TAG_EXPOSURETIME at 0x0002829A. The same low half under prefix 3 is
        /// TAG_SUB_EXIF_IFD_POINTER, so 34665 + 196608 = 231273.
        /// </summary>
        TAG_EXIF_IFD_POINTER           = 0x00008769, // 34665 EXIF IFD
        TAG_ICC_PROFILE                = 0x00008773, // 34675 ICCプロファイル
        /// <summary>
        /// TAG_PRINTIM has low half 0xC4A5 in group 0. The Print IM block further down does not
        /// reuse this number; it carries its own prefix 0x0010 over tag numbers taken from other
        /// groups.
        /// </summary>
        TAG_PRINTIM                    = 0x0000C4A5, // 50341

        /* TIFFタグセット - 2007/09/07編集 */
        TAG_ARTIST                     = 0x0000013B, // 315
        /// <summary>
        /// TAG_ARTIST (0x013B) and TAG_SUBIFD1 (0x014A) belong to group 0 even though they are
        /// declared after the hand-edited block. They are the only main-directory entries with no
        /// TAG_SUB_ twin; the sub-IFD block repeats every other main entry.
        /// </summary>
        TAG_SUBIFD1                    = 0x0000014A, // 330
        /// <summary>
        /// Sub-IFD entries add 0x30000 = 196608 to the main tag number: TAG_SUB_IMAGEWIDTH is
        /// 196608 + 256 = 196864. Masking with 0xFFFF goes back, so TAG_SUB_COPYRIGHT 0x00038298
        /// &amp; 0xFFFF = 0x8298 = TAG_COPYRIGHT. DefaultCropSize, declared much later, uses the
        /// same prefix: 196608 + 0xC620 (50720) = 247328.
        /// </summary>
        TAG_SUB_IMAGEWIDTH             = 0x00030100, // 196864
        TAG_SUB_IMAGEHEIGHT            = 0x00030101, // 196865
        TAG_SUB_BITSPERSAMPLE          = 0x00030102, // 196866
        TAG_SUB_COMPRESSION            = 0x00030103, // 196867
        /// <summary>
        /// Prefix 3 is the bits of prefixes 1 and 2 together, so a bit test cannot pick the group.
        /// (value &amp; 0x10000) != 0 is true for both TAG_1TH_ and TAG_SUB_ entries, and (value
        /// &amp; 0x20000) != 0 is true for both EXIF and TAG_SUB_ entries. Only (value &gt;&gt; 16)
        /// == 3 singles out this block.
        /// </summary>
        TAG_SUB_PHOTOMETRICINTERPRETATION  = 0x00030106, // 196870
        TAG_SUB_IMAGEDESCRIPTION       = 0x0003010E, // 196878
        TAG_SUB_MAKE                   = 0x0003010F, // 196879
        TAG_SUB_MODEL                  = 0x00030110, // 196880
        TAG_SUB_STRIPOFFSETS           = 0x00030111, // 196881
        TAG_SUB_ORIENTATION            = 0x00030112, // 196882
        TAG_SUB_SAMPLESPERPIXEL        = 0x00030115, // 196885
        /// <summary>
        /// TAG_SUB_ROWSPERSTRIP = 0x00030116 splits into value &gt;&gt; 16 = 3 and value &amp;
        /// 0xFFFF = 0x116 = 278, which is the value of TAG_ROWSPERSTRIP. The same split maps an
        /// entry of any prefixed group to its raw tag number.
        /// </summary>
        TAG_SUB_ROWSPERSTRIP           = 0x00030116, // 196886
        TAG_SUB_STRIPBYTECOUNTS        = 0x00030117, // 196887
        TAG_SUB_XRESOLUTION            = 0x0003011A, // 196890
        TAG_SUB_YRESOLUTION            = 0x0003011B, // 196891
        TAG_SUB_PLANARCONFIGURATION    = 0x0003011C, // 196892
        TAG_SUB_RESOLUTIONUNIT         = 0x00030128, // 196904
        TAG_SUB_SOFTWARE               = 0x00030131, // 196913
        TAG_SUB_DATETIME               = 0x00030132, // 196914
        TAG_SUB_WHITEPOINT             = 0x0003013E, // 196926
        TAG_SUB_PRIMARYCHROMATICITIES  = 0x0003013F, // 196927
        TAG_SUB_YCBCRCOEFFICIENTS      = 0x00030211, // 197137
        TAG_SUB_YCBCRPOSITIONING       = 0x00030213, // 197139
        /// <summary>
        /// The hand-edited tags keep their full 16-bit numbers under the prefix: 0x00038298 =
        /// 196608 + 33432 = 230040. The largest, TAG_SUB_PRINTIM, is 196608 + 50341 = 246949, still
        /// below 0x40000 = 262144 where the interoperability group begins.
        /// </summary>
        TAG_SUB_COPYRIGHT              = 0x00038298, // 230040
        TAG_SUB_PHOTOSHOPSETTINGS      = 0x00038649, // 230985
        TAG_SUB_EXIF_IFD_POINTER       = 0x00038769, // 231273
        TAG_SUB_ICC_PROFILE            = 0x00038773, // 231283
        TAG_SUB_PRINTIM                = 0x0003C4A5, // 246949

        /// <summary>
        /// EXIF entries add 0x20000 = 131072 to the EXIF tag number: TAG_EXPOSURETIME is 131072 +
        /// 0x829A (33434) = 164506. Because of the prefix, none of these values collides with a
        /// main-directory value even where the low halves are large.
        /// </summary>
        TAG_EXPOSURETIME               = 0x0002829A, // 164506
        TAG_FNUMBER                    = 0x0002829D, // 164509
        TAG_EXPOSUREPROGRAM            = 0x00028822, // 165922
        /// <summary>
        /// The name is spelled PHOTOGRAPICSENSITIVITY and must be used that way. Its low half
        /// 0x8827 = 34855 recurs as TAG_PROP_ISO under the Print IM prefix: 1048576 + 34855 =
        /// 1083431.
        /// </summary>
        TAG_PHOTOGRAPICSENSITIVITY     = 0x00028827, // 165927
        TAG_EXIFVERSION                = 0x00029000, // 167936
        TAG_DATETIMEORIGINAL           = 0x00029003, // 167939
        TAG_DATETIMEDIGITIZED          = 0x00029004, // 167940
        TAG_COMPONENTSCONFIGURATION    = 0x00029101, // 168193
        TAG_COMPRESSEDBITSPERPIXEL     = 0x00029102, // 168194
        /// <summary>
        /// TAG_SHUTTERSPEEDVALUE through TAG_FOCALLENGTH run from 0x9201 to 0x920A without a gap,
        /// so their values are 131072 plus 37377 up to 37386. For example, TAG_SHUTTERSPEEDVALUE =
        /// 168449.
        /// </summary>
        TAG_SHUTTERSPEEDVALUE          = 0x00029201, // 168449
        TAG_APERTUREVALUE              = 0x00029202, // 168450
        TAG_BRIGHTNESSVALUE            = 0x00029203, // 168451
        TAG_EXPOSUREBIASVALUE          = 0x00029204, // 168452
        TAG_MAXAPERTUREVALUE           = 0x00029205, // 168453
        TAG_SUBJECTDISTANCE            = 0x00029206, // 168454
        TAG_METERINGMODE               = 0x00029207, // 168455
        TAG_LIGHTSOURCE                = 0x00029208, // 168456
        TAG_FLASH                      = 0x00029209, // 168457
        TAG_FOCALLENGTH                = 0x0002920A, // 168458
        /// <summary>
        /// The EXIF MakerNote tag 0x927C sits in group 2 like the other EXIF entries. The MakerNote
        /// block below does not use 0x927C; it has prefix 8 over small item numbers, so 0x0002927C
        /// and 0x00080002 are unrelated values.
        /// </summary>
        TAG_MAKERNOTE                  = 0x0002927C, // 168572
        TAG_USERCOMMENT                = 0x00029286, // 168582
        TAG_FLASHPIXVERSION            = 0x0002A000, // 172032
        TAG_COLORSPACE                 = 0x0002A001, // 172033
        TAG_PIXELXDIMENSION            = 0x0002A002, // 172034
        TAG_PIXELYDIMENSION            = 0x0002A003, // 172035
        /// <summary>
        /// This pointer is an EXIF-group entry: 131072 + 0xA005 (40965) = 172037. The two
        /// interoperability entries carry prefix 4 instead, so they never share a value with this
        /// group.
        /// </summary>
        TAG_INTEROPERABILITY_IFD_POINTER  = 0x0002A005, // 172037
        TAG_SENSORMETHOD               = 0x0002A217, // 172567
        TAG_FILESOURCE                 = 0x0002A300, // 172800
        TAG_SCENETYPE                  = 0x0002A301, // 172801
        TAG_CUSTOMRENDERED             = 0x0002A401, // 173057
        TAG_EXPOSUREMODE               = 0x0002A402, // 173058
        TAG_WHITEBALANCE               = 0x0002A403, // 173059
        TAG_DIGITALZOOMRATIO           = 0x0002A404, // 173060
        TAG_FOCALLENGTHIN35MMFILM      = 0x0002A405, // 173061
        TAG_SCENECAPTURETYPE           = 0x0002A406, // 173062
        TAG_CONTRAST                   = 0x0002A408, // 173064
        TAG_SATURATION                 = 0x0002A409, // 173065
        TAG_SHARPNESS                  = 0x0002A40A, // 173066
        TAG_IMAGEUNIQUEID              = 0x0002A420, // 173088
        /// <summary>
        /// TAG_BODYSERIALNUMBER to TAG_LENSMODEL (0xA431 to 0xA434) are EXIF entries. TAG_LENSMODEL
        /// here is unrelated to TAG_PROP_LENSMODEL, whose low half 0x0027 is that of TAG_LENSID, so
        /// entries of different groups must be matched by number, not by name.
        /// </summary>
        TAG_BODYSERIALNUMBER           = 0x0002A431, // 173105
        TAG_LENSSPECIFICATION          = 0x0002A432, // 173106
        TAG_LENSMAKE                   = 0x0002A433, // 173107
        TAG_LENSMODEL                  = 0x0002A434, // 173108
        TAG_GAMMA                      = 0x0002A500, // 173312
        /// <summary>
        /// TAG_OFFSETSCHEMA has the largest low half in this group, 0xEA1D = 59933, giving 131072 +
        /// 59933 = 191005. That is still below the sub-IFD range, which starts at 196608.
        /// </summary>
        TAG_OFFSETSCHEMA               = 0x0002EA1D, // 191005
        /// <summary>
        /// Interoperability IFD tags use prefix 0x0004. 0x00040001 is 262144 + 1. Their low halves
        /// are tiny numbers such as 1 and 2. Without the prefix they would equal
        /// TAG_BRIREREL_WHITEBALANCE and TAG_BRIREREL_COLOR_MODE.
        /// </summary>
        TAG_INTEROPERABILITYINDEX      = 0x00040001, // 262145
        /// <summary>
        /// TAG_INTEROPVERSION = 262144 + 2 = 262146. Only these two entries use prefix 4, and value
        /// &gt;&gt; 16 == 4 identifies them.
        /// </summary>
        TAG_INTEROPVERSION             = 0x00040002, // 262146

        /*Thumbnail のタグ - 2007/09/07編集*/
        TAG_1TH_IMAGEWIDTH             = 0x00010100, // 65792
        /// <summary>
        /// Thumbnail entries add 0x10000 = 65536: TAG_1TH_IMAGEWIDTH = 65536 + 256 = 65792.
        /// TAG_1TH_IMAGELENGTH has the same low half 0x101 as TAG_IMAGEHEIGHT and
        /// TAG_SUB_IMAGEHEIGHT, so the different word in its name does not mean a different tag
        /// number.
        /// </summary>
        TAG_1TH_IMAGELENGTH            = 0x00010101, // 65793
        TAG_1TH_BITSPERSAMPLE          = 0x00010102, // 65794
        TAG_1TH_COMPRESSION            = 0x00010103, // 65795
        TAG_1TH_PHOTOMETRICINTERPRETATION  = 0x00010106, // 65798
        TAG_1TH_MAKE                   = 0x0001010F, // 65807
        TAG_1TH_MODEL                  = 0x00010110, // 65808
        TAG_1TH_STRIPOFFSETS           = 0x00010111, // 65809
        TAG_1TH_ORIENTATION            = 0x00010112, // 65810
        TAG_1TH_SAMPLESPERPIXEL        = 0x00010115, // 65813
        /// <summary>
        /// The thumbnail block repeats only part of the main tags. It has no entry with low half
        /// 0x116, so (EmTagID)0x00010116 is a value with no name, and ToString prints it as a
        /// number.
        /// </summary>
        TAG_1TH_STRIPBYTECOUNTS        = 0x00010117, // 65815
        TAG_1TH_XRESOLUTION            = 0x0001011A, // 65818
        TAG_1TH_YRESOLUTION            = 0x0001011B, // 65819
        TAG_1TH_PLANARCONFIGURATION    = 0x0001011C, // 65820
        TAG_1TH_RESOLUTIONUNIT         = 0x00010128, // 65832
        TAG_1TH_DATETIME               = 0x00010132, // 65842
        /// <summary>
        /// These two names lack 1TH_, but both values carry prefix 1: 65536 + 0x201 (513) = 66049
        /// and 65536 + 514 = 66050. Nothing in groups 0 or 3 has the low half 0x201 or 0x202.
        /// </summary>
        TAG_JPEGINTERCHANGEFORMAT      = 0x00010201, // 66049
        TAG_JPEGINTERCHANGEFORMATLENGTH  = 0x00010202, // 66050
        /// <summary>
        /// TAG_1TH_YCBCRPOSITIONING = 65536 + 531 = 66067, the same low half as
        /// TAG_YCBCRPOSITIONING. It is the only YCbCr entry of this block, as TAG_YCBCRCOEFFICIENTS
        /// has no thumbnail twin.
        /// </summary>
        TAG_1TH_YCBCRPOSITIONING       = 0x00010213, // 66067

        /* MakerNote のタグ */
        TAG_CAMERASERIALNUMBER         = 0x00080002, // 524290
        /// <summary>
        /// MakerNote entries add 0x80000 = 524288 to a small item number: TAG_CAMERASERIALNUMBER =
        /// 524288 + 2 = 524290. These item numbers are not TIFF tag numbers. Without the prefix
        /// they would coincide with the BRIREREL settings; for example, 2 is
        /// TAG_BRIREREL_COLOR_MODE.
        /// </summary>
        TAG_DRIVEMODE                  = 0x00080003, // 524291
        TAG_PICTUREQUALITYMODE         = 0x00080004, // 524292
        TAG_AUTOFOCUSMODE              = 0x00080005, // 524293
        TAG_FOCUSMODE                  = 0x00080006, // 524294
        TAG_WHITEBALANCEMODE           = 0x00080007, // 524295
        /// <summary>
        /// TAG_CAMERAEXPOSUREMODE (0x08), TAG_MAKE_CONTRAST (0x0D), TAG_MAKE_SATURATION (0x10) and
        /// TAG_MAKE_SHARPNESS (0x11) have names close to EXIF entries such as TAG_EXPOSUREMODE and
        /// TAG_CONTRAST. They are still different values in a different group.
        /// </summary>
        TAG_CAMERAEXPOSUREMODE         = 0x00080008, // 524296
        TAG_AEMODE                     = 0x00080009, // 524297
        TAG_LENSFRANGE                 = 0x0008000A, // 524298
        TAG_MAKERCOLORSPACE            = 0x0008000B, // 524299
        TAG_EXPOSUREADJUSTMENT         = 0x0008000C, // 524300
        TAG_MAKE_CONTRAST              = 0x0008000D, // 524301
        TAG_SHADOW                     = 0x0008000E, // 524302
        TAG_HIGHLIGHT                  = 0x0008000F, // 524303
        TAG_MAKE_SATURATION            = 0x00080010, // 524304
        TAG_MAKE_SHARPNESS             = 0x00080011, // 524305
        TAG_FILLLIGHT                  = 0x00080012, // 524306
        TAG_COLORADJUSTMENT            = 0x00080014, // 524308
        TAG_PPSETTINGMODE              = 0x00080015, // 524309
        TAG_JPEGQUALITY                = 0x00080016, // 524310
        TAG_DIGITALFIRMWAREVERSION     = 0x00080017, // 524311
        TAG_PHOTOPROVERSION            = 0x00080018, // 524312
        TAG_AUTOBRACKETINGMODE         = 0x00080019, // 524313
        TAG_NOISEREDUCTIONCHROMA       = 0x0008001A, // 524314
        TAG_NOISEREDUCTIONLUMA         = 0x0008001B, // 524315
        /// <summary>
        /// TAG_PREVIEWOFFSET to TAG_PREVIEWVERSION run from 0x1C to 0x1F, that is 524316 to 524319.
        /// In this block the trailing decimal is always 524288 plus the low half, which is a quick
        /// check when adding entries.
        /// </summary>
        TAG_PREVIEWOFFSET              = 0x0008001C, // 524316
        TAG_PREVIEWSIZE                = 0x0008001D, // 524317
        TAG_PREVIEWRESOLUTION          = 0x0008001E, // 524318
        TAG_PREVIEWVERSION             = 0x0008001F, // 524319
        TAG_FLASHMODE                  = 0x00080020, // 524320
        TAG_AFLINENUMBER               = 0x00080021, // 524321
        TAG_AFAREAAUTO                 = 0x00080022, // 524322
        TAG_AFAREAPOINT                = 0x00080023, // 524323
        TAG_SCENEMODE                  = 0x00080024, // 524324
        TAG_RETOUCHMODE                = 0x00080025, // 524325
        TAG_FILEMODE                   = 0x00080026, // 524326
        TAG_LENSID                     = 0x00080027, // 524327
        TAG_LENSHARDWAREVERSION        = 0x00080028, // 524328
        TAG_CONVERTERMOUNTING          = 0x00080029, // 524329
        TAG_LENSFOCALLENGTH            = 0x0008002A, // 524330
        TAG_LENSAPERTUREVALUE          = 0x0008002B, // 524331
        TAG_EFFECTIVEMAXAPERTURE       = 0x0008002C, // 524332
        TAG_ZOOMENCPOSITION            = 0x0008002D, // 524333
        TAG_SCALEENCPOSITION           = 0x0008002E, // 524334
        TAG_MARKBITS                   = 0x0008002F, // 524335
        TAG_CALIBRATIONINFO            = 0x00080030, // 524336
        TAG_CONTENTVERSIONNUMBER       = 0x00080031, // 524337
        TAG_AWBXYVALUE                 = 0x00080032, // 524338
        TAG_WHITEBALANCEGAIN           = 0x00080033, // 524339
        TAG_CCMATRIX                   = 0x00080034, // 524340
        TAG_XWEIGHTTABLEID             = 0x00080035, // 524341
        TAG_AWBINDIVIDUALADJ           = 0x00080036, // 524342
        TAG_AWBSITUATIONJUDGE          = 0x00080037, // 524343
        TAG_CAMERAADJUST1              = 0x00080038, // 524344
        TAG_CAMERAADJUST2              = 0x00080039, // 524345
        TAG_CAMERAADJUST3              = 0x0008003A, // 524346
        TAG_LENSCHARCORRECTION         = 0x0008003B, // 524347
        TAG_SHADINGOFWB                = 0x0008003C, // 524348
        TAG_COLORMODE                  = 0x0008003D, // 524349
        TAG_HANDSHAKECORRECTION        = 0x0008003E, // 524350
        TAG_BESTFOCUSPOSITIONVAL       = 0x0008003F, // 524351
        TAG_INFRAREDFOCUSPOSITIONVAL   = 0x00080040, // 524352
        TAG_USERAFADJUSTMENTVAL        = 0x00080041, // 524353
        TAG_DEFOCUSVALUE               = 0x00080042, // 524354
        TAG_AESENSORVALUEAMBIENT       = 0x00080043, // 524355
        TAG_AEJUDGEMENTRESULT          = 0x00080044, // 524356
        TAG_AESENSORVALUEPREFLASH      = 0x00080045, // 524357
        TAG_FLASHEXPVALUE              = 0x00080046, // 524358
        TAG_EXPESTIMATE                = 0x00080047, // 524359
        TAG_LENSARANGE                 = 0x00080048, // 524360
        TAG_APERTUREDESC               = 0x00080049, // 524361
        TAG_SHUTTERDESC                = 0x0008004A, // 524362
        TAG_INTEGRATIONTIME            = 0x0008004B, // 524363
        TAG_NUMOFBURST                 = 0x0008004C, // 524364
        TAG_EXPNET                     = 0x0008004D, // 524365
        TAG_PARAMDISTORTION            = 0x0008004E, // 524366
        TAG_PARAMSHADING               = 0x0008004F, // 524367
        TAG_PARAMCHROMAABERRATIONRCH   = 0x00080050, // 524368
        TAG_PARAMCHROMAABERRATIONBCH   = 0x00080051, // 524369
        TAG_CAMNAME                    = 0x00080052, // 524370
        TAG_IMAGERBOARDID              = 0x00080053, // 524371
        TAG_SENSORID                   = 0x00080054, // 524372
        TAG_IMAGERTEMP                 = 0x00080055, // 524373
        TAG_FLASHEXPCOMP               = 0x00080056, // 524374
        TAG_CAMERAFIRMWAREVERSION      = 0x00080057, // 524375
        TAG_WHITEBALANCEDESC           = 0x00080058, // 524376
        TAG_COLORMODEDESC              = 0x00080059, // 524377
        TAG_CONTRASTDESC               = 0x0008005A, // 524378
        TAG_SHARPNESSDESC              = 0x0008005B, // 524379
        TAG_SATURATIONDESC             = 0x0008005C, // 524380
        TAG_CAMERAADJUST4              = 0x0008005D, // 524381
        TAG_CAMERAADJUST5              = 0x0008005E, // 524382
        TAG_CAMERAADJUST6              = 0x0008005F, // 524383
        TAG_AWBXYVALUE_QV              = 0x00080060, // 524384
        TAG_WHITEBALANCEGAIN_QV        = 0x00080061, // 524385
        TAG_CCMATRIX_QV                = 0x00080062, // 524386
        TAG_BRACKETAMOUNT              = 0x00080063, // 524387
        TAG_AFICON                     = 0x00080064, // 524388
        TAG_AESCNRATIO                 = 0x00080065, // 524389
        TAG_FACEDETECTRECT             = 0x00080066, // 524390
        TAG_AEFOCUSPOSITION            = 0x00080067, // 524391
        TAG_AEAPEXDRAFT                = 0x00080068, // 524392
        TAG_AEAPEXSTILL                = 0x00080069, // 524393
        TAG_ISOSTEP_AUTORANGE          = 0x0008006A, // 524394
        TAG_CWBXYVALUE                 = 0x0008006B, // 524395
        TAG_CHIEFRAYANGLE              = 0x0008006C, // 524396
        TAG_AESENSORVALUEAMBIENT_X3F   = 0x0008006D, // 524397
        /// <summary>
        /// TAG_CAMERAADJUST7 to TAG_CAMERAADJUST10 (0x6E to 0x71) continue a series whose earlier
        /// members sit at 0x38 to 0x3A and 0x5D to 0x5F. The number in the name therefore does not
        /// give the low half.
        /// </summary>
        TAG_CAMERAADJUST7              = 0x0008006E, // 524398
        TAG_CAMERAADJUST8              = 0x0008006F, // 524399
        TAG_CAMERAADJUST9              = 0x00080070, // 524400
        TAG_CAMERAADJUST10             = 0x00080071, // 524401
        TAG_ASPECTRATIO                = 0x00080072, // 524402
        /// <summary>
        /// After 0x72 the numbers jump to 0x7B, 0x7C and 0x8D, then a second series begins at
        /// 0x1001: 524288 + 4097 = 528385. All of these low halves stay below 0x10000, so value
        /// &gt;&gt; 16 is still 8.
        /// </summary>
        TAG_HIGHLIGHTPIXCELSWITCH      = 0x0008007B, // 524411
        TAG_BWTORNING                  = 0x0008007C, // 524412
        TAG_BRACKETRANGE               = 0x0008008D, // 524429
        TAG_HIGHLIGHTBLENDLEVEL        = 0x00081001, // 528385
        TAG_NOISEREDUCTIONBANDING      = 0x00081002, // 528386
        TAG_BWCOLORMIXING              = 0x00081003, // 528387
        TAG_COLORABERRATIONSWITCH      = 0x00081004, // 528388
        TAG_COLORABERRATIONPROFILE     = 0x00081005, // 528389
        TAG_COLORABERRATIONMANUALRED   = 0x00081006, // 528390
        TAG_COLORABERRATIONMANUALBLUE  = 0x00081007, // 528391
        TAG_DEFRINGECOLLECTIONSWITCH   = 0x00081008, // 528392
        TAG_DEFRINGEGREENHUE           = 0x00081009, // 528393
        TAG_DEFRINGEGREENRANGE         = 0x0008100A, // 528394
        TAG_DEFRINGEGREENAMOUNT        = 0x0008100B, // 528395
        TAG_DEFRINGEMAGENTAHUE         = 0x0008100C, // 528396
        TAG_DEFRINGEMAGENTARANGE       = 0x0008100D, // 528397
        TAG_DEFRINGEMAGENTAAMOUNT      = 0x0008100E, // 528398
        TAG_BWFILMGRAINSWITCH          = 0x0008100F, // 528399
        TAG_BWFILMGRAINSIZE            = 0x00081010, // 528400
        TAG_BWFILMGRAINROUGHNESS       = 0x00081011, // 528401
        TAG_BWVIGNETTINGSWITCH         = 0x00081012, // 528402
        TAG_BWVIGNETTINGPOSITION       = 0x00081013, // 528403
        TAG_BWVIGNETTINGADJUST         = 0x00081014, // 528404
        TAG_NOISEREDUCTIONRESIDUAL     = 0x00081015, // 528405
        /// <summary>
        /// TAG_GHOSTCOLORREMOV = 524288 + 0x1016 (4118) = 528406 ends the MakerNote block. Its low
        /// half is far from the 0xFFFF limit, above which it would reach prefix 9.
        /// </summary>
        TAG_GHOSTCOLORREMOV            = 0x00081016, // 528406

        /* Print IM のタグ */
        TAG_PROP_CAMMANUF              = 0x0010010F, // 1048847
        /// <summary>
        /// Print IM entries add 0x100000 = 1048576 to a low half that, in every entry here, equals
        /// that of a main, EXIF or MakerNote entry. TAG_PROP_CAMMODEL = 1048576 + 272 = 1048848
        /// matches TAG_MODEL, TAG_PROP_SHUTTER reuses 0x829A from TAG_EXPOSURETIME, and
        /// TAG_PROP_CAMSERIAL reuses 0x0002 from TAG_CAMERASERIALNUMBER. So value &amp; 0xFFFF
        /// alone cannot tell which of those groups the number matches.
        /// </summary>
        TAG_PROP_CAMMODEL              = 0x00100110, // 1048848
        TAG_PROP_ROTATION              = 0x00100112, // 1048850
        TAG_PROP_SHUTTER               = 0x0010829A, // 1082010
        /// <summary>
        /// TAG_PROP_AP_DESC is declared among the EXIF-based entries, but its low half 0x49 is that
        /// of the MakerNote entry TAG_APERTUREDESC: 1048576 + 73 = 1048649.
        /// </summary>
        TAG_PROP_AP_DESC               = 0x00100049, // 1048649
        TAG_PROP_ISO                   = 0x00108827, // 1083431
        TAG_PROP_TIME                  = 0x00109003, // 1085443
        TAG_PROP_EXPCOMP               = 0x00109204, // 1085956
        TAG_PROP_FLASH                 = 0x00109209, // 1085961
        TAG_PROP_FLENGTH               = 0x0010920A, // 1085962
        TAG_PROP_CAMSERIAL             = 0x00100002, // 1048578
        TAG_PROP_DRIVE                 = 0x00100003, // 1048579
        TAG_PROP_RESOLUTION            = 0x00100004, // 1048580
        TAG_PROP_AFMODE                = 0x00100005, // 1048581
        TAG_PROP_FOCUS                 = 0x00100006, // 1048582
        TAG_PROP_PMODE                 = 0x00100008, // 1048584
        TAG_PROP_AEMODE                = 0x00100009, // 1048585
        TAG_PROP_LENSFRANGE            = 0x0010000A, // 1048586
        TAG_PROP_COLORSPACE            = 0x0010000B, // 1048587
        /// <summary>
        /// Three names here differ from the entries they share a number with. TAG_PROP_FIRMVERS
        /// takes 0x17 from TAG_DIGITALFIRMWAREVERSION, and TAG_PROP_LENSMODEL takes 0x27 from
        /// TAG_LENSID rather than 0xA434 from the EXIF TAG_LENSMODEL. TAG_PROP_TELECONV takes 0x29
        /// from TAG_CONVERTERMOUNTING. A mapping between groups has to follow the numbers.
        /// </summary>
        TAG_PROP_FIRMVERS              = 0x00100017, // 1048599
        TAG_PROP_BRACKET               = 0x00100019, // 1048601
        TAG_PROP_LENSMODEL             = 0x00100027, // 1048615
        TAG_PROP_TELECONV              = 0x00100029, // 1048617
        TAG_PROP_BRACKETAMOUNT         = 0x00100063, // 1048675
        TAG_PROP_BRACKETRANGE          = 0x0010008D, // 1048717
        /// <summary>
        /// TAG_PROP_DARKTEMP (0x38) shares its low half with TAG_CAMERAADJUST1, and
        /// TAG_PROP_FLASHPOWER (0x46) shares its low half with TAG_FLASHEXPVALUE. Their values are
        /// 1048576 + 56 = 1048632 and 1048576 + 70 = 1048646.
        /// </summary>
        TAG_PROP_DARKTEMP              = 0x00100038, // 1048632
        TAG_PROP_FLASHPOWER            = 0x00100046, // 1048646
        TAG_PROP_LENSARANGE            = 0x00100048, // 1048648
        TAG_PROP_APERTURE              = 0x0010829D, // 1082013
        TAG_PROP_SH_DESC               = 0x0010004A, // 1048650
        TAG_PROP_EXPTIME               = 0x0010004B, // 1048651
        TAG_PROP_BURST                 = 0x0010004C, // 1048652
        TAG_PROP_EXPNET                = 0x0010004D, // 1048653
        TAG_PROP_CAMNAME               = 0x00100052, // 1048658
        TAG_PROP_IMAGEBOARDID          = 0x00100053, // 1048659
        TAG_PROP_SENSORID              = 0x00100054, // 1048660
        TAG_PROP_IMAGERTEMP            = 0x00100055, // 1048661
        TAG_PROP_WB_DESC               = 0x00100058, // 1048664
        TAG_PROP_CM_DESC               = 0x00100059, // 1048665
        TAG_PROP_CONT_DESC             = 0x0010005A, // 1048666
        TAG_PROP_SHARP_DESC            = 0x0010005B, // 1048667
        TAG_PROP_SATU_DESC             = 0x0010005C, // 1048668
        /// <summary>
        /// TAG_PROP_FPGAVERS reuses 0xA001, the low half of the EXIF TAG_COLORSPACE, while
        /// TAG_PROP_COLORSPACE uses 0x0B from the MakerNote TAG_MAKERCOLORSPACE. TAG_PROP_FLEQ35MM
        /// and TAG_PROP_FLASHTTLMODE reuse 0xA405 and 0xA406, the low halves of
        /// TAG_FOCALLENGTHIN35MMFILM and TAG_SCENECAPTURETYPE.
        /// </summary>
        TAG_PROP_FPGAVERS              = 0x0010A001, // 1089537
        TAG_PROP_FLEQ35MM              = 0x0010A405, // 1090565
        TAG_PROP_FLASHTTLMODE          = 0x0010A406, // 1090566
        /// <summary>
        /// TAG_PROP_FLASHEXPCOMP is declared last but has 0x56, the low half of TAG_FLASHEXPCOMP.
        /// Together with TAG_PROP_EXPCOMP at 0x9204, the low half of TAG_EXPOSUREBIASVALUE, this
        /// block holds two compensation entries whose numbers come from two different groups.
        /// </summary>
        TAG_PROP_FLASHEXPCOMP          = 0x00100056, // 1048662

        /* X3F Header情報のタグ */
        TAG_HEAD_MARK_BITS             = 0x01000001, // 16777217
        /// <summary>
        /// The X3F header uses two prefixes, 0x0100 (16777216) and 0x0200 (33554432), and each
        /// restarts its numbering at 1. TAG_HEAD_MARK_BITS = 16777217 and TAG_HEAD_EXPOSURE_ADJUST
        /// = 33554433 both have low half 1, so a high-half test has to accept both 0x0100 and
        /// 0x0200 to cover this block.
        /// </summary>
        TAG_HEAD_ROTATION              = 0x01000002, // 16777218
        TAG_HEAD_WHITEBALANCE          = 0x01000003, // 16777219
        TAG_HEAD_COLOR_MODE            = 0x01000004, // 16777220
        TAG_HEAD_UNIQUE_ID             = 0x01000005, // 16777221
        TAG_HEAD_SORT_DATA             = 0x01000006, // 16777222
        /// <summary>
        /// These adjustment numbers do not match the BRIREREL settings. Exposure is 1 here but
        /// TAG_BRIREREL_EXPOSURE_ADJUST is 3, and colour adjust red is 7 here but 11 there, so
        /// converting between the two blocks cannot just swap the prefix.
        /// </summary>
        TAG_HEAD_EXPOSURE_ADJUST       = 0x02000001, // 33554433
        TAG_HEAD_CONTRAST_ADJUST       = 0x02000002, // 33554434
        TAG_HEAD_SHADOW_ADJUST         = 0x02000003, // 33554435
        TAG_HEAD_HIGHLIGHT_ADJUST      = 0x02000004, // 33554436
        TAG_HEAD_SATURATION_ADJUST     = 0x02000005, // 33554437
        TAG_HEAD_SHARPNESS_ADJUST      = 0x02000006, // 33554438
        TAG_HEAD_COLOR_ADJUST_RED      = 0x02000007, // 33554439
        TAG_HEAD_COLOR_ADJUST_GREEN    = 0x02000008, // 33554440
        TAG_HEAD_COLOR_ADJUST_BLUE     = 0x02000009, // 33554441
        TAG_HEAD_X3_FILL_LIGHT_ADJUST  = 0x0200000A, // 33554442
        TAG_HEAD_CHROMA_NOISE_REDUC_LVL  = 0x0200000C, // 33554444
        TAG_HEAD_LUMA_NOISE_REDUCTION_LVL  = 0x0200000D, // 33554445
        TAG_HEAD_HIGHLIGHT_BLEND_LVL   = 0x0200000F, // 33554447
        TAG_HEAD_COLOR_ABER_CORREC_LVL  = 0x02000010, // 33554448 旧
        TAG_HEAD_COLOR_ABER_CORREC_ONOFF_SW  = 0x02000011, // 33554449
        TAG_HEAD_COLOR_ABER_CORREC_RED  = 0x02000012, // 33554450
        TAG_HEAD_COLOR_ABER_CORREC_BLUE  = 0x02000013, // 33554451
        TAG_HEAD_COLOR_ABER_CORREC_LENS_SW  = 0x02000014, // 33554452
        /// <summary>
        /// TAG_HEAD_DEFRINGE_GREEN and TAG_HEAD_DEFRINGE_MAGENTA are one entry each. The version 4
        /// header and the BRIREREL settings split each colour into hue, range and fuzziness, as six
        /// entries at 0x31 to 0x36 and at 37 to 42.
        /// </summary>
        TAG_HEAD_DEFRINGE_GREEN        = 0x02000015, // 33554453
        TAG_HEAD_DEFRINGE_MAGENTA      = 0x02000016, // 33554454
        TAG_HEAD_BANDING_NOISE_REDUC_LVL  = 0x02000017, // 33554455
        TAG_HEAD_BW_COLOR_MIXING_RED   = 0x02000018, // 33554456
        TAG_HEAD_BW_COLOR_MIXING_GREEN  = 0x02000019, // 33554457
        TAG_HEAD_BW_COLOR_MIXING_BLUE  = 0x0200001A, // 33554458
        TAG_HEAD_BW_FILM_GRAIN_SIZE    = 0x0200001B, // 33554459
        TAG_HEAD_BW_FILM_GRAIN_ROUGHNESS  = 0x0200001C, // 33554460
        TAG_HEAD_BW_FILM_GRAIN_ONOFF_SW  = 0x0200001D, // 33554461
        TAG_HEAD_BW_EXPOSURE_ADJUST    = 0x0200001E, // 33554462
        TAG_HEAD_BW_CONTRAST_ADJUST    = 0x0200001F, // 33554463
        TAG_HEAD_BW_SHADOW_ADJUST      = 0x02000020, // 33554464
        TAG_HEAD_BW_HIGHLIGHT_ADJUST   = 0x02000021, // 33554465
        TAG_HEAD_BW_SHARPNESS_ADJUST   = 0x02000022, // 33554466
        TAG_HEAD_BW_X3_FILL_LIGHT_ADJUST  = 0x02000023, // 33554467
        TAG_HEAD_BW_LUMA_NOISE_REDUC_LVL  = 0x02000024, // 33554468
        TAG_HEAD_BW_BANDING_NOISE_REDUC_LVL  = 0x02000025, // 33554469
        TAG_HEAD_BW_TONING_COLORS_RED  = 0x02000026, // 33554470
        TAG_HEAD_BW_TONING_COLORS_GREEN  = 0x02000027, // 33554471
        TAG_HEAD_BW_TONING_COLORS_BLUE  = 0x02000028, // 33554472
        TAG_HEAD_BW_VIGNETTING_ADJUST  = 0x02000029, // 33554473
        TAG_HEAD_BW_VIGNETTING_POSITION  = 0x0200002A, // 33554474
        TAG_HEAD_BW_VIGNETTING_SW      = 0x0200002B, // 33554475
        TAG_HEAD_RESIDUAL_NOISE_REDUC_LVL  = 0x0200002C, // 33554476
        /// <summary>
        /// The 4-point shift item has a different low half in each of its three groups: 0x2D here,
        /// 0x41 in the version 4 header and 62 (0x3E) among the BRIREREL settings.
        /// </summary>
        TAG_HEAD_SFD_4POINTS_XY_SHIFT  = 0x0200002D, // 33554477

        /* X3F Version 4 Header 情報のタグ */
        TAG_V4HEAD_WHITEBALANCE        = 0x08000001, // 134217729
        /// <summary>
        /// Version 4 header entries add 0x08000000 = 134217728: TAG_V4HEAD_WHITEBALANCE =
        /// 134217729. For low halves 1 to 30 (0x1E), the items line up with the BRIREREL settings,
        /// so TAG_V4HEAD_BW_TONING_COLORS_BLUE &amp; 0xFFFF = 30 =
        /// TAG_BRIREREL_BW_TONING_COLORS_BLUE. From 0x1F on, the two orders part.
        /// </summary>
        TAG_V4HEAD_COLOR_MODE          = 0x08000002, // 134217730
        TAG_V4HEAD_EXPOSURE_ADJUST     = 0x08000003, // 134217731
        TAG_V4HEAD_CONTRAST_ADJUST     = 0x08000004, // 134217732
        TAG_V4HEAD_SHADOW_ADJUST       = 0x08000005, // 134217733
        TAG_V4HEAD_HIGHLIGHT_ADJUST    = 0x08000006, // 134217734
        TAG_V4HEAD_SATURATION_ADJUST   = 0x08000007, // 134217735
        TAG_V4HEAD_SHARPNESS_ADJUST    = 0x08000008, // 134217736
        TAG_V4HEAD_X3_FILL_LIGHT_ADJUST  = 0x08000009, // 134217737
        TAG_V4HEAD_HIGHLIGHT_BLEND_LVL   = 0x0800000A, // 134217738
        TAG_V4HEAD_COLOR_ADJUST_RED    = 0x0800000B, // 134217739
        TAG_V4HEAD_COLOR_ADJUST_GREEN  = 0x0800000C, // 134217740
        TAG_V4HEAD_COLOR_ADJUST_BLUE   = 0x0800000D, // 134217741
        TAG_V4HEAD_CHROMA_NOISE_REDUC_LVL  = 0x0800000E, // 134217742
        TAG_V4HEAD_LUMA_NOISE_REDUCTION_LVL = 0x0800000F, // 134217743
        TAG_V4HEAD_BANDING_NOISE_REDUC_LVL  = 0x08000010, // 134217744
        TAG_V4HEAD_BW_EXPOSURE_ADJUST  = 0x08000011, // 134217745
        TAG_V4HEAD_BW_CONTRAST_ADJUST  = 0x08000012, // 134217746
        TAG_V4HEAD_BW_SHADOW_ADJUST    = 0x08000013, // 134217747
        TAG_V4HEAD_BW_HIGHLIGHT_ADJUST  = 0x08000014, // 134217748
        TAG_V4HEAD_BW_SHARPNESS_ADJUST  = 0x08000015, // 134217749
        TAG_V4HEAD_BW_X3_FILL_LIGHT_ADJUST  = 0x08000016, // 134217750
        TAG_V4HEAD_BW_LUMA_NOISE_REDUC_LVL  = 0x08000017, // 134217751
        TAG_V4HEAD_BW_BANDING_NOISE_REDUC_LVL  = 0x08000018, // 134217752
        TAG_V4HEAD_BW_COLOR_MIXING_RED  = 0x08000019, // 134217753
        TAG_V4HEAD_BW_COLOR_MIXING_GREEN  = 0x0800001A, // 134217754
        TAG_V4HEAD_BW_COLOR_MIXING_BLUE  = 0x0800001B, // 134217755
        TAG_V4HEAD_BW_TONING_COLORS_RED  = 0x0800001C, // 134217756
        TAG_V4HEAD_BW_TONING_COLORS_GREEN  = 0x0800001D, // 134217757
        TAG_V4HEAD_BW_TONING_COLORS_BLUE  = 0x0800001E, // 134217758
        /// <summary>
        /// START_POSITION_X to END_POSITION_Y (0x1F to 0x22) are where the version 4 numbering
        /// leaves the BRIREREL one. Low half 0x1F is TAG_BRIREREL_CROP_AREA, and 0x20 is
        /// TAG_BRIREREL_COLOR_ABER_CORREC_ONOFF_SW rather than a coordinate.
        /// </summary>
        TAG_V4HEAD_START_POSITION_X    = 0x0800001F, // 134217759
        TAG_V4HEAD_START_POSITION_Y    = 0x08000020, // 134217760
        TAG_V4HEAD_END_POSITION_X      = 0x08000021, // 134217761
        TAG_V4HEAD_END_POSITION_Y      = 0x08000022, // 134217762
        /// <summary>
        /// Declaration order is not value order here: 0x28, 0x2A and 0x2C to 0x3C are declared
        /// before 0x23 to 0x27. Enum.GetValues returns the values sorted by their unsigned size, so
        /// iterating it yields 0x22, 0x23 and so on up to 0x28, not the order written here.
        /// </summary>
        TAG_V4HEAD_HPC_SW              = 0x08000028, // 134217768
        TAG_V4HEAD_BW_HPC_SW           = 0x0800002A, // 134217770
        TAG_V4HEAD_COLOR_ABER_CORREC_ONOFF_SW  = 0x0800002C, // 134217772
        TAG_V4HEAD_COLOR_ABER_CORREC_LENS_SW  = 0x0800002D, // 134217773
        TAG_V4HEAD_COLOR_ABER_CORREC_RED  = 0x0800002E, // 134217774
        TAG_V4HEAD_COLOR_ABER_CORREC_BLUE  = 0x0800002F, // 134217775
        TAG_V4HEAD_DEFRINGE_CORREC_SW  = 0x08000030, // 134217776
        TAG_V4HEAD_DEFRINGE_GREEN_HUE  = 0x08000031, // 134217777
        TAG_V4HEAD_DEFRINGE_GREEN_HUE_RANGE  = 0x08000032, // 134217778
        TAG_V4HEAD_DEFRINGE_GREEN_FUZZINESS  = 0x08000033, // 134217779
        TAG_V4HEAD_DEFRINGE_MAGENT_HUE  = 0x08000034, // 134217780
        TAG_V4HEAD_DEFRINGE_MAGENT_HUE_RANGE  = 0x08000035, // 134217781
        TAG_V4HEAD_DEFRINGE_MAGENT_FUZZINESS  = 0x08000036, // 134217782
        TAG_V4HEAD_BW_FILM_GRAIN_ONOFF_SW  = 0x08000037, // 134217783
        TAG_V4HEAD_BW_FILM_GRAIN_SIZE  = 0x08000038, // 134217784
        TAG_V4HEAD_BW_FILM_GRAIN_ROUGHNESS  = 0x08000039, // 134217785
        TAG_V4HEAD_BW_VIGNETTING_SW    = 0x0800003A, // 134217786
        TAG_V4HEAD_BW_VIGNETTING_ADJUST  = 0x0800003B, // 134217787
        TAG_V4HEAD_BW_VIGNETTING_POSITION  = 0x0800003C, // 134217788
        /// <summary>
        /// This entry takes 0x23 = 134217763, and the next four take 0x24 to 0x27, filling the
        /// values between TAG_V4HEAD_END_POSITION_Y (0x22) and TAG_V4HEAD_HPC_SW (0x28). A new
        /// entry in this block has to be checked against every value in it, not only the last one
        /// declared.
        /// </summary>
        TAG_V4HEAD_COLOR_SHADING_BLEND_RATIO  = 0x08000023, // 134217763
        /// <summary>
        /// TEMPARTURE is spelled this way in the name. The same spelling appears in
        /// TAG_BRIREREL_COLOR_TEMPARTURE.
        /// </summary>
        TAG_V4HEAD_COLOR_TEMPARTURE    = 0x08000024, // 134217764
        /// <summary>
        /// The tone curve entries are split: switch, shadow and highlight sit at 0x25 to 0x27, and
        /// mode and in/out value sit at 0x3D and 0x3E. The BRIREREL settings keep all five together
        /// at 51 to 55.
        /// </summary>
        TAG_V4HEAD_TONE_CURVE_COLLECT_SW  = 0x08000025, // 134217765
        TAG_V4HEAD_TONE_CURVE_COLLECT_SHADOW  = 0x08000026, // 134217766
        TAG_V4HEAD_TONE_CURVE_COLLECT_HILIGHT  = 0x08000027, // 134217767
        TAG_V4HEAD_TONE_CURVE_COMP_MODE  = 0x0800003D, // 134217789
        TAG_V4HEAD_TONE_CURVE_COMP_INOUT_VALUE  = 0x0800003E, // 134217790
        TAG_V4HEAD_RESIDUAL_NOISE_REDUC_LVL_COLOR  = 0x0800003F, // 134217791
        TAG_V4HEAD_RESIDUAL_NOISE_REDUC_LVL_MONO  = 0x08000040, // 134217792
        /// <summary>
        /// 0x41 and 0x42 are the highest version 4 values, and their BRIREREL twins are 62 and 63.
        /// The offset between the blocks is therefore 3 at the end, though it is 0 up to 0x1E.
        /// </summary>
        TAG_V4HEAD_SFD_4POINTS_XY_SHIFT  = 0x08000041, // 134217793
        /// <summary>
        /// CRRECTION is spelled this way in the name. The BRIREREL entry uses the same spelling.
        /// </summary>
        TAG_V4HEAD_GHOST_CRRECTION_COLOR  = 0x08000042, // 134217794

        /* SPPの各種設定 */
        TAG_BRIREREL_WHITEBALANCE           = 0x00000001, // 1
        /// <summary>
        /// The BRIREREL settings have no prefix at all, so their values run from 1 to 63. This only
        /// works because every TIFF tag in the main block is 256 or more, and 0 is kept for NON.
        /// Adding an BRIREREL setting at 256 or above would clash with a main IFD tag.
        /// </summary>
        TAG_BRIREREL_COLOR_MODE             = 0x00000002, // 2
        /// <summary>
        /// A bare small number cast to EmTagID lands in this block: (EmTagID)3 is
        /// TAG_BRIREREL_EXPOSURE_ADJUST. Masking gives the same result, since TAG_DRIVEMODE
        /// 0x00080003 &amp; 0xFFFF = 3, so a low half stripped of its prefix and cast back names a
        /// BRIREREL setting instead of the original entry.
        /// </summary>
        TAG_BRIREREL_EXPOSURE_ADJUST        = 0x00000003, // 3
        TAG_BRIREREL_CONTRAST_ADJUST        = 0x00000004, // 4
        TAG_BRIREREL_SHADOW_ADJUST          = 0x00000005, // 5
        TAG_BRIREREL_HIGHLIGHT_ADJUST       = 0x00000006, // 6
        TAG_BRIREREL_SATURATION_ADJUST      = 0x00000007, // 7
        TAG_BRIREREL_SHARPNESS_ADJUST       = 0x00000008, // 8
        TAG_BRIREREL_X3_FILL_LIGHT_ADJUST   = 0x00000009, // 9
        TAG_BRIREREL_HIGHLIGHT_BLEND_LVL    = 0x0000000A, // 10
        TAG_BRIREREL_COLOR_ADJUST_RED       = 0x0000000B, // 11
        TAG_BRIREREL_COLOR_ADJUST_GREEN     = 0x0000000C, // 12
        TAG_BRIREREL_COLOR_ADJUST_BLUE      = 0x0000000D, // 13
        TAG_BRIREREL_CHROMA_NOISE_REDUC_LVL  = 0x0000000E, // 14
        TAG_BRIREREL_LUMA_NOISE_REDUCTION_LVL  = 0x0000000F, // 15
        TAG_BRIREREL_BANDING_NOISE_REDUC_LVL  = 0x00000010, // 16
        TAG_BRIREREL_BW_EXPOSURE_ADJUST     = 0x00000011, // 17
        TAG_BRIREREL_BW_CONTRAST_ADJUST     = 0x00000012, // 18
        TAG_BRIREREL_BW_SHADOW_ADJUST       = 0x00000013, // 19
        TAG_BRIREREL_BW_HIGHLIGHT_ADJUST    = 0x00000014, // 20
        TAG_BRIREREL_BW_SHARPNESS_ADJUST    = 0x00000015, // 21
        TAG_BRIREREL_BW_X3_FILL_LIGHT_ADJUST  = 0x00000016, // 22
        TAG_BRIREREL_BW_LUMA_NOISE_REDUC_LVL  = 0x00000017, // 23
        TAG_BRIREREL_BW_BANDING_NOISE_REDUC_LVL  = 0x00000018, // 24
        TAG_BRIREREL_BW_COLOR_MIXING_RED    = 0x00000019, // 25
        TAG_BRIREREL_BW_COLOR_MIXING_GREEN  = 0x0000001A, // 26
        TAG_BRIREREL_BW_COLOR_MIXING_BLUE   = 0x0000001B, // 27
        TAG_BRIREREL_BW_TONING_COLORS_RED   = 0x0000001C, // 28
        TAG_BRIREREL_BW_TONING_COLORS_GREEN  = 0x0000001D, // 29
        /// <summary>
        /// Up to this entry (30), each BRIREREL value equals the low half of the TAG_V4HEAD_ entry
        /// with the same name suffix. For example, TAG_V4HEAD_BW_COLOR_MIXING_RED is 0x08000019,
        /// and its twin here is 0x19 = 25.
        /// </summary>
        TAG_BRIREREL_BW_TONING_COLORS_BLUE  = 0x0000001E, // 30
        /// <summary>
        /// The crop area is one BRIREREL setting, while the version 4 header stores it as four separate
        /// start and end coordinates.
        /// </summary>
        TAG_BRIREREL_CROP_AREA              = 0x0000001F, // 31
        /// <summary>
        /// From here on the BRIREREL and version 4 numbers drift apart. The aberration on/off
        /// switch is 32 here but 0x2C = 44 in the version 4 header, and the colour temperature is
        /// 50 here but 0x24 = 36 there, so no single offset converts between the two blocks past
        /// 30.
        /// </summary>
        TAG_BRIREREL_COLOR_ABER_CORREC_ONOFF_SW  = 0x00000020, // 32
        TAG_BRIREREL_COLOR_ABER_CORREC_LENS_SW  = 0x00000021, // 33
        TAG_BRIREREL_COLOR_ABER_CORREC_RED  = 0x00000022, // 34
        TAG_BRIREREL_COLOR_ABER_CORREC_BLUE  = 0x00000023, // 35
        TAG_BRIREREL_DEFRINGE_CORREC_SW     = 0x00000024, // 36
        TAG_BRIREREL_DEFRINGE_GREEN_HUE     = 0x00000025, // 37
        TAG_BRIREREL_DEFRINGE_GREEN_HUE_RANGE  = 0x00000026, // 38
        TAG_BRIREREL_DEFRINGE_GREEN_FUZZINESS  = 0x00000027, // 39
        TAG_BRIREREL_DEFRINGE_MAGENT_HUE    = 0x00000028, // 40
        TAG_BRIREREL_DEFRINGE_MAGENT_HUE_RANGE  = 0x00000029, // 41
        TAG_BRIREREL_DEFRINGE_MAGENT_FUZZINESS  = 0x0000002A, // 42
        TAG_BRIREREL_BW_FILM_GRAIN_ONOFF_SW  = 0x0000002B, // 43
        TAG_BRIREREL_BW_FILM_GRAIN_SIZE     = 0x0000002C, // 44
        TAG_BRIREREL_BW_FILM_GRAIN_ROUGHNESS  = 0x0000002D, // 45
        TAG_BRIREREL_BW_VIGNETTING_SW       = 0x0000002E, // 46
        TAG_BRIREREL_BW_VIGNETTING_ADJUST   = 0x0000002F, // 47
        TAG_BRIREREL_BW_VIGNETTING_POSITION  = 0x00000030, // 48
        TAG_BRIREREL_COLOR_SHADING_BLEND_RATIO  = 0x00000031, // 49
        TAG_BRIREREL_COLOR_TEMPARTURE       = 0x00000032, // 50
        TAG_BRIREREL_TONE_CURVE_COLLECT_SW  = 0x00000033, // 51
        TAG_BRIREREL_TONE_CURVE_COLLECT_SHADOW  = 0x00000034, // 52
        TAG_BRIREREL_TONE_CURVE_COLLECT_HILIGHT  = 0x00000035, // 53
        TAG_BRIREREL_TONE_CURVE_COMP_MODE   = 0x00000036, // 54
        TAG_BRIREREL_TONE_CURVE_COMP_INOUT_VALUE  = 0x00000037, // 55
        TAG_BRIREREL_HPC_SW                 = 0x00000038, // 56
        /// <summary>
        /// The BRIREREL settings have separate HPC value entries. The version 4 header lists only the
        /// HPC switches.
        /// </summary>
        TAG_BRIREREL_HPC_VALUE              = 0x00000039, // 57
        /// <summary>
        /// TAG_BRIREREL_BW_HPC_SW is 58, while TAG_V4HEAD_BW_HPC_SW has low half 0x2A = 42.
        /// TAG_BRIREREL_HPC_SW is 56 against 0x28 = 40, so both pairs differ by 16.
        /// </summary>
        TAG_BRIREREL_BW_HPC_SW              = 0x0000003A, // 58
        TAG_BRIREREL_BW_HPC_VALUE           = 0x0000003B, // 59
        TAG_BRIREREL_RESIDUAL_NOISE_REDUC_LVL_COLOR  = 0x0000003C, // 60
        TAG_BRIREREL_RESIDUAL_NOISE_REDUC_LVL_MONO  = 0x0000003D, // 61
        TAG_BRIREREL_SFD_4POINTS_XY_SHIFT   = 0x0000003E, // 62
        /// <summary>
        /// TAG_BRIREREL_GHOST_CRRECTION_COLOR = 63 is the highest BRIREREL value. Values 1 to 63
        /// are all taken, so a new BRIREREL setting would need a value of 64 or more.
        /// </summary>
        TAG_BRIREREL_GHOST_CRRECTION_COLOR  = 0x0000003F, // 63

        /// <summary>
        /// PRM entries add 0x10000000 = 268435456: TAG_PRM_SCALING_RATE = 268435457.
        /// TAG_PRM_PHOTOPROVERSIONE is declared between 3 and 4 but has 0x18, the same low half as
        /// the MakerNote TAG_PHOTOPROVERSION, so its value does not follow declaration order.
        /// </summary>
        TAG_PRM_SCALING_RATE           = 0x10000001, // 268435457
        TAG_PRM_QUALITYNO              = 0x10000002, // 268435458
        TAG_PRM_TIFF_BIT               = 0x10000003, // 268435459
        TAG_PRM_PHOTOPROVERSIONE       = 0x10000018, // 268435480
        TAG_PRM_SAVE_X3F               = 0x10000004, // 268435460
        /// <summary>
        /// TAG_PRM_SAVE_COPYRIGHT = 268435456 + 6 = 268435462. The entry declared after it,
        /// DefaultCropSize, goes back to prefix 3, which shows that an entry's place in the list
        /// says nothing about its group.
        /// </summary>
        TAG_PRM_SAVE_COPYRIGHT         = 0x10000006, // 268435462

        /* DNG の RAW IFD (サブIFD) のタグ */
        DefaultCropSize                = 0x0003C620, // 247328

        /// <summary>
        /// Items of the photo information tables and the display that no reader of this part fills:
        /// prefix 0x20000000, above every kind above, so they never match an entry read from a file
        /// and their rows show no value.
        /// </summary>
        BASE_TAG_PHOTOINFO_AUTOBRACKET_SEQ_V5 = 0x20000001, // 536870913
        /// <summary>
        /// Entries from here use prefix 0x2000 (536870912) and count up from 1:
        /// BASE_TAG_PHOTOINFO_COLORMODE_SUB = 536870912 + 2 = 536870914. The largest value in the
        /// enum, 0x20000098, is below 0x7FFFFFFF, so every value also fits in a signed int despite
        /// the uint base type.
        /// </summary>
        BASE_TAG_PHOTOINFO_COLORMODE_SUB = 0x20000002, // 536870914
        BASE_TAG_PHOTOINFO_LENS_SUB    = 0x20000003, // 536870915
        BASE_TAG_PHOTOINFO_MODEL_SUB   = 0x20000004, // 536870916
        BASE_TAG_PHOTOINFO_WHITEBALANCE_SUB = 0x20000006, // 536870918
        BASE_TAG_PHOTOINFO_WHITEBALANCE_SUB2 = 0x20000007, // 536870919
        BFCIS_INFO                     = 0x20000008, // 536870920
        COLORSPACE_JPEG_EXT            = 0x20000009, // 536870921
        DISTORTION_PROFILE_SWITCH      = 0x2000000A, // 536870922
        DISTORTION_PROFILE_SWITCH_MONO = 0x2000000B, // 536870923
        EDIT_COLORMODE_GAIN_MAP        = 0x2000000C, // 536870924
        EM_TAGID_IPPARAMETERS          = 0x2000000D, // 536870925
        FOVEONX3F_COLOR_ABBE_BALANCE   = 0x2000000F, // 536870927
        FOVEONX3F_COLOR_ABBE_PROFERE_VALIDJPEG = 0x20000010, // 536870928
        FOVEONX3F_COLOR_ABBE_RENSE_VALIDJPEG = 0x20000011, // 536870929
        FOVEONX3F_COLOR_LENZ_BALANCE   = 0x20000012, // 536870930
        FOVEONX3F_COLOR_LENZ_BALANCE_RADIUS = 0x20000013, // 536870931
        FOVEONX3F_COLOR_LENZ_BALANCE_STRENGTH = 0x20000014, // 536870932
        FOVEONX3F_COLOR_MURA_BLUE      = 0x20000015, // 536870933
        FOVEONX3F_COLOR_MURA_NOSET     = 0x20000016, // 536870934
        FOVEONX3F_COLOR_MURA_RED       = 0x20000017, // 536870935
        FOVEONX3F_COLOR_PP_MODE        = 0x20000018, // 536870936
        FOVEONX3F_COLOR_QUALITY        = 0x20000019, // 536870937
        FOVEONX3F_COLOR_TONE_CURVE_DARKJPEG = 0x2000001A, // 536870938
        FOVEONX3F_COLOR_TONE_CURVE_HIGHLIGHTJPEG = 0x2000001B, // 536870939
        FOVEONX3F_COLOR_TONE_CURVE_INPUT_RANGEJPEG = 0x2000001C, // 536870940
        FOVEONX3F_COLOR_TONE_CURVE_LIGHTJPEG = 0x2000001D, // 536870941
        FOVEONX3F_COLOR_TONE_CURVE_RANGEJPEG = 0x2000001E, // 536870942
        FOVEONX3F_COLOR_TONE_CURVE_SHADOWJPEG = 0x2000001F, // 536870943
        FOVEONX3F_CROP_INFO            = 0x20000020, // 536870944
        FOVEONX3F_DIFRACTION           = 0x20000021, // 536870945
        FOVEONX3F_OUTPUTCOLORSPACE     = 0x20000022, // 536870946
        /// <summary>
        /// FOVEONX3F_OUTPUTCOLORSPACE (0x22) and FOVEONX3F_OUT_PUT_COLOR_SPACE (0x23) are two
        /// members with two values. Enum.Parse and nameof need the exact spelling, so one name
        /// cannot stand for the other.
        /// </summary>
        FOVEONX3F_OUT_PUT_COLOR_SPACE  = 0x20000023, // 536870947
        GENE_EM_TIFF_TAG_HDR_OUTPUT_SETTING = 0x20000024, // 536870948
        GENE_EM_TIFF_TAG_PIXEL_SIZE    = 0x20000025, // 536870949
        GENE_EM_TIFF_TAG_PPA           = 0x20000026, // 536870950
        GENE_EM_TIFF_TAG_RESOLUTION_MODE = 0x20000027, // 536870951
        GENE_EM_TIFF_TAG_SHOOTING_COLORSPACE_FLG = 0x20000028, // 536870952
        GENE_EM_X3F_TAG_IMAGE_RESOLUTION = 0x20000029, // 536870953
        GENE_EM_X3F_TAG_PPA            = 0x2000002A, // 536870954
        HDR_EXPO_SENSOR                = 0x2000002B, // 536870955
        INFO_TAG_ID_APD_MODE           = 0x2000002C, // 536870956
        INFO_TAG_ID_CAM_BAYONET_INFO   = 0x2000002D, // 536870957
        INFO_TAG_ID_CAM_LENS_INFO      = 0x2000002E, // 536870958
        INFO_TAG_ID_CAM_MANUAL_LENS_MAGNIFICATION = 0x2000002F, // 536870959
        INFO_TAG_ID_CAM_MODE           = 0x20000030, // 536870960
        INFO_TAG_ID_CO_CUSTOM_CONTRAST = 0x20000031, // 536870961
        INFO_TAG_ID_CO_INTERNAL_COLOR_MODE = 0x20000032, // 536870962
        /// <summary>
        /// The original date is held as three members, day 0x33, month 0x34 and year 0x35, whose
        /// values are 536870963, 536870964 and 536870965.
        /// </summary>
        INFO_TAG_ID_DATE_DAY_ORIGINAL  = 0x20000033, // 536870963
        INFO_TAG_ID_DATE_MONTH_ORIGINAL = 0x20000034, // 536870964
        INFO_TAG_ID_DATE_YEAR_ORIGINAL = 0x20000035, // 536870965
        INFO_TAG_ID_FOCUS_AID          = 0x20000036, // 536870966
        INFO_TAG_ID_IMAGE_RESOLUTION   = 0x20000037, // 536870967
        INFO_TAG_ID_WB_COLOR_TEMP      = 0x20000038, // 536870968
        INFO_TAG_ID_X3I_CO_CUSTOM      = 0x20000039, // 536870969
        RAW_COLORMODE                  = 0x2000003A, // 536870970
        RAW_COLORMODE_MONOTONE         = 0x2000003B, // 536870971
        RAW_COLORMODE_SLIDER           = 0x2000003C, // 536870972
        RAW_COLORMODE_TYPECOLORADJ     = 0x2000003D, // 536870973
        RAW_COLORMODE_TYPECOLORADJ_BW_HUE = 0x2000003E, // 536870974
        RAW_COLORMODE_TYPECOLORADJ_MONOTONE = 0x2000003F, // 536870975
        RAW_COLORMODE_TYPECOLORADJ_SLIDER = 0x20000040, // 536870976
        RAW_COLORMODE_X3F              = 0x20000041, // 536870977
        SHADING_CORRECTION_RED         = 0x20000042, // 536870978
        SHADING_CORRECTION_RED_MONO    = 0x20000043, // 536870979
        SPEED_UP_VALUE_BRIREREL        = 0x20000044, // 536870980
        /// <summary>
        /// Because it is set to TAG_HEAD_ROTATION, this member is 0x01000002 = 16777218, inside the
        /// X3F header group rather than the 0x2000 group around it, and the two names share one
        /// value. Enum.ToString on that value may return either name, and a switch cannot list both
        /// names as cases because the compiler sees a duplicate label.
        /// </summary>
        TAGID_CHROMAACTIVEDIAMETER     = TAG_HEAD_ROTATION, // the header's rotation in degrees, as the rotate writes it
        /// <summary>
        /// Numbering resumes at 0x46 = 70: TAGID_MODIFICATIONDATE = 536870912 + 70 = 536870982.
        /// </summary>
        TAGID_MODIFICATIONDATE         = 0x20000046, // 536870982
        TAGID_MODIFICATIONTIME         = 0x20000047, // 536870983
        TAGID_SPPADNG                  = 0x20000048, // 536870984
        TAG_IBIS_DEFAULT               = 0x20000049, // 536870985
        TAG_X3F_BW_LIGHTCOLORFILTER    = 0x2000004A, // 536870986
        TAG_X3F_COLORCAST              = 0x2000004B, // 536870987
        TAG_X3F_COLORCAST2             = 0x2000004C, // 536870988
        TAG_X3F_DISABLEDAREAFORADJUSTMENT = 0x2000004D, // 536870989
        TAG_X3F_EFFECTMODE             = 0x2000004E, // 536870990
        TAG_X3F_ENVIRONMENT_SETTINGS   = 0x2000004F, // 536870991
        TAG_X3F_ENVIRONMENT_SETTINGS_COMBO = 0x20000050, // 536870992
        TAG_X3F_FILLIGHT               = 0x20000051, // 536870993
        TAG_X3F_FILTER_EFFECT          = 0x20000052, // 536870994
        TAG_X3F_GRADATIONADJUST        = 0x20000053, // 536870995
        TAG_X3F_GRADATIONADJUST_CENTER = 0x20000054, // 536870996
        TAG_X3F_HIGHLIGHTDETECT        = 0x20000055, // 536870997
        /// <summary>
        /// TAG_X3F_MAKERNOTE_OFFSET_1 and _2 are plain 0x2000 members, 536870998 and 536870999.
        /// Despite MAKERNOTE in the name they are not in the MakerNote group, since value &gt;&gt;
        /// 16 gives 0x2000, not 8.
        /// </summary>
        TAG_X3F_MAKERNOTE_OFFSET_1     = 0x20000056, // 536870998
        TAG_X3F_MAKERNOTE_OFFSET_2     = 0x20000057, // 536870999
        TAG_X3F_MAKERNOTE_TRIMMING_SETTING = 0x20000058, // 536871000
        TAG_X3F_MEDIUM_FORMAT_ASPECT_RATIO = 0x20000059, // 536871001
        TAG_X3F_NOISE_REDUCTION_LEVEL  = 0x2000005A, // 536871002
        TAG_X3F_NOISE_REDUCTION_LEVEL_DETAIL = 0x2000005B, // 536871003
        TAG_X3F_NOISE_REDUCTION_MODE   = 0x2000005C, // 536871004
        TAG_X3F_PICTURE_MODE           = 0x2000005D, // 536871005
        TAG_X3F_RESTRICTEDIMAGEAREA    = 0x2000005E, // 536871006
        TAG_X3F_SAMPLINGTYPE           = 0x2000005F, // 536871007
        TAG_X3F_SHADING_CORRECT        = 0x20000060, // 536871008
        TAG_X3F_SHARPNESS_CENTER       = 0x20000061, // 536871009
        TAG_X3F_SPECIAL_COLORCAST      = 0x20000062, // 536871010
        TAG_X3F_SPECIAL_COLORCAST_VALUE = 0x20000063, // 536871011
        TAG_X3F_SPECIAL_MODE           = 0x20000064, // 536871012
        TAG_X3F_SPECIAL_NR_MODE        = 0x20000065, // 536871013
        /// <summary>
        /// TAG_X3F_TUNING01 and TAG_X3F_TUNING02 are 0x66 and 0x67, and TAG_X3F_TUNINGOVERVIEW_01
        /// follows at 0x68. The digits in these names are not part of the value.
        /// </summary>
        TAG_X3F_TUNING01               = 0x20000066, // 536871014
        TAG_X3F_TUNING02               = 0x20000067, // 536871015
        TAG_X3F_TUNINGOVERVIEW_01      = 0x20000068, // 536871016
        TAG_X3F_VIGNETTING_ADJUSTMODE  = 0x20000069, // 536871017
        TAG_X3F_X3FILLLEVEL            = 0x2000006A, // 536871018
        TONE_CURVE_DEFINITION_DARK     = 0x2000006B, // 536871019
        TONE_CURVE_DEFINITION_HIGH     = 0x2000006C, // 536871020
        TONE_CURVE_DEFINITION_LIGHT    = 0x2000006D, // 536871021
        TONE_CURVE_DEFINITION_SHADOW   = 0x2000006E, // 536871022
        TONE_CURVE_DISPLAY_RANGE       = 0x2000006F, // 536871023
        TONE_CURVE_DISPLAY_RANGE_MAX_VALUE = 0x20000070, // 536871024
        TONE_CURVE_DISPLAY_RANGE_MIDDLE_VALUE = 0x20000071, // 536871025
        TONE_CURVE_LUMINANCE_CATEGORY  = 0x20000072, // 536871026
        VALRIRO_AFLENS                 = 0x20000073, // 536871027
        VALRIRO_AFTARGETX              = 0x20000074, // 536871028
        VALRIRO_BRACKETVALUE           = 0x20000075, // 536871029
        VALRIRO_COLORMODE_OLD          = 0x20000076, // 536871030
        VALRIRO_DATAQUALITY            = 0x20000077, // 536871031
        VALRIRO_PICTUREDIMENSION       = 0x20000078, // 536871032
        VALRIRO_PROFILESETTINGSCOLOR   = 0x20000079, // 536871033
        VALRIRO_RESOLUTIONMODE         = 0x2000007A, // 536871034
        VALRIRO_REVERT_IFD             = 0x2000007B, // 536871035
        VALRIRO_SENSORCLASS            = 0x2000007C, // 536871036
        VALRIRO_TONESETTINGMODE        = 0x2000007D, // 536871037
        /// <summary>
        /// The eTagID_ members start with a lower-case letter but are ordinary members of the
        /// 0x2000 group: eTagID_PPProcessTagProperty_Contrast = 536870912 + 126 = 536871038. The PP
        /// triple takes 0x7E to 0x80, and the UC triple takes 0x81 to 0x83.
        /// </summary>
        eTagID_PPProcessTagProperty_Contrast = 0x2000007E, // 536871038
        eTagID_PPProcessTagProperty_Saturation = 0x2000007F, // 536871039
        eTagID_PPProcessTagProperty_Sharpness = 0x20000080, // 536871040
        eTagID_UCProcessTagProperty_Contrast = 0x20000081, // 536871041
        eTagID_UCProcessTagProperty_Saturation = 0x20000082, // 536871042
        eTagID_UCProcessTagProperty_Sharpness = 0x20000083, // 536871043
        /// <summary>
        /// From BASE_TAG_PHOTOINFO_AUTOBRACKET_SEQ_V5 through
        /// eTagID_UCProcessTagProperty_Sharpness, the alias aside, the values rise in ordinal order
        /// of the names, with upper case before underscore and lower case last. The
        /// GENE_EM_X3F_RAW_PRO entries from 0x84 restart that order among themselves. A member
        /// added in the middle of either run would therefore break the name order.
        /// </summary>
        GENE_EM_X3F_RAW_PRO_SET_DATA_TONE_CURVE_DARK_TYPE_MONO = 0x20000084, // 536871044
        GENE_EM_X3F_RAW_PRO_SET_DATA_TONE_CURVE_HLIGHT_TYPE_MONO = 0x20000085, // 536871045
        GENE_EM_X3F_RAW_PRO_SET_DATA_TONE_CURVE_LIGHT_TYPE_MONO = 0x20000086, // 536871046
        GENE_EM_X3F_RAW_PRO_SET_DATA_TONE_CURVE_NR_TYPE_MONO = 0x20000087, // 536871047
        GENE_EM_X3F_RAW_PRO_SET_DATA_TONE_CURVE_RANGE_TYPE_MONO = 0x20000088, // 536871048
        GENE_EM_X3F_RAW_PRO_SET_DATA_TONE_CURVE_SHADOW_TYPE_MONO = 0x20000089, // 536871049
        GENE_EM_X3F_RAW_PRO__JPEG_SET_DATA_ASPECT_RATIO_NR_NAME = 0x2000008A, // 536871050
        GENE_EM_X3F_RAW_PRO__JPEG_SET_DATA_COLOR_SPACE_NR_NAME = 0x2000008B, // 536871051
        GENE_EM_X3F_RAW_PRO__JPEG_SET_DATA_COMPRESSION_RATE_NAME = 0x2000008C, // 536871052
        GENE_EM_X3F_RAW_PRO__JPEG_SET_DATA_PPSETTING_MODE_NAME = 0x2000008D, // 536871053
        GENE_EM_X3F_RAW_PRO__MULTI_SET_DATA_BW_TONING_COLOR_NAME = 0x2000008E, // 536871054
        GENE_EM_X3F_RAW_PRO__MULTI_SET_DATA_BW_TONING_FLAG_NAME = 0x2000008F, // 536871055
        GENE_EM_X3F_RAW_PRO__MULTI_SET_DATA_DIFFRACTION_NAME = 0x20000090, // 536871056
        GENE_EM_X3F_RAW_PRO__MULTI_SET_DATA_DISTORTION_ENABLE_NAME = 0x20000091, // 536871057
        GENE_EM_X3F_RAW_PRO__MULTI_SET_DATA_DISTORTION_PROFILE_CONTROL_NAME = 0x20000092, // 536871058
        /// <summary>
        /// SHADING_CORRECTION_RED (0x42) and GENE_EM_X3F_RAW_PRO__MULTI_SET_DATA_SHADING_RED_NAME
        /// (0x95) are distinct values, so code that tests one of them does not match the other.
        /// </summary>
        GENE_EM_X3F_RAW_PRO__MULTI_SET_DATA_SHADING_BLUE_NAME = 0x20000093, // 536871059
        GENE_EM_X3F_RAW_PRO__MULTI_SET_DATA_SHADING_OK_NAME = 0x20000094, // 536871060
        GENE_EM_X3F_RAW_PRO__MULTI_SET_DATA_SHADING_RED_NAME = 0x20000095, // 536871061
        GENE_EM_X3F_RAW_PRO__MULTI_SET_DATA_VIGNETTING_AMOUNT_NAME = 0x20000096, // 536871062
        GENE_EM_X3F_RAW_PRO__MULTI_SET_DATA_VIGNETTING_ON_NAME = 0x20000097, // 536871063
        /// <summary>
        /// The last member is 0x98 = 152 within its group: 536870912 + 152 = 536871064. A new
        /// member would take 0x20000099 = 536871065, with its decimal comment kept in step.
        /// </summary>
        GENE_EM_X3F_RAW_PRO__MULTI_SET_DATA_VIGNETTING_RADIUS_NAME = 0x20000098, // 536871064
    };
}
