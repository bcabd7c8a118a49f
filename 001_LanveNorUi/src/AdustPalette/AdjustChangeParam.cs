using System;

using LanveNor.Common;

namespace LanveNor.Ui.AdustPalette {
	/// <summary>
	/// 調整項目やその他ダイアログの値の変更パラメータ用構造体
	/// </summary>
	public class AdjustChangeParam {
		#region declaration

		/// <summary>
		/// 整数値守護史用
		/// </summary>
		private int m_iValue;

		/// <summary>
		/// 符号なし16bit値保持用
		/// </summary>
		private ushort m_usValue;

		/// <summary>
		/// ブール値保持用
		/// </summary>
		private bool m_bValue;

		/// <summary>
		/// 符号付16bit値保持用
		/// </summary>
		private short m_sValue;

		/// <summary>
		/// float型のX座標保持用
		/// </summary>
		private float m_fX;

		/// <summary>
		/// float型のY座標保持用
		/// </summary>
		private float m_fY;

		/// <summary>
		/// float型のRのgain保持用
		/// </summary>
		private float m_fR;

		/// <summary>
		/// floatのgain型のGの値保持用
		/// </summary>
		private float m_fG;

		/// <summary>
		/// floatのgain型のBの値保持用
		/// </summary>
		private float m_fB;

		/// <summary>
		/// ushortのgain型のRの値保持用
		/// </summary>
		/// <remarks>
		/// stPreferenceの型と合わせて現像パラメータ送る
		/// </remarks>
		private ushort m_usR;

		/// <summary>
		/// ushortのgain型のGの値保持用
		/// </summary>/// <remarks>
		/// stPreferenceの型と合わせて現像パラメータ送る
		/// </remarks>
		private ushort m_usG;

		/// <summary>
		/// ushortのgain型のBの値保持用
		/// </summary>
		/// <remarks>
		/// stPreferenceの型と合わせて現像パラメータ送る
		/// </remarks>
		private ushort m_usB;

		/// <summary>
		/// 欠陥位置用左
		/// </summary>
		private ushort m_usLeft;

		/// <summary>
		/// 欠陥位置用上
		/// </summary>
		private ushort m_usTop;

		/// <summary>
		/// 欠陥位置用右
		/// </summary>
		private ushort m_usRight;

		/// <summary>
		/// 欠陥位置用下
		/// </summary>
		private ushort m_usBottom;

		/// <summary>
		/// 規定時間変更値をSPTF に空き通信にて送信する為の一時変数
		/// </summary>
		private bool m_isWaitSendAdjustParam;

		/// <summary>
		/// Dispose済みフラグ
		/// </summary>
		private bool disposed;

		#endregion

		#region accesor

		/// <summary>
		/// 現象値をさしかえ用の調整値送信待ちフラグ
		/// </summary>
		public bool isWaitSendAdjustParam {
			get { return m_isWaitSendAdjustParam; }
			set { m_isWaitSendAdjustParam = value; }
		}

		/// <summary>
		/// 整数値保持用
		/// </summary>
		public int iValue {
			// All accessors pass the field straight through with no range check, so callers own
			// the validity of the values they set.
			get { return m_iValue; }
			set { m_iValue = value; }
		}

		/// <summary>
		/// 符号無し16ビット値保持用
		/// </summary>
		public ushort usValue {
			get { return m_usValue; }
			set { m_usValue = value; }
		}

		/// <summary>
		/// ブール値保持用
		/// </summary>
		public bool bValue {
			get { return m_bValue; }
			set { m_bValue = value; }
		}

		/// <summary>
		/// 符号付16ビット値保持用
		/// </summary>
		public short sValue {
			get { return m_sValue; }
			set { m_sValue = value; }
		}

		/// <summary>
		/// float型X座標保持用
		/// </summary>
		public float floatX {
			get { return m_fX; }
			set { m_fX = value; }
		}

		/// <summary>
		/// float型Y座標保持用
		/// </summary>
		public float floatY {
			get { return m_fY; }
			set { m_fY = value; }
		}

		/// <summary>
		/// float型Rのgain保持用
		/// </summary>
		public float floatR {
			get { return m_fR; }
			set { m_fR = value; }
		}

		/// <summary>
		/// float型Gのgain保持用
		/// </summary>
		public float floatG {
			get { return m_fG; }
			set { m_fG = value; }
		}

		/// <summary>
		/// float型Bのgain保持用
		/// </summary>
		public float floatB {
			get { return m_fB; }
			set { m_fB = value; }
		}

		/// <summary>
		/// ushort型gain値保持用
		/// </summary>
		/// <remarks>
		/// stPreferenceの型2合わせて現象パラメータ設定。
		/// </remarks>
		public ushort usR {
			get { return m_usR; }
			set { m_usR = value; }
		}

		/// <summary>
		/// ushort型gain値保持用
		/// </summary>
		/// <remarks>
		/// stPreferenceの型2合わせて現象パラメータ設定。
		/// </remarks>
		public ushort usG {
			get { return m_usG; }
			set { m_usG = value; }
		}

		/// <summary>
		/// ushort型gain値保持用
		/// </summary>
		/// <remarks>
		/// stPreferenceの型2合わせて現象パラメータ設定。
		/// </remarks>
		public ushort usB {
			get { return m_usB; }
			set { m_usB = value; }
		}

		/// <summary>
		/// 欠陥位置用左
		/// </summary>
		public ushort usLeft {
			get { return m_usLeft; }
			set { m_usLeft = value; }
		}

		/// <summary>
		/// 欠陥位置用上
		/// </summary>
		public ushort usTop {
			get { return m_usTop; }
			set { m_usTop = value; }
		}

		/// <summary>
		/// 欠陥位置用右
		/// </summary>
		public ushort usRight {
			get { return m_usRight; }
			set { m_usRight = value; }
		}

		/// <summary>
		/// 欠陥位置用下
		/// </summary>
		public ushort usBottom {
			get { return m_usBottom; }
			set { m_usBottom = value; }
		}

		#endregion

		/// <summary>
		///DORTANEX 固有型の FLOAT から整数への演算を行う
		/// </summary>
		/// <param name="f">フロート数値</param>
		/// <param name="fixedpoint">固定小数点</param>
		/// <returns>固有型floatの演算された値</returns>
		/// <remarks>
		/// SIGMAの固有浮動小数点とは4[bit]固定小数点を表す。
		/// </remarks>
		public ushort convertFloatToUint16(float f, ushort fixedpoint) {
			// The product is truncated toward zero, not rounded. For example, 1.5 × 16 gives 24,
			// and 0.99 × 16 = 15.84 gives 15. A fixedpoint of 0 always gives 0. Products below 0
			// or above 65535 are not clamped, and in an unchecked context the result of that cast
			// is unspecified.
			return ((ushort)((f) * fixedpoint)); /// 固有浮動小数点を整数に変換して取得
		}

		//---デフォルトコンストラクタの生成---
		public AdjustChangeParam() {
			this.disposed = false;
		}
		//---デストラクタのオーバーライド---
		~AdjustChangeParam() {
			// Runs only when Dispose() was never called, because Dispose() removes this object
			// from finalization.
			Dispose(false);
		}
		//---マネージフリーのインターフェイス実装---
		public void Dispose() {
			GC.SuppressFinalize(this);
			// Dispose only marks the object as disposed; no resource is released here.
			Dispose(true);
		}

		private void Dispose(bool disposing) {
			// The guard makes repeated Dispose calls, and a finalizer run after an explicit
			// Dispose, return at once.
			if (this.disposed){ return; }
			this.disposed = true;
		}
	}
}
