/*
 * Wraps the residual-noise controls whose work is done by m_handler: Type, AwakeFromNib and
 * CapabilityData are passed straight to it. OnHandlerChanged calls AwakeFromNib when a platform
 * handler is attached and Dispose(false) when it is removed. Dispose has an empty body, so
 * detaching releases nothing at this level. BatchDisplay accepts a value without acting on it.
 */
namespace LanveNor.Ui.Control;

using System;
using System.Diagnostics;
using Microsoft.Maui.Controls;
using Common;
using Manager.ImageProcessingManager;

using static LanveNor.Ui.Control.CtmOvalRadioButton;

#region サポートクラス
#endregion


/// <summary>
/// ResidualNoise操作用ユーザコントロールです.
/// </summary>
public partial class ResidualNoiseCtrl : ContentView
{
    #region プロパティ

    /// <summary>
    /// 調整値の変更で発生するイベントです.
    /// </summary>
    internal event AdjustParamChangedEventHandler? AdjustParamChanged;

    #endregion プロパティ

	#region メソッド

    #region ResidualNoiseCtrl

	/// <summary>
	/// インスタンス・コンストラクターです.
	/// </summary>
	public ResidualNoiseCtrl()
	{
		InitializeComponent();
	}

	#endregion ResidualNoiseCtrl

	#region Initialize

	/// <summary>
	/// 初期化を実行します.
	/// </summary>
	private void Initialize()
	{
	}

	#endregion Initialize

	#region Type

	/// <summary>
	/// タイプを設定します.
	/// </summary>
    public TYPES Type
    {
        set
        {
            // The type is not kept here; m_handler holds it.
            m_handler.Type = value;
        }
    }

	#endregion Type

	#region AwakeFromNib

	/// <summary>
	/// AwakeFromNibイベントハンドラです.
	/// </summary>
	public void AwakeFromNib()
	{
		// This runs on every handler attach, with all setup left to m_handler.
		m_handler.AwakeFromNib();
	}

	#endregion AwakeFromNib

	#region OnHandlerChanged

	/// <summary>
	/// HandlerChangedイベントハンドラです.
	/// </summary>
	/// <param name="evt">イベントオブジェクトです.</param>
	public void OnHandlerChanged(object? sender, EventArgs evt)
	{
		// A non-null handler means attach; null means detach.
		if (this.Handler != null)
		{
			AwakeFromNib();
		}
		else
		{
			Dispose(false);
		}
	}

	#endregion OnHandlerChanged

	#region Dispose

	/// <summary>
	/// これ以上使われないマネージリソースを解放します.
	/// </summary>
	/// <param name="disposing">マネージリソースを解放するかどうか</param>
    protected void Dispose(bool disposing)
    {
    }

	#endregion Dispose

	#region BatchDisplay

	/// <summary>
	/// バッチメニューの表示状態を設定します.
	/// </summary>
	public bool BatchDisplay
	{
		// The assigned value is ignored, and setting it has no effect.
		set
		{
		}
	}

	#endregion BatchDisplay

	#region CapabilityData

	/// <summary>
	/// カメラの画像処理能力の更新を行います.
	/// </summary>
	/// <param name="value">処理能力。</param>
	public void CapabilityData(ClassDllCapabilityData value)
	{
		// Capability data is handled entirely by m_handler.
		m_handler.CapabilityData(value);
	}

	#endregion CapabilityData

	#region MatrixSelectionChanged

	/// <summary>
	/// 選択項目変更イベントハンドラです.
	/// </summary>
	/// <param name="sender">イベントの発信元コントロールです.</param>
	/// <param name="e">イベントオブジェクトです.</param>
	private void MatrixSelectionChanged(object? sender, EventArgs e)
	{
		// The handler only writes a debug line.
		Debug.WriteLine("ResidualNoiseCtrl.MatrixSelectionChanged()");
	}

  #endregion MatrixSelectionChanged

	#endregion メソッド
}
