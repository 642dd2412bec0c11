/*
 * Holds one channel menu entry. InitData fills it only once, setting index, ids, label and icon;
 * later calls are ignored while Init stays true. The icon is downloaded from data.url or else
 * loaded from Resources.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
public class ChannelNode : MonoBehaviour
{
	public bool Init = false;
	private int m_index;
	private C_ChannelData m_Data;

	public Text m_text;
	public Image m_image;
	
	public string m_url;
	public int m_Id;

	public bool m_ifreport;
	public int m_reportId;
	public int Id
	{
		get 
		{
			return m_Id;
		}
		set
		{
			m_Id = value;
		}
	}
	public int Index
	{
		get { 
			// A negative stored index reads as 0.
			if (m_index >= 0)
				return m_index;
			return 0;
		}
		set { m_index = value; }
	}

	public C_ChannelData Data
	{
		get
		{
			return m_Data;
		}
	}
	
	public void InitData(int idx, C_ChannelData data)
	{
		if (!Init) {
			m_index = idx;
			m_Data = data;
			m_Id = Convert.ToInt32 (data.id);
			m_reportId=Convert.ToInt32(data.id);
			m_text.text = data.name;
			if (!string.IsNullOrEmpty (data.url)) {
				DownLoadManager.GetInstance ().Download_Texture2D (data.url, m_image);
				m_url = data.url;
			} else {
				// The path is PlayerData.channelLocalIcon plus data.icon; a missing asset leaves
				// the image as it was.
				Texture2D tempIcon = Resources.Load (PlayerData.channelLocalIcon + data.icon) as Texture2D;

				if (tempIcon != null) {
						m_image.overrideSprite = Sprite.Create (tempIcon, new Rect (0, 0,
						                                                            tempIcon.width, tempIcon.height), new Vector2 (0.5f, 0.5f));
				}

				FenmeLixUtility.LogInfomation ("the icon url form server is null ,use local image!!!!");
			}
			Init = true;
		}
	}
}
