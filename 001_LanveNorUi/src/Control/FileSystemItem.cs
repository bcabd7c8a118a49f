/*
 * Models one node of a file-system tree that is built lazily from a single shared root at "/".
 * Each node stores only its last path component and a link to its parent. The full path is rebuilt
 * by joining the parent's full path with that component, and is then cached. Children are read
 * from disk on first use, sorted, filtered through isInvisible and the main process's CinemaDNG
 * folder test, and kept until resetChildlen clears them. numberOfChildren, childAtIndex and
 * displayName are the queries meant for the tree view's delegate, and numberOfChildren reports -1
 * for a node that cannot be listed.
 */
using System;
using System.Collections;
using System.IO;
using CoreGraphics;
using Foundation;
using ImageIO;
using ObjCRuntime;
using UIKit;

namespace LanveNor.Ui.Control {
	public class FileSystemItem: NSObject {

		/// <summary>
		/// Set when the node is not a listable directory or its listing failed; numberOfChildren
		/// then returns -1 instead of a count.
		/// </summary>
		private bool _empty;
        /// <summary>
		/// 子ノードを持たないノードは-1...
		/// </summary>

		public const long IsALeafNode = -1;
		/// <summary>
		/// 画像フォルダの計算に使用する
		/// </summary>

		string _relativePath;
		/// <summary>
		/// Cached child nodes; null until children is first read, and null again after
		/// resetChildlen.
		/// </summary>
		ArrayList _children;
		static FileSystemItem _rootItem;
		/// <summary>
		/// Cache for fullPath, filled the first time a node that has a parent is asked for its
		/// path.
		/// </summary>
		string _fullPath;

        FileSystemItem() {
			_empty = false;
		}

		public FileSystemItem parent {
			get;
			set;
		}

		/// <summary>
		/// Number of entries skipped in the last directory read because the main process classed
		/// them as CinemaDNG folders; it only holds a meaningful value after children has been
		/// loaded.
		/// </summary>
		public int CinemaDNGCount {
			get;
			private set;
		} = 0;
        /// <summary>
		/// パスを表すの文字列であるrelativePathを引数にして
		/// クラスFileSystemItemのコンストラクタを呼び出す
		/// </summary>
		/// <param name="path">Path.</param>
		/// <param name="parentItem">Parent item.</param>

		public FileSystemItem (string path, FileSystemItem parentItem) {
			_empty = false;
			// Only the last component is kept, so where the node sits on disk depends entirely on
			// its parent chain.
			_relativePath = NSUtility.LastPathComponent (path);
			parent = parentItem;
		}
        /// <summary>
		/// 文字列"/"を引数にしてFileSystemItemのコンストラクタを呼び出す
		/// </summary>
		/// <value>The root item.</value>

		public static FileSystemItem rootItem {
			get {
				// Created once and shared; it has no parent, so its fullPath is just its own
				// relativePath.
				if (_rootItem == null) {
					_rootItem = new FileSystemItem ("/", null);
				}
				return _rootItem;
			}
		}
        /// <summary>
		/// pathの値とisDirectoryPointerの値を返す
		/// ファイルやフォルダの情報取得し
		/// アイテムをソートしてFileSystemItemのインスタンスを作成する
		/// </summary>
		/// <value>The children.</value>

		ArrayList children {
			get {
				if (_children == null) {
					String path = fullPath;
					bool isDirectoryPointer = false;
					// A path that does not exist or is a plain file is marked empty and keeps a
					// null child list.
					if (NSFileManager.DefaultManager.FileExists (path, ref isDirectoryPointer) && isDirectoryPointer) {
						NSError error;
						NSUrl url = new NSUrl (path, isDirectoryPointer);
						NSArray options = new NSArray ();
						// The file manager already drops hidden entries; isInvisible filters the
						// rest further below.
						var content = NSFileManager.DefaultManager.GetDirectoryContent (url, options, NSDirectoryEnumerationOptions.SkipsHiddenFiles, out error);
						// If the listing fails, _children stays null and the node is marked empty.
						if (content == null) {
							_empty = true;
							return this._children;
						}
						var what = new string [(int)content.Length];
						for (int i = 0; i < content.Length; i++) {
							what [i] = content [i].Path;
						}
						content = null;
						if (what == null) {
							this._empty = true;
						} else {
							// Sorted with the default string comparer, so rows come back in the
							// same order on every read.
							Array.Sort(what);
							int i1;
							int n = what.GetLength (0);
							_children = new ArrayList ();
                            //Step1:table view
                            //フォルダ以外のドキュメントタイプについては非表示とする
                            CinemaDNGCount = 0;
                            // CinemaDNGCount restarts at zero on each read; CinemaDNG folders are
                            // counted here but never added as child nodes.
                            for (i1 = 0; i1 < n; i1 ++) {
								var subPath = what [i1];
								if (isInvisible (subPath)) {
									continue;
								}

                                if (Main.MainProcess.MainProcess.getInstance().isCinemaDNGFolder(subPath)) {
                                    CinemaDNGCount++;
                                    continue;
                                }

                                // The child is given the full subpath but keeps only its last
                                // component; its own fullPath is rebuilt later from this node.
                                FileSystemItem item = new FileSystemItem (what [i1], this);
								this._children.Add (item);
							}
						}
					} else {
						_empty = true;
					}
				}
				return _children;
			}
            
        }
		/// <value>The relative path.</value>

		public string relativePath {
			get {
				return this._relativePath;
			}
		}
        /// <summary>
		/// parentの値がnull以外の場合
		/// parentの値がnullの場合
		/// path(_fullPath)を返す
		/// </summary>
		/// <value>The full path.</value>

		public string fullPath {
			get {
				if (parent != null){
					if(parent.fullPath == "" || parent.fullPath == null){
						Console.WriteLine("[debug] path is empty! please restart app right now.");
					}
					// Example: a parent fullPath of "/Users" and a relativePath of "Photos" give
					// "/Users/Photos", which is stored and returned on later reads.
					if(_fullPath == null){
						String path = NSUtility.StringByAppendingPathComponent (parent.fullPath, relativePath);
						_fullPath = path;
						return path;
					}
					return _fullPath;
				}
				return relativePath;
			}
		}
        /// <summary>
        /// NSOutlineView の delegate で呼ばれる
        /// </summary>
        /// <returns>The at index.</returns>
        /// <param name="n">N.</param>

		public FileSystemItem childAtIndex (int n) {
			// Loads children if needed; n must be between 0 and numberOfChildren - 1.
			return children [n] as FileSystemItem;
		}
        /// <summary>
		/// NSOutlineView の delegate で呼ばれる
		/// 子ノードの数を返す
		/// </summary>
		/// <value>The number of children.</value>

		public int numberOfChildren {
			get {
				// Reading children first updates _empty, so the check below sees the current state
				// of the node.
				ArrayList tmp = this.children;
				if (!_empty)
					return tmp.Count;
				return -1; // テーブルに表示しないように -1 を返す
			}
		}

		public void resetChildlen () {
			// The next read of children lists the directory again and recounts CinemaDNGCount.
			this._children = null;
		}
        /// <summary>
		/// NSOutlineView の delegate で呼ばれる
		/// </summary>
		/// <value>The display name.</value>

		public string displayName {
			get {
                //フォルダの名前を取得
                var path = fullPath;
                // Returns the name as the file manager presents it to the user, which can differ
                // from relativePath.
                var name = NSFileManager.DefaultManager.DisplayName(path);
                return name;
			}
		}
        
        /// <summary>
        /// ファイルを非表示属性にしていたら不可視と判定する
        /// </summary>
        /// <returns><c>true</c>, if invisible was ised, <c>false</c> otherwise.</returns>
        /// <param name="path">Path.</param>

        public static bool isInvisible (string path) {
			// The checks run in order and the first match decides. Unreadable attributes mean
			// visible. The hidden flag, .app bundles, missing permission bits and system folders
			// each mean invisible. Whatever remains is visible only if it is a directory.
			FileAttributes attr;
			try {
                attr = File.GetAttributes(path);
            }
			catch {
				// If the attributes cannot be read, the path is treated as visible instead of
				// letting the exception escape.
				return false;
            }
            if ((attr & FileAttributes.Hidden) == FileAttributes.Hidden) {
                return true; // 隠しファイル
            }
            if (NSUtility.HasSuffix(NSUtility.LastPathComponent(path), ".app")) {
                return true;
            }
            var fileAttributes = NSFileManager.DefaultManager.GetAttributes(path);
            // The path is invisible when neither bit 128 nor bit 256 of its POSIX permissions is
            // set.
            if ((fileAttributes.PosixPermissions & 128) == 0 && (fileAttributes.PosixPermissions & 256) == 0) {
                return true;
            }
            string[] systemFolders = new string[] { "/dev", "/home", "/net", "/bin", "/sbin", "/tmp", "/var", "/cores", "/etc", "/usr", "/private", "/Network" };
            foreach (var folder in systemFolders) {
                // Case-sensitive prefix compare against each system folder; for example,
                // "/usr/local" matches "/usr".
                if (path.Length >= folder.Length && path.Substring(0, folder.Length) == folder) {
                    return true;
                }
            }
            if ((attr & FileAttributes.Directory) == FileAttributes.Directory) {
                return false;
            }
            // Any non-directory that gets this far, such as a regular image file, is hidden from
            // the tree.
            return true;
        }
	}
}
