using LanveNor.Manager.ImageProcessingManager;
using System.Collections.Generic;
using LanveNor.Manager.PreferenceManager;

namespace LanveNor.Ui.Common
{
	/// <summary>
	/// Contains RAW File info or StringTxt file items
	/// </summary>
	public class PhotoInfoItem
	{
		/// <summary>
		/// 0xffffffff (uint.MaxValue) is the default, so an item whose identifier was never
		/// assigned keeps this value rather than zero.
		/// </summary>
		private uint m_uiId = 0xffffffff; //TextId
		/// <summary>
		/// Both data fields start null; an item may carry an object value, a text entry, both or
		/// neither, and readers must check for null.
		/// </summary>
		private object m_oData = null; //object data in some case
		private StringTxtData m_sData = null; //txtItem data

		public uint uiId //TextKey
		{
			get
			{
				return (m_uiId);
			}
			set
			{
				m_uiId = value;
			}
		}

		public object oData
		{
			get
			{
				return m_oData;
			}
			set
			{
				m_oData = value;
			}
		}

		public StringTxtData sData
		{
			get
			{
				return m_sData;
			}
			set
			{
				m_sData = value;
			}
		}
	}

	public class PhotoInfoData
	{
		/// <summary>
		/// Dll Block Capability Class
		/// </summary>
		public ClassDllCapabilityData Capability;
		/// <summary>
		/// Contains Txt and RawInfo row Items
		/// </summary>
		public List<PhotoInfoItem> RowItems = new List<PhotoInfoItem>();
		/// <summary>
		/// Top Display information, if it is used this data,
		/// then the RowItems will be used to convert info to strings and display the contents
		/// </summary>
		public PhotoInfoItem DisplayItem = new PhotoInfoItem();
	}

}
