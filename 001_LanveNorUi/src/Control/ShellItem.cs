using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using LanveNor.Main.MainProcess;
using System.IO;

namespace LanveNor.Ui.Control
{
//<DoNoUseCode>
	/// <summary>
	/// A shell item.  This class is used to encapsulate a shell item and return information about it (e.g. Display 
	/// Name, Path, etc.  It is also used to query the shell about children items as well.  It basically wraps up
	/// all the functionality of a shell namespace and presents it via a nice friendly .NET object.
	/// </summary>
	public class ShellItem
    {
        /// <summary>
        /// We use a static flag to let the system know whether there exists a root Shell Folder object.  The root shell
        /// folder object must be unique since there cannot be more than one Desktop.
        /// </summary>
        static private bool m_bHaveRootShell = false;
        /// <summary>
        /// This is shared by all items and is passed as shDesktop when child items are created.
        /// </summary>
        static private ShellAPI.IShellFolder m_shRootShell;

        /// <summary>
        /// This variable is used to store the shell folder representing this object - for easy use later.
        /// </summary>
        private ShellAPI.IShellFolder m_shShellFolder = null;

        /// <summary>
        /// This variable stores the Display Name of this object.  This is the name that would be shown in Explorer.
        /// </summary>
        private string m_strDisplayName = "";

        private bool m_bIsFolder = false;
        private bool m_bHasSubFolder = false;
        private int m_iIconIndex = -1;
        private IntPtr m_pIDL = IntPtr.Zero;
		private string m_strPath = "";

		/// <summary>
		/// Constructor for the root shell item.  Only the root shell item could have this constructor since there could
		/// never be subfolders without some kind of root.  Use this constructor to create the Desktop
		/// shell node.
		/// </summary>
		public ShellItem()
		{
			// first thing's first - if we are the root, then make sure that someone hasn't already created us
			if (m_bHaveRootShell)
			{
				// The static flag is only ever set to true, so one root item can be created per
				// process.
				throw new Exception("The Desktop shell item already exists so cannot be created again.");
			}

			// get the root shell folder
			int hr = ShellAPI.SHGetDesktopFolder(out m_shRootShell);

			if (hr!=0)
			{
				Marshal.ThrowExceptionForHR(hr);
			}

			// get the PIDL for out Desktop folder
			hr = ShellAPI.SHGetSpecialFolderLocation(IntPtr.Zero, ShellAPI.CSIDL.CSIDL_DESKTOP, ref m_pIDL);

			if (hr!=0)
			{
				Marshal.ThrowExceptionForHR(hr);
			}

			// we need to fill in the Display Name and Icon information.  Do it manually
			ShellAPI.SHFILEINFO shFile = new ShellAPI.SHFILEINFO();

			// get the file info via SHGetFileInfo and the SHGFI_PIDL flag.  Since it is the desktop there is no need
			// for the other flags but they are specified anyway (since they support systems only come standard).
			ShellAPI.SHGetFileInfo(m_pIDL, 0, out shFile, (uint)Marshal.SizeOf(shFile),
	            ShellAPI.SHGFI.SHGFI_DISPLAYNAME | 
				ShellAPI.SHGFI.SHGFI_SYSICONINDEX | 
				ShellAPI.SHGFI.SHGFI_SMALLICON | 
				ShellAPI.SHGFI.SHGFI_PIDL);

			// fill in the display name and icon
			DisplayName = shFile.szDisplayName;
			// SHGFI_SYSICONINDEX with SHGFI_SMALLICON gives an index into the small system image
			// list.
			IconIndex = shFile.iIcon;

			// we know that this is a folder - it is the desktop!
			IsFolder = true;

			// the desktop always has sub folders
			HasSubFolder = true;

			// get the path
			Path = GetPath();

			// our Shell Folder is the Root Shell Folder
			m_shShellFolder = RootShellFolder;

			// mark that we have a root shell
			m_bHaveRootShell = true;
		}

		/// <summary>
		/// The constructor for a shell item - you specify the shell item to use the Desktop as well as the PIDL which
		/// points to this item.
		/// </summary>
		/// <param name="shDesktop">The desktop shell folder</param>
		/// <param name="pIDL">The pointer to the shell item (the PIDL)</param>
		/// <param name="shParent">The parent of this object.</param>
		public ShellItem(ShellAPI.IShellFolder shDesktop, IntPtr pIDL, ShellItem shParent)
		{
			// Okay - make sure that the root shell item has been created
			if (!m_bHaveRootShell)
			{
				// Child items depend on m_shRootShell, which only the root constructor sets.
				throw new Exception("The root shell item must be created before creating a sub-item");
			}

			// save the PIDL
			m_pIDL = ShellAPI.ILCombine(shParent.PIDL, pIDL);

			// get the file attributes
			ShellAPI.SFGAOF SFlags = ShellAPI.SFGAOF.SFGAO_FOLDER | ShellAPI.SFGAOF.SFGAO_HASSUBFOLDER;
			// The count of 1 tells the shell that exactly one PIDL is passed.
			shDesktop.GetAttributesOf(1,	// amount of PIDLs to look at
									  out m_pIDL,	// PIDLs to look at 
										// this comes in the form of a pointer to pointers so we declare it as "out"
									  out SFlags);

			// check attributes
			IsFolder = Convert.ToBoolean(SFlags & ShellAPI.SFGAOF.SFGAO_FOLDER);

			HasSubFolder = Convert.ToBoolean(SFlags & ShellAPI.SFGAOF.SFGAO_HASSUBFOLDER);
            // When the shell reports no subfolders, the parent's folders are checked as a
            // fallback: HasChildren counts a child whose HasSubFolder is set as a subfolder of the
            // parent. A parent without a directory path (a virtual folder) is skipped.
            if (!HasSubFolder)
            {
                string[] directories = System.IO.Directory.Exists(shParent.Path) ? System.IO.Directory.GetDirectories(shParent.Path) : null;
                if (directories != null && directories.Length > 0)
                {
                    //2015086 has no children when user do not have the authority.
                    HasSubFolder = true;
                }
            }

			// create extra information
			ShellAPI.SHFILEINFO shFile = new ShellAPI.SHFILEINFO();
			ShellAPI.SHGFI shFlags = ShellAPI.SHGFI.SHGFI_DISPLAYNAME |	
									 ShellAPI.SHGFI.SHGFI_SYSICONINDEX |
									 ShellAPI.SHGFI.SHGFI_SMALLICON | 
									 ShellAPI.SHGFI.SHGFI_PIDL;

			// go create the extra information
			ShellAPI.SHGetFileInfo(m_pIDL, 0, out shFile, (uint)Marshal.SizeOf(shFile), shFlags);

			// put the extra information in the shell item
			DisplayName = shFile.szDisplayName;
			IconIndex = shFile.iIcon;

			// get the actual path
			Path = GetPath();

			// if it is a folder - create our root shell folder object
			if (IsFolder)
			{
				//'IShellFolder''s BindToObject method (Shell32.dll),
				//which allows you to bind to children bind children.
				// Gets the interface to an object that resides in shell namespace folder
				// pass in the following:
				// pidl  - which is the pointer to the PIDL of the object to bind to
				// pbc   - Bind context (NULL for XP/2000)
				// riid  - Identifier of the interface to return (IShellFolder)
				// ppv   - (out) Interface to the desired object
				uint hr = shParent.m_shShellFolder.BindToObject(pIDL, IntPtr.Zero, 
					ref ShellAPI.IID_IShellFolder, out m_shShellFolder);

				if (hr != 0)
				{
					Marshal.ThrowExceptionForHR((int)hr);
				}

                // Network and compressed-archive items skip the enumeration test below, so they
                // keep the HasSubFolder value the shell reported.
                bool bJudge = judgeSearchSubFolder(DisplayName, IconIndex);
                //2015086 has no children when user do not have the authority.
                if (HasSubFolder == true)
                {
                    if (bJudge == true)
                    {
                        //Based on the IShellFolder interface, you can easily obtain enumeration information about a shell folder
                        // enumerate the folders in that shell folder (or at least tell us whether there
                        // are some).   The only way to do this is enumerate over them.   The returned thing is the
                        // enumerator
                        ShellAPI.IEnumIDList shEnum = null;

                        // pass in the following:
                        // pbc   - IBindCtx* used to pass parameters between IShellFolder - NULL for Windows XP and above
                        // grfFlags (In) Flags that indicate which items to include in the enumeration.
                        // ppenumIDList (Out) Pointer to the new enumeration object.
                        hr = ShellFolder.EnumObjects(
                            IntPtr.Zero,
                            ShellAPI.SHCONTF.SHCONTF_FOLDERS,
                            out shEnum);

                        // If the folder cannot be enumerated, for example because access is
                        // denied, the item reports no subfolders even though the attributes said
                        // it had some.
                        if (hr != 0)
                        {
                            HasSubFolder = false;
                        }

                        if (shEnum != null)
                        {
                            // The enumerator is opened only to test access, so it is released at
                            // once without being read.
                            Marshal.ReleaseComObject(shEnum);
                        }
                    }
                }
            }
		}

		~ShellItem()	//finalizer
		{
			// first release the shell object (if it is lingering).
			if (m_shShellFolder != null)
			{
				Marshal.ReleaseComObject(m_shShellFolder);
			}

			// release the hResults
			if (!m_pIDL.Equals(IntPtr.Zero))
			{
				Marshal.FreeCoTaskMem(m_pIDL);
			}

			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Get the path for this item.  Only items that have a valid path are displayed in the tree.
		/// </summary>
		/// <returns></returns>
		public string GetPath()
		{
			StringBuilder buf = new StringBuilder(256);

			ShellAPI.SHGetPathFromIDList(m_pIDL, buf);

			return buf.ToString();
		}

		/// <summary>
		/// Get the sub folders of this node.
		/// </summary>
		/// <returns></returns>
		public ArrayList GetSubFolders()
		{

			ArrayList arr = new ArrayList();

			if (!IsFolder)
			{
				throw new Exception("Unable to retrieve sub-folders for a non-folder.");
			}

			try
			{
				// must have a root shell folder made already
				ShellAPI.IEnumIDList shEnum = null;

				uint hr = ShellFolder.EnumObjects(
					IntPtr.Zero,
					ShellAPI.SHCONTF.SHCONTF_FOLDERS,
					out shEnum);

				if (hr != 0)
				{
					Marshal.ThrowExceptionForHR((int)hr);

				}

 				// call next until it returns an error or there are no more items
				IntPtr pidlSub = IntPtr.Zero;
				int iFetched = 0;

                IntPtr pi_Bit = IntPtr.Zero;

                // The special-folder PIDLs are fetched once per call and freed after the loop.
                // Their return codes are ignored, so a failed lookup leaves the pointer at zero.
                int folderLocationResult = ShellAPI.SHGetSpecialFolderLocation(IntPtr.Zero,
                  ShellAPI.CSIDL.CSIDL_BITBUCKET, ref pi_Bit);

                ShellAPI.SHFILEINFO shFileBit = new ShellAPI.SHFILEINFO();
   
                ShellAPI.SHGetFileInfo(pi_Bit, 0, out shFileBit, (uint)Marshal.SizeOf(shFileBit),
                    ShellAPI.SHGFI.SHGFI_DISPLAYNAME | 
                    ShellAPI.SHGFI.SHGFI_SYSICONINDEX | 
                    ShellAPI.SHGFI.SHGFI_SMALLICON | 
                    ShellAPI.SHGFI.SHGFI_PIDL);
                               
              
                IntPtr pi_Control = IntPtr.Zero;
                
                folderLocationResult = ShellAPI.SHGetSpecialFolderLocation(IntPtr.Zero,
                    ShellAPI.CSIDL.CSIDL_CONTROLS, ref pi_Control);


                ShellAPI.SHFILEINFO shFileControl = new ShellAPI.SHFILEINFO();
    
                ShellAPI.SHGetFileInfo(pi_Control, 0, out shFileControl, (uint)Marshal.SizeOf(shFileControl),
                    ShellAPI.SHGFI.SHGFI_DISPLAYNAME | 
                    ShellAPI.SHGFI.SHGFI_SYSICONINDEX | 
                    ShellAPI.SHGFI.SHGFI_SMALLICON | 
                    ShellAPI.SHGFI.SHGFI_PIDL);
    



                IntPtr pi_Network = IntPtr.Zero;

                folderLocationResult = ShellAPI.SHGetSpecialFolderLocation(IntPtr.Zero,
                   ShellAPI.CSIDL.CSIDL_NETHOOD, ref pi_Network);
                

                ShellAPI.SHFILEINFO shFileNetwork = new ShellAPI.SHFILEINFO();

                ShellAPI.SHGetFileInfo(pi_Network, 0, out shFileNetwork, (uint)Marshal.SizeOf(shFileNetwork),
                    ShellAPI.SHGFI.SHGFI_DISPLAYNAME | 
                    ShellAPI.SHGFI.SHGFI_SYSICONINDEX | 
                    ShellAPI.SHGFI.SHGFI_SMALLICON | 
                    ShellAPI.SHGFI.SHGFI_PIDL);


				// The first item is fetched before the loop so that the loop condition can test
				// it.
				shEnum.Next(1, out pidlSub, out iFetched);


				// The loop ends when Next returns no PIDL or fetches anything other than exactly
				// one item.
				while (!pidlSub.Equals(IntPtr.Zero) && iFetched == 1)
				{
					// try to create a new shell item to add to the arraylist.
					ShellItem item = new ShellItem(m_shRootShell, pidlSub, this);


     
                   //hide bit bucket,network folder and command prompt tag.
                    if (shFileBit.szDisplayName != null && shFileControl.szDisplayName != null)
                    {
                        // This is a substring test on the Control Panel name. Any item whose whole
                        // name appears inside that name goes to the else branch, where only items
                        // with system icon index 3 are kept.
                        if (  !shFileBit.szDisplayName.Equals(item.DisplayName) && !shFileControl.szDisplayName.Contains(item.DisplayName) )
                        {
                             //[PHOTOPRO-922]: add compressed archive.
                             MainProcess mp = MainProcess.getInstance();
                             // Items that isCinemaDNGFolder accepts are left out of the list.
                             if (!mp.isCinemaDNGFolder(item.Path))
                             {
                                  arr.Add(item);
                             }
                             mp = null;
                        }
                        else
                        {
                            if (item.IconIndex == 3)
                            {

                                arr.Add(item);

                            }
                        }
                        
                    }
                    else
                    {
                        //add for xp,network icon is not displayed as well as win7.and what path includes can not be displayed as well as win7.
                        OperatingSystem os = Environment.OSVersion;

                        // operating system version is Vista or later.
                        if (os != null && os.Version != null && os.Version.Major >= 6)
                        {
                            // operating system version is Windows 8 or later.
                            if (os.Version.Minor >= 2)
                            {
                                if (item.IconIndex != 32)
                                {
                                    arr.Add(item);

                                }
                            }
                            else
                            {
                                if (item.IconIndex != 10)
                                {


                                    arr.Add(item);

                                }

                            }

                        }
                        else
                        {
                            if (item.IconIndex != 10)
                            {

                                arr.Add(item);

                            }

                        }
                    
                    }

				
					// Each PIDL returned by Next belongs to the caller. It is freed only after the
					// ShellItem is built, because the constructor still reads it for ILCombine and
					// BindToObject.
					Marshal.FreeCoTaskMem(pidlSub);

					pidlSub = IntPtr.Zero;
					iFetched = 0;

					shEnum.Next(1, out pidlSub, out iFetched);

				}

				Marshal.FreeCoTaskMem(pi_Bit);
                pi_Bit = IntPtr.Zero;

 
                Marshal.FreeCoTaskMem(pi_Control);
                pi_Control = IntPtr.Zero;



                Marshal.FreeCoTaskMem(pi_Network);
                pi_Network = IntPtr.Zero;
            
                if (shEnum != null)
                {
                    Marshal.ReleaseComObject(shEnum);
                }



			}
			catch (Exception exp)
			{
				// Errors are shown to the user instead of thrown. Items added before the failure
				// are still returned.
				MessageBox.Show(exp.Message,"Error:", MessageBoxButtons.OK,MessageBoxIcon.Error);
			}

			return arr;
		}


		// Custom comparer class - used to sort the child nodes.
		private class Comparer : IComparer
		{
			// Compares strings the way Windows Explorer sorts names.
            [DllImport("shlwapi.dll", CharSet = CharSet.Unicode)]
			public static extern int StrCmpLogicalW(string str1, string str2);

			public int Compare(object x, object y)
			{
				ShellItem itemX = x as ShellItem;
				ShellItem itemY = y as ShellItem;

				// This is a logical, number-aware comparison, so "Photo2" sorts before "Photo10",
				// whereas an ordinal comparison would put "Photo10" first.
				return StrCmpLogicalW(itemX.DisplayName, itemY.DisplayName);
			}
		}

		/// <summary>
		/// It sorts folder list
		/// </summary>
		/// <param name="arrList"></param>
		public void sortFolderArray(ref ArrayList arrList)
		{
			// The given list is sorted in place.
			arrList.Sort (new Comparer());
		}

		/// <summary>
		/// It judges having a sub directory.
		/// </summary>
		public bool HasChildren()
		{
			// must have a root shell folder made already
			ShellAPI.IEnumIDList shEnum = null;

			uint hr = ShellFolder.EnumObjects(
				IntPtr.Zero,
				ShellAPI.SHCONTF.SHCONTF_FOLDERS,
				out shEnum);

			if (hr != 0)
			{
				Marshal.ThrowExceptionForHR((int)hr);

			}

			if (shEnum == null)
			{
				return false;
			}

			// call next until it returns an error or there are no more items
			IntPtr pidlSub = IntPtr.Zero;
			int iFetched = 0;

			IntPtr pi_netHood = IntPtr.Zero;
			int folderLocationResult = ShellAPI.SHGetSpecialFolderLocation(IntPtr.Zero,
				ShellAPI.CSIDL.CSIDL_NETHOOD, ref pi_netHood);

			IntPtr pi_Network = IntPtr.Zero;
			folderLocationResult = ShellAPI.SHGetSpecialFolderLocation(IntPtr.Zero,
				ShellAPI.CSIDL.CSIDL_NETWORK, ref pi_Network);

			shEnum.Next(1, out pidlSub, out iFetched);
			bool bFind = false;

			while (!pidlSub.Equals(IntPtr.Zero) && iFetched == 1)
			{
				// CompareIDs returns 0 when both PIDLs refer to the same item. A NetHood or
				// Network child counts as a child without building a ShellItem for it.
				if (m_shShellFolder.CompareIDs(0, pidlSub, pi_netHood) == 0 || m_shShellFolder.CompareIDs(0, pidlSub, pi_Network) == 0)
				{
					bFind = true;
					break;
				}

				// try to create a new shell item to add to the arraylist.
				try
				{
					ShellItem item = new ShellItem(m_shRootShell, pidlSub, this);
				    
					if (item.HasSubFolder)
					{

						bFind = true;

						break;
					}
				}
				catch
				{
					// One child that fails to build makes the whole folder report no children.
					bFind = false;

					break;
				}

				Marshal.FreeCoTaskMem(pidlSub);

				pidlSub = IntPtr.Zero;
				iFetched = 0;

				shEnum.Next(1, out pidlSub, out iFetched);
			}

			Marshal.FreeCoTaskMem(pi_netHood);
			pi_netHood = IntPtr.Zero;

			Marshal.FreeCoTaskMem(pi_Network);
			pi_Network = IntPtr.Zero;

			if (shEnum != null)
			{
				Marshal.ReleaseComObject(shEnum);
			}

			if (bFind)
			{
				return true;
			}


			return false;
		}


		//add for judging a compress folder,[PHOTOPRO-877] a sub folder of compress folder is displyed in shell tree.
		public bool judgeCompressFolder( string name )
		{
			//.zip .cab .lzh .tar .gz .app .gzip is compress file.
			if (   name.EndsWith(".zip") || name.EndsWith(".ZIP")
				|| name.EndsWith(".cab") || name.EndsWith(".CAB")
				|| name.EndsWith(".lzh") || name.EndsWith(".LZH")
				|| name.EndsWith(".tar") || name.EndsWith(".TAR")
				|| name.EndsWith(".gz")  || name.EndsWith(".GZ")
				|| name.EndsWith(".app") || name.EndsWith(".APP")
				|| name.EndsWith(".gzip") || name.EndsWith(".GZIP")
				)
			{
				return true;
			}

			return false;
		}

        /// <summary>
        /// To Judge whether is subFolder or not.
        /// </summary>
        public bool judgeSearchSubFolder(string name, int icon)
        {
            // network
            IntPtr pi_Network = IntPtr.Zero;

            int folderLocationResult = ShellAPI.SHGetSpecialFolderLocation(IntPtr.Zero,
                ShellAPI.CSIDL.CSIDL_NETWORK, ref pi_Network);


            ShellAPI.SHFILEINFO shFileNetwork0 = new ShellAPI.SHFILEINFO();

            ShellAPI.SHGetFileInfo(pi_Network, 0, out shFileNetwork0, (uint)Marshal.SizeOf(shFileNetwork0),
                ShellAPI.SHGFI.SHGFI_DISPLAYNAME | ShellAPI.SHGFI.SHGFI_SYSICONINDEX |
                ShellAPI.SHGFI.SHGFI_SMALLICON | ShellAPI.SHGFI.SHGFI_PIDL);

            // have net work icon and name
            if ((name == shFileNetwork0.szDisplayName) && (icon == shFileNetwork0.iIcon))
            {
                return false;
            }

            // hood (use others)
            IntPtr pi_hood = IntPtr.Zero;

            folderLocationResult = ShellAPI.SHGetSpecialFolderLocation(IntPtr.Zero,
                ShellAPI.CSIDL.CSIDL_NETHOOD, ref pi_hood);

            ShellAPI.SHFILEINFO shFileNetwork1 = new ShellAPI.SHFILEINFO();

            ShellAPI.SHGetFileInfo(pi_hood, 0, out shFileNetwork1, (uint)Marshal.SizeOf(shFileNetwork1),
                ShellAPI.SHGFI.SHGFI_DISPLAYNAME | ShellAPI.SHGFI.SHGFI_SYSICONINDEX |
                ShellAPI.SHGFI.SHGFI_SMALLICON | ShellAPI.SHGFI.SHGFI_PIDL);

            // have net work icon and name
            if ((name == shFileNetwork1.szDisplayName) && (icon == shFileNetwork1.iIcon))
            {
                return false;
            }


            // Compressed-file names return false, so their contents are not enumerated as
            // subfolders.
            return !judgeCompressFolder(name);
        }


		/// <summary>
		/// This is the display name (i.e. the name Windows Explorer displays) of this shell item.
		/// </summary>
		public string DisplayName
		{
			get
			{
				return m_strDisplayName;
			}
			set
			{
				m_strDisplayName = value;
			}
		}

		/// <summary>
		/// This is the index of the item in the shell's icon list (typically shell32.dll).
		/// </summary>
		public int IconIndex
		{
			get
			{
				return m_iIconIndex;
			}
			set
			{
				m_iIconIndex = value;
			}
		}

		/// <summary>
		/// This is the shell folder object for the root of the shell.  It is typically the
		/// Desktop.
		/// </summary>
		public ShellAPI.IShellFolder RootShellFolder
		{
			get
			{
				return m_shRootShell;
			}
		}

		/// <summary>
		/// This is the Shell Folder object for this shell item only.  It will be null if
		/// it is not a folder.
		/// </summary>
		public ShellAPI.IShellFolder ShellFolder
		{
			get
			{
				return m_shShellFolder;
			}
		}

		/// <summary>
		/// This is the Pointer to Item ID List for this shell object.
		/// </summary>
		public IntPtr PIDL
		{
			get
			{
				return m_pIDL;
			}
		}

		/// <summary>
		/// Returns true if this shell item is a folder.
		/// </summary>
		public bool IsFolder
		{
			get
			{
				return m_bIsFolder;
			}
			set
			{
				m_bIsFolder = value;
			}
		}

		/// <summary>
		/// Returns true if this item has sub folders.
		/// </summary>
		public bool HasSubFolder
		{
			get
			{
				return m_bHasSubFolder;
			}
			set
			{
				m_bHasSubFolder = value;
			}
		}

		/// <summary>
		/// The path to this shell item.  The path is the absolute path to the item -
		/// if it is empty then this item may not be displayed by the shell.
		/// </summary>
		public string Path
		{
			get
			{
				return m_strPath;
			}
			set
			{
                m_strPath = value;
            }
		}
	}
	//</DoNoUseCode>
}
