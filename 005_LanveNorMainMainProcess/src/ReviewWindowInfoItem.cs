using System;
using System.Runtime.InteropServices;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;

namespace LanveNor.Main.MainProcess
{
    /// <summary>
    /// each Review Window's Review info item class 
    /// </summary>
    public class ReviewWindowInfoItem
    {
        /// <summary>
        /// Per-window state. This item owns the lens info, camera file and unique ID buffers:
        /// refreshReviewWindowInfoItem releases them with Marshal.FreeHGlobal, so they must come
        /// from Marshal.AllocHGlobal. The input image pointer is not owned and is only dropped.
        /// </summary>
        string m_strFileName;                   // ｒレビュー Window on screen a The original picture Of The file path …Direct development processing Not used…
        ImageFileInfo m_imageFileInfo;          // ｒA That window Of The file of Information …Direct development processing Not used…
        bool m_blVisible = false;               // ｒThat window Of Displayed/Hidden situation …Direct development processing Not used…
        object m_ReviewWindowForm = null;       // Scan Window Image An object to be sent ～for ImgProcess～ 
                                                // ＝ReviewWindowForm Of Open Window.Open window be relaxedReviewWindowForm Of Close Window.Close Window is reliedReviewWindowForm non（＝null）a must
        ClassAdjustmentParameters m_clsAdjustmentParameters; // ｒThe image An adjustment value ～for ImgProcess～ 
        
        ClassAdjustmentParameters m_clsOldAdjustmentParameters;     // Redo/Undo You behold Back/for conversion A time now The adjustment value being saved 
        ClassAdjustmentParameters m_clsAutoAdjustmentParameters;    // AutoAdjustment between X3F With amendments an adjustment value      
        /// <summary>
        /// This class never frees this pointer; a reset only drops the reference.
        /// </summary>
        IntPtr m_cpInputImage;                  // ｒThe input picture
        stRECT m_rcInputImagePixel;             // ｒThe input image An uninitialized event a display area rectangular
        IntPtr m_cpLensInfo;                    // ｒLens information
        IntPtr m_cpCamFile;                     // GetEXTProcessingParameter the tool Of Camera A parameter information
        IntPtr m_cpImageUniqueID;               // GetEXTProcessingParameter the tool Of Camera A parameter information

        /// <summary>
        /// Each window has its own history. The constructor gives every item a fresh UndoRedo.
        /// </summary>
        UndoRedo m_undoRedo;

        /// <summary>
        /// Every native pointer starts as IntPtr.Zero, which the reset path treats as nothing to
        /// free.
        /// </summary>
        public ReviewWindowInfoItem()
        {
            m_strFileName = null;                 
            m_imageFileInfo = null;                 
            m_blVisible = false;                  
            m_ReviewWindowForm = null;            

            m_clsAdjustmentParameters = new ClassAdjustmentParameters();  
            m_clsOldAdjustmentParameters = new ClassAdjustmentParameters();
            m_clsAutoAdjustmentParameters = new ClassAdjustmentParameters();
            
            m_cpInputImage = IntPtr.Zero;            
            m_rcInputImagePixel = new stRECT();     
            m_rcInputImagePixel.left = 0;
            m_rcInputImagePixel.top = 0;
            m_rcInputImagePixel.right = 0;
            m_rcInputImagePixel.bottom = 0;

            m_cpLensInfo = IntPtr.Zero;            
            m_cpCamFile = IntPtr.Zero;              
            m_cpImageUniqueID = IntPtr.Zero;        

            m_undoRedo = new UndoRedo();
        }

        //---------------------------------------------------
        // Get the value in each category.
        //---------------------------------------------------
        /// <summary>
        /// ｒレビュー Window on screen a The original picture Of The file path …Direct development processing Not used…
        /// </summary>
        public string strFileName
        {
            set { m_strFileName = value; }
            get { return m_strFileName; }
        }

        /// <summary>
        /// ｒA That window Of The file of Information …Direct development processing Not used…
        /// </summary>
        public ImageFileInfo imageFileInfo
        {
            set { m_imageFileInfo = value; }        
            get { return m_imageFileInfo; }         
        }

        /// <summary>
        /// ｒThe image An adjustment value ～for ImgProcess～ 
        /// </summary>
        public ClassAdjustmentParameters clsAdjustmentParameters
        {
            set { m_clsAdjustmentParameters = value; }          
            get { return m_clsAdjustmentParameters; }           
        }

        /// <summary>
        /// Undo/Redoあ time of You behold Back A time now The adjustment value being saved 
        /// </summary>
        public ClassAdjustmentParameters clsOldAdjustmentParameters
        {
            set { m_clsOldAdjustmentParameters = value; }       
            get { return m_clsOldAdjustmentParameters; }        
        }

        /// <summary>
        /// AutoAdjustment between X3F With amendments an adjustment value      
        /// </summary>
        public ClassAdjustmentParameters clsAutoAdjustmentParameters
        {
            set { m_clsAutoAdjustmentParameters = value; }      
            get { return m_clsAutoAdjustmentParameters; }       
        }

        /// <summary>
        /// ｒThat window Of Displayed/Hidden situation …Direct development processing Not used…
        /// </summary>
        public bool blVisible
        {
            set { m_blVisible = value; }             
            get { return m_blVisible; }              
        } 

        /// <summary>
        /// Scan Window Image An object to be sent ～for ImgProcess～ 
        /// ＝ReviewWindowForm Of Open Window.Open window be relaxedReviewWindowForm Of Close Window.Close Window is reliedReviewWindowForm non（＝null）a must
        /// </summary>
        public object ReviewWindowForm
        {
            set { m_ReviewWindowForm = value; }           
            get { return m_ReviewWindowForm; }            
        }

        /// <summary>
        /// ｒThe input picture
        /// </summary>
        public IntPtr cpInputImage
        {
            set { m_cpInputImage = value; }         
            get { return m_cpInputImage; }          
        }

        /// <summary>
        /// ｒThe input image An uninitialized event a display area rectangular
        /// </summary>
        public stRECT rcInputImagePixel
        {
            set { m_rcInputImagePixel = value; }    
            get { return m_rcInputImagePixel; }     
        }

        /// <summary>
        /// ｒLens information
        /// </summary>
        public IntPtr cpLensInfo
        {
            // The setters for this and the next two pointers do not free the previous buffer. A
            // reset frees whatever is stored here, so assign only AllocHGlobal memory that nothing
            // else frees.
            set { m_cpLensInfo = value; }
            get { return m_cpLensInfo; }
        }

        /// <summary>
        /// GetEXTProcessingParameter the tool Of Camera A parameter information
        /// </summary>
        public IntPtr cpCamFile
        {
            set { m_cpCamFile = value; }
            get { return m_cpCamFile; }
        }

        /// <summary>
        /// GetEXTProcessingParameter the tool Of Camera A parameter information
        /// </summary>
        public IntPtr cpImageUniqueID
        {
            set { m_cpImageUniqueID = value; }
            get { return m_cpImageUniqueID; }
        }

        /// <summary>
        /// Undo/Redo A article Of Type UndoRedo member
        /// </summary>
        public UndoRedo undoRedo
        {
            // Replacing the instance discards both the undo and the redo history.
            set { m_undoRedo = value; }
            get { return m_undoRedo; }
        }

              
        /// <summary>
        /// Reset of the all information in some Review Window 
        /// </summary>
        public void clearReviewWindowInfoItem()
        {
            // Hides the window and drops the form reference, then does the same reset as a project
            // refresh. Adjustment values and undo history are kept; only their native pointer
            // fields are cleared.
            m_blVisible = false;                  
            m_ReviewWindowForm = null; 

            // The processing read as a part of the re also

            refreshReviewWindowInfoItem();
        }

        /// <summary>
        /// When Project not only some member in Review Window initialized 
        /// </summary>
        public void refreshReviewWindowInfoItem()
        {
            m_strFileName = null;
            m_imageFileInfo = null;                 

            //---------------------------------------------------
            //  When a Window principal re-reads the image, it 
            //  paid attention to not affect the display. Then, 
            //  when displaying the image, I change it instead
            //  of releasing the data by the La unit.  
            //---------------------------------------------------

            if (IntPtr.Zero != m_cpInputImage)
            {
                // No release here
                m_cpInputImage = IntPtr.Zero;
            }

            // Each buffer is freed at most once. The field is zeroed right after FreeHGlobal, so a
            // second reset skips it.
            if (IntPtr.Zero != m_cpLensInfo)
            {
                Marshal.FreeHGlobal(m_cpLensInfo);
                m_cpLensInfo = IntPtr.Zero;               
            }

            if (IntPtr.Zero != m_cpCamFile)
            {
                Marshal.FreeHGlobal(m_cpCamFile);
                m_cpCamFile = IntPtr.Zero;               
            }

            if (IntPtr.Zero != m_cpImageUniqueID)
            {
                Marshal.FreeHGlobal(m_cpImageUniqueID);
                m_cpImageUniqueID = IntPtr.Zero;               
            }

            // The parameter sets have their own camera file, lens profile and unique ID pointer
            // fields. Zeroing them leaves no set holding an address once the buffers above are
            // released.
            if (null != clsAdjustmentParameters)
            {
                clsAdjustmentParameters.pCamfileData = IntPtr.Zero;
                clsAdjustmentParameters.pLensProfileData = IntPtr.Zero;
                clsAdjustmentParameters.pImageUniqueID = IntPtr.Zero;
            }

            if (null != clsAutoAdjustmentParameters)
            {
                clsAutoAdjustmentParameters.pCamfileData = IntPtr.Zero;
                clsAutoAdjustmentParameters.pLensProfileData = IntPtr.Zero;
                clsAutoAdjustmentParameters.pImageUniqueID = IntPtr.Zero;
            }

            if (null != clsOldAdjustmentParameters)
            {
                clsOldAdjustmentParameters.pCamfileData = IntPtr.Zero;
                clsOldAdjustmentParameters.pLensProfileData = IntPtr.Zero;
                clsOldAdjustmentParameters.pImageUniqueID = IntPtr.Zero;
            }

            // An all-zero rectangle is the reset state, the same as after construction.
            m_rcInputImagePixel.left = 0;
            m_rcInputImagePixel.top = 0;
            m_rcInputImagePixel.right = 0;
            m_rcInputImagePixel.bottom = 0;
        }
    }

}
