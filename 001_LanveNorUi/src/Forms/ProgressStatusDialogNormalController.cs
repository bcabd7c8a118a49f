/*
 * Runs a caller-supplied job on a background task while the dialog shows progress. The job is a
 * start delegate, a next delegate called once for each index up to the given count, and an end
 * delegate. A false return from start or next counts as a cancel, while the cancel button sets
 * IsCanceld, which stops the loop before its next index. The bar moves from
 * StartCompletePercentage to 100 minus EndCompletePercentage across the items and reaches 100 when
 * the end delegate runs. Both dialogOk and dialogCancel raise Finish before calling the base
 * method.
 */
using System;
using System.Threading.Tasks;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.FileIOManager;
using AppKit;
using Foundation;

using LanveNor.Ui.Control;
using LanveNor.Common;

namespace LanveNor.Ui.Forms
{
	/// <summary>
	/// Copy and paste(adjust value)
	/// </summary>
	[Register ("ProgressStatusDialogNormalController")]
	public class ProgressStatusDialogNormalController : ProgressStatusDialogBaseController
	{
		#region - Private member variable  -
		/// <summary>
		/// Held for the whole of funcStart, so two runs on the same controller cannot overlap; each
		/// instance has its own lock object.
		/// </summary>
		private object _SyncObject 			= new Object();		// Object for lock exclusion control
		#endregion

		#region - Outlets -
		[Outlet]
		CtmButton BtnCancel { get; set; }

		[Outlet]
		NSProgressIndicator ProgressBarState { get; set; }

		void ReleaseDesignerOutlets ()
		{
			if (ProgressBarState != null) {
				ProgressBarState.Dispose ();
				ProgressBarState = null;
			}

			if (BtnCancel != null) {
				BtnCancel.Dispose ();
				BtnCancel = null;
			}
		}
		#endregion


		#region - Implilly declared property  -
		public delegate bool DelegateThreadFuncStart			();
		private DelegateThreadFuncStart _delegateThreadFuncStart 	{ get; set; }
		public delegate bool DelegatThreadFuncNext 				(int index);
		private DelegatThreadFuncNext _delegatThreadFuncNext 		{ get; set; }
		public delegate bool DelegateThreadFuncEnd				();
		private DelegateThreadFuncEnd _delegateThreadFuncEnd		{ get; set; }
		public delegate bool DelegateCancel						();
		
		private int _maxCount										{ get; set; }
		/// <summary>
		/// IsCanceld is set only by dialogCancel. ResultCount counts next-delegate calls that
		/// returned true.
		/// </summary>
		private bool IsCanceld										{ get; set; }
		public int ResultCount										{ get; set; }
		/// <summary>
		/// Percentages of the bar: the start value is where the loop begins, and the end value is
		/// the part left for the end delegate.
		/// </summary>
		public int StartCompletePercentage							{ get; set; }
		public int EndCompletePercentage							{ get; set; }

		internal event EventHandler Finish;
		#endregion
		
		#region Constructors
		
		// Called when created from unmanaged code
		public ProgressStatusDialogNormalController (IntPtr handle) : base (handle)
		{
			Initialize ();
		}
		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public ProgressStatusDialogNormalController (NSCoder coder) : base (coder)
		{
			Initialize ();
		}
		
		/// <summary>
		/// New Constructor
		/// </summary>
		/// <param name="maxCount"></param>
		/// <param name="delegateThreadFuncStart"></param>
		/// <param name="delegatThreadFuncNext"></param>
		/// <param name="delegateThreadFuncEnd"></param>
		public ProgressStatusDialogNormalController (int maxCount,
			DelegateThreadFuncStart delegateThreadFuncStart,
			DelegatThreadFuncNext delegatThreadFuncNext,
			DelegateThreadFuncEnd delegateThreadFuncEnd) : base ("ProgressStatusDialogNormal")
		{
			LanveNorUtility.Log("++++++++++ ProgressStatusDialogNormalController() constructor)", false);
			// Set here and cleared in Dispose, so the global flag follows this dialog's lifetime.
			LanveNorUtility.isMainProgressBarShowing = true;
			this._maxCount = maxCount;
			this._delegateThreadFuncStart = delegateThreadFuncStart;
			this._delegatThreadFuncNext = delegatThreadFuncNext;
			this._delegateThreadFuncEnd = delegateThreadFuncEnd;
			
			Initialize ();

		}

		void Initialize ()
		{
		}
		#endregion
		
		/// <summary>
		/// Strongly typed window accessor
		/// </summary>
		public new ProgressStatusDialogNormal Window {
			get {
				return (ProgressStatusDialogNormal)base.Window;
			}
		}

		#region - Public method  -
		/// <summary>
		/// Action on Start View
		/// </summary>
		public override void AwakeFromNib() 
		{
			//Call base class process
			base.AwakeFromNib ();

			//Cancel Button
			SetupTextButton (this.BtnCancel, CtmDialogController.RETURN_CODE.CANCEL, false);

			IsCanceld = false;
			this.ResultCount = 0;

			//ProgressBar initialize
			InitializeProgressBar(this.ProgressBarState);

			//Processing of thread
			Task.Factory.StartNew(() =>
				{
					funcStart();
				}).ContinueWith((task) =>
					{
						// On a fault the overridden dialogCancel is used, so Finish is raised and
						// IsCanceld is set just as for a user cancel.
						if (task.IsFaulted) {
							LanveNorUtility.Log (task.Exception.ToString ());
							InvokeOnMainThread (() => {
								this.dialogCancel (this, null);
							});
						}
					});
		}

		/// <summary>
		/// Free memorys
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{   
			this.Window.Dispose();
			ReleaseDesignerOutlets();
			
			base.Dispose(disposing);
			
			LanveNorUtility.isMainProgressBarShowing = false;
			LanveNorUtility.Log("------------- ProgressStatusDialogNormalController() destructor)", false);
		}
		#endregion

		#region - Private method -
		/// <summary>
		/// Actual processing
		/// </summary>
		/// <returns></returns>
		private void funcStart()
		{
			bool isCancelStatus = false;

			//Get Instance MainProcess
			this.m_MainProcess = MainProcess.getInstance();
			this.m_CancelValue = this.m_MainProcess.iApp2DllNormalID;

			lock(this._SyncObject)
			{
				using (NSAutoreleasePool pool = new NSAutoreleasePool ()) {
					if(this._delegateThreadFuncStart != null)
					{
						// A false return from the start delegate is a cancel. The bar jumps to
						// StartCompletePercentage, or to 20 when that is 0 and there is one item,
						// and the loop is skipped.
						isCancelStatus = !this._delegateThreadFuncStart.Invoke();
						if(isCancelStatus == true)
						{
							updateProgressValue((double)this.StartCompletePercentage);
							if(this.StartCompletePercentage == 0 && this._maxCount == 1)
							{		
								updateProgressValue(20);
							}
						}
					}
					if(isCancelStatus == false)
					{
						if(this._delegatThreadFuncNext != null)
						{
							// With a count of 0 or less the body never runs, so the division below
							// never sees a zero count.
							for(int index=0; index<this._maxCount; index++)
							{
								if(this.IsCanceld) 
								{
									break;
								}
								var isNextExecute = this._delegatThreadFuncNext.Invoke(index);
								if(!isNextExecute)
								{
									isCancelStatus = true;
									break;
								}
								else
								{
									// Progress after index i is Start + (i+1)*(100 - End -
									// Start)/maxCount. With Start 10, End 20 and 4 items the bar
									// reads 27.5, 45, 62.5 and then 80.
									this.ResultCount ++;
									//int if to the change by the progress bar
									double dTemp = (double)this.StartCompletePercentage + ((double)(index + 1) * (double)(100 - this.EndCompletePercentage - this.StartCompletePercentage) / (double)this._maxCount);
									//Decimal point can round continues after improvements
									updateProgressValue(dTemp);
								}
							}
						}
					}
					// The end delegate runs whether or not the job was cancelled, and its return
					// value is ignored.
					if(this._delegateThreadFuncEnd != null)
					{
						this._delegateThreadFuncEnd();
						updateProgressValue(100d);
					}
					// A user cancel has already gone through dialogCancel, so the worker returns
					// without calling it a second time.
					if(this.IsCanceld) return;
					if(isCancelStatus)
					{
						InvokeOnMainThread(()=>{
							this.dialogCancel(this, null);
						});
					}
					else
					{
						InvokeOnMainThread(()=>{
							this.dialogOk(this, null);
						});
					}
				}
			}
		}
		#endregion

		#region - Override method -

		/// <summary>
		/// OK / CANCEL button Action
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void dialogOk(object sender, EventArgs e) {
			if (Finish != null) {
				Finish(sender, null);
			}
			base.dialogOk (sender, e);
		}

		public override void dialogCancel(object sender, EventArgs e) {
			// The disabled button cannot be pressed again. IsCanceld makes the worker stop before
			// its next index and skip its own closing call.
			BtnCancel.Enabled = false;
			IsCanceld = true;
			if (Finish != null) {
				Finish(sender, null);
			}
			base.dialogCancel (sender, e);
		}
		#endregion
	}
}
